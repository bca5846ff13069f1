/// <summary>
/// The UV direction that Scene.Game sets on MySky, there X.
/// </summary>
public enum UVDirection {
	X,
	Y,
	XY
}
