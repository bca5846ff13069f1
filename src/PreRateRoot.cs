/*
 * LoveIt calls base.Close, so UIManager.RateNotReally runs only when the popup is dismissed
 * through Close.
 */
using UnityEngine;

public class PreRateRoot : BasePopRoot {
	public void LoveIt() {
		base.Close ();
		GameManager.Instance.uiManager.Rate ();
	}

	public override void Close () {
		base.Close ();
		GameManager.Instance.uiManager.RateNotReally ();
	}
}
