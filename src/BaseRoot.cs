using UnityEngine;

/// <summary>
/// A screen, shown and hidden through ScreenManager.SetScreen.
/// </summary>
public class BaseRoot : MonoBehaviour {
	public bool isSpecial_leave;
}
