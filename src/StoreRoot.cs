using UnityEngine;

/// <summary>
/// The store of wheels and trails. A tap on a locked item opens LockedRoot, on an owned one chooses
/// it; the choice is saved when the store closes.
/// </summary>
public class StoreRoot : BaseRoot {
	public LockedRoot lockedRoot;

	private int wheel_num;
	private int trail_num;
	/// <summary>
	/// The locked wheel last shown in LockedRoot, which Buy may unlock.
	/// </summary>
	private int buy_wheel_num;

	void OnEnable () {
		wheel_num = GameData.Instance.getWheelNum ();
		trail_num = GameData.Instance.getTrailNum ();
	}

	public void ChooseWheel (int slot) {
		int wheel_id = GameData.WHEEL_ORDER [slot];
		if (GameData.Instance.isWheelUnlock (wheel_id)) {
			wheel_num = wheel_id;
		} else {
			buy_wheel_num = wheel_id;
			lockedRoot.ShowWheelLock (slot);
		}
	}

	public void ChooseTrail (int trail) {
		if (GameData.Instance.isTrailUnlock (trail)) {
			trail_num = trail;
		} else {
			lockedRoot.ShowTrailLock (trail);
		}
	}

	/// <summary>
	/// Stores the chosen wheel and answers whether it changed.
	/// </summary>
	public bool SaveWheelNum () {
		bool changed = wheel_num != GameData.Instance.getWheelNum ();
		GameData.Instance.setWheelNum (wheel_num, true);
		return changed;
	}

	public bool SaveTrailNum () {
		bool changed = trail_num != GameData.Instance.getTrailNum ();
		GameData.Instance.setTrailNum (trail_num, true);
		return changed;
	}

	public void ShowTrailSelected () {
		trail_num = GameData.Instance.getTrailNum ();
	}

	public void UpdateBuyWheel () {
		wheel_num = buy_wheel_num;
	}

	public void CloseView () {
		if (lockedRoot.gameObject.activeSelf) {
			ScreenManager.Instance.ClosePop (lockedRoot);
		}
	}
}
