using UnityEngine;

/// <summary>
/// The ball's look: the wheel and trail chosen in GameData.
/// </summary>
public class Player : MonoBehaviour {
	public int wheel_num;
	public int trail_num;

	public void UpdateWheel (bool changed) {
		if (changed) {
			wheel_num = GameData.Instance.getWheelNum ();
			Debug.Log ("Player--wheel " + wheel_num);
		}
	}

	public void UpdateTrail (bool changed) {
		if (changed) {
			trail_num = GameData.Instance.getTrailNum ();
			Debug.Log ("Player--trail " + trail_num);
		}
	}
}
