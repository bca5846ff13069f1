using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the player keeps between runs, in PlayerPrefs: the switches, gems, counts, the rate flag,
/// wheels and trails. The gameplay writes the high score and the level.
/// </summary>
public class GameData : MonoSingleton<GameData> {
	/// <summary>
	/// Store slot to wheel id.
	/// </summary>
	public static int[] WHEEL_ORDER = { 0, 2, 1 };
	/// <summary>
	/// Price by wheel id; wheel 0 is free and owned from the start.
	/// </summary>
	public static int[] WHEEL_PRICE = { 0, 100, 500 };
	/// <summary>
	/// Unlock condition by trail id; trail 0 is owned from the start. Trail 1 counts rounds played,
	/// trail 2 days logged in, up to TRAIL_TARGET.
	/// </summary>
	public static string[] TRAIL_CONDITION = { "初始拖尾", "累计游戏 3 局", "累计登录 2 天" };
	private static int[] TRAIL_TARGET = { 0, 3, 2 };
	/// <summary>
	/// The trails that the store lists as video items.
	/// </summary>
	private static int[] TRAIL_VIDEO_ITEMS = { 2 };
	private const int START_COIN = 100;
	private const int SHOW_RATE_DAY = 5;

	/// <summary>
	/// A login is counted on the first start of each day.
	/// </summary>
	void Awake () {
		if (PlayerPrefs.GetInt ("login_day") != Platform.GetDay ()) {
			PlayerPrefs.SetInt ("login_day", Platform.GetDay ());
			PlayerPrefs.SetInt ("login_num", GetLoginNum () + 1);
			PlayerPrefs.Save ();
		}
	}

	public bool getMusicSwitch () {
		return PlayerPrefs.GetInt ("music_switch", 1) == 1;
	}

	public void changeMusicSwitch () {
		changeSwitch ("music_switch");
	}

	public bool getSoundSwitch () {
		return PlayerPrefs.GetInt ("sound_switch", 1) == 1;
	}

	public void changeSoundSwitch () {
		changeSwitch ("sound_switch");
	}

	public bool getShakeSwitch () {
		return PlayerPrefs.GetInt ("shake_switch", 1) == 1;
	}

	public void changeShakeSwitch () {
		changeSwitch ("shake_switch");
	}

	private void changeSwitch (string key) {
		PlayerPrefs.SetInt (key, PlayerPrefs.GetInt (key, 1) == 1 ? 0 : 1);
		PlayerPrefs.Save ();
	}

	public int getCoinNum () {
		return PlayerPrefs.GetInt ("coin_num", START_COIN);
	}

	/// <summary>
	/// Spends price gems and answers true, or answers false and spends nothing when there are too
	/// few.
	/// </summary>
	public bool costCoin (int price) {
		if (getCoinNum () < price) {
			return false;
		}
		PlayerPrefs.SetInt ("coin_num", getCoinNum () - price);
		PlayerPrefs.Save ();
		return true;
	}

	public int getHighScore () {
		return PlayerPrefs.GetInt ("high_score");
	}

	public int getLevelNum () {
		return PlayerPrefs.GetInt ("level_num");
	}

	/// <summary>
	/// Four roads in the first levels, one more every five levels.
	/// </summary>
	public int getLevelRoadCount () {
		return 4 + getLevelNum () / 5;
	}

	public int getRedPointDay () {
		return PlayerPrefs.GetInt ("red_point_day");
	}

	public void setRedPointDay (int day) {
		PlayerPrefs.SetInt ("red_point_day", day);
	}

	public int GetLoginNum () {
		return PlayerPrefs.GetInt ("login_num");
	}

	public int GetPlayNum () {
		return PlayerPrefs.GetInt ("play_num");
	}

	public void AddPlayNum () {
		PlayerPrefs.SetInt ("play_num", GetPlayNum () + 1);
	}

	public bool getRate () {
		return PlayerPrefs.GetInt ("rate") == 1;
	}

	public void setRate () {
		PlayerPrefs.SetInt ("rate", 1);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// The play count from which the rate prompt is due.
	/// </summary>
	public int getShowRateDay () {
		return SHOW_RATE_DAY;
	}

	public bool isWheelUnlock (int wheel_id) {
		return wheel_id == 0 || PlayerPrefs.GetInt ("wheel_unlock_" + wheel_id) == 1;
	}

	public void SetWheelUnlock (int wheel_id) {
		PlayerPrefs.SetInt ("wheel_unlock_" + wheel_id, 1);
		PlayerPrefs.Save ();
	}

	public int getWheelNum () {
		return PlayerPrefs.GetInt ("wheel_num");
	}

	public void setWheelNum (int wheel_id, bool save) {
		PlayerPrefs.SetInt ("wheel_num", wheel_id);
		if (save) {
			PlayerPrefs.Save ();
		}
	}

	/// <summary>
	/// Records that the unlock of a wheel was shown to the player.
	/// </summary>
	public void SetWheelShowed () {
		PlayerPrefs.SetInt ("wheel_showed", 1);
	}

	public bool isTrailUnlock (int trail_num) {
		return trail_num == 0 || PlayerPrefs.GetInt ("trail_unlock_" + trail_num) == 1;
	}

	public int getTrailNum () {
		return PlayerPrefs.GetInt ("trail_num");
	}

	public void setTrailNum (int trail_num, bool save) {
		PlayerPrefs.SetInt ("trail_num", trail_num);
		if (save) {
			PlayerPrefs.Save ();
		}
	}

	public void SetTrailShowed (int trail_num, bool showed) {
		PlayerPrefs.SetInt ("trail_showed_" + trail_num, showed ? 1 : 0);
	}

	/// <summary>
	/// True while an unlocked trail has not been shown yet: the store's red point.
	/// </summary>
	public bool HaveTrailNoShowed () {
		for (int i = 1; i < TRAIL_CONDITION.Length; i++) {
			if (isTrailUnlock (i) && PlayerPrefs.GetInt ("trail_showed_" + i) == 0) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True when the trail is one of the store's video items and its unlock state is unlocked.
	/// </summary>
	public bool isTrailVideoItems (int trail_num, bool unlocked) {
		return System.Array.IndexOf (TRAIL_VIDEO_ITEMS, trail_num) >= 0 && isTrailUnlock (trail_num) == unlocked;
	}

	private int getTrailCount (int trail_num) {
		return trail_num == 1 ? GetPlayNum () : GetLoginNum ();
	}

	/// <summary>
	/// The count toward the trail's condition, e.g. "2/3".
	/// </summary>
	public string getTrailProgressString (int trail_num) {
		return Mathf.Min (getTrailCount (trail_num), TRAIL_TARGET [trail_num]) + "/" + TRAIL_TARGET [trail_num];
	}

	public float getTrailProgressValue (int trail_num) {
		return Mathf.Min (1.0f, getTrailCount (trail_num) / (float)TRAIL_TARGET [trail_num]);
	}

	/// <summary>
	/// Unlocks each trail whose condition is now met and returns their ids.
	/// </summary>
	public List<int> JudgeSkinUnlocked () {
		List<int> unlocked = new List<int> ();
		for (int i = 1; i < TRAIL_CONDITION.Length; i++) {
			if (!isTrailUnlock (i) && getTrailCount (i) >= TRAIL_TARGET [i]) {
				PlayerPrefs.SetInt ("trail_unlock_" + i, 1);
				unlocked.Add (i);
			}
		}
		return unlocked;
	}
}
