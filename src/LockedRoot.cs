/*
 * Popup for a locked store item that shows either a wheel with its price or a trail with its
 * unlock condition and progress, then opens itself through ScreenManager. Buy charges for the
 * wheel stored by the last ShowWheelLock, and closes the popup whether or not the purchase
 * succeeds.
 */
using UnityEngine;

public class LockedRoot : BasePopRoot {
	public StoreRoot storeRoot;

	public GameObject WheelGroup;
	public UISprite WheelSprite;
	public UILabel WheelPriceLabel;

	public GameObject TrailGroup;
	public UISprite TrailSprite;
	public UILabel UnlockConditionLabel;
	public UILabel UnlockProgressLabel;
	public UIProgressBar UnlockProgressBar;

	private int real_wheel_num;
	private int trail_num;

	public void ShowWheelLock(int wheel_num) {
		WheelGroup.SetActive (true);
		TrailGroup.SetActive (false);

		// wheel_num is mapped through WHEEL_ORDER; the sprite and price use the mapped number,
		// padded to two digits, so 3 gives Ball03.
		real_wheel_num = GameData.WHEEL_ORDER [wheel_num];

		WheelSprite.spriteName = "UI_Customize_Ball" + string.Format ("{0:D2}", real_wheel_num);
		WheelPriceLabel.text = GameData.WHEEL_PRICE [real_wheel_num] + string.Empty;

		ScreenManager.Instance.ShowPop (this);
	}

	public void ShowTrailLock(int trail_num) {
		WheelGroup.SetActive (false);
		TrailGroup.SetActive (true);

		this.trail_num = trail_num;

		// Trail sprites are numbered from 1, so trail 0 uses Trail01.
		TrailSprite.spriteName = "UI_Customize_Trail" + string.Format ("{0:D2}", trail_num + 1);
		UnlockConditionLabel.text = GameData.TRAIL_CONDITION [trail_num];
		UnlockProgressLabel.text = GameData.Instance.getTrailProgressString (trail_num);
		UnlockProgressBar.value = GameData.Instance.getTrailProgressValue (trail_num);

		ScreenManager.Instance.ShowPop (this);
	}

	public void Buy() {
		if (GameData.Instance.costCoin (GameData.WHEEL_PRICE [real_wheel_num])) {
			GameData.Instance.SetWheelUnlock (real_wheel_num);
			storeRoot.UpdateBuyWheel ();
		}
		ScreenManager.Instance.ClosePop ();
	}
}
