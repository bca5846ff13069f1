/// <summary>
/// The music, sound and vibration toggles.
/// </summary>
public class SimpleUIButton : UIButtonColor {
}
