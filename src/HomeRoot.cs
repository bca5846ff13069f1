/*
 * Main menu that refreshes the coin, high score and level labels from GameData each time it is
 * enabled. It decides whether the challenge and store red dots show, opens the daily popup once
 * when UIManager flags it, and plays the menu music; the level group is hidden in version A.
 */
using UnityEngine;

public class HomeRoot : BaseRoot {
	public UILabel highScoreLabel;
	public BasePopRoot OptionGroup;
	public GameObject diamondAnchor;
	public GameObject uiGroup;
	public GameObject levelGroup;
	public UILabel levelLabel;
	public UISprite challengeRedPoint;
	public UISprite storeRedPoint;
	public UIEventTrigger dailyButton;

	private UILabel coinLabel;

	void Awake() {
		isSpecial_leave = true;
		coinLabel = diamondAnchor.GetComponentInChildren<UILabel> ();
		levelGroup.SetActive (!Platform.isVersionA ());
	}

	void OnEnable() {
		coinLabel.text = GameData.Instance.getCoinNum () + string.Empty;
		highScoreLabel.text = GameData.Instance.getHighScore () + string.Empty;
		levelLabel.text = "关卡  " + (GameData.Instance.getLevelNum () + 1);
		JudgeStoreRedPoint ();
		// The challenge dot shows at most once per day value. While the stored day is 0 it needs
		// at least 5 deaths; after that it shows whenever Platform.GetDay() passes the stored day,
		// and showing it stores today.
		if (GameData.Instance.getRedPointDay () < Platform.GetDay ()) {
			if ((GameData.Instance.getRedPointDay () == 0 && GameManager.Instance.uiManager.death_num >= 5) || GameData.Instance.getRedPointDay () > 0) {
				challengeRedPoint.gameObject.SetActive (true);
				GameData.Instance.setRedPointDay (Platform.GetDay ());
			}
		}

		if (GameManager.Instance.uiManager.canShowDaily) {
			GameManager.Instance.uiManager.canShowDaily = false;
			GameManager.Instance.uiManager.Daily ();
		}
		// The daily button stays visible while fewer than 7 logins are recorded.
		dailyButton.gameObject.SetActive (GameData.Instance.GetLoginNum () < 7);

		AudioManager.Instance.PlayMusic (ResourceManager.Instance.music_menu_bgm);
	}

	public void OpenSettings() {
		Debug.Log ("dev-----HomeRoot--OpenSettings-");
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call <int>("showAds",2,1);
		ScreenManager.Instance.ShowPop (OptionGroup);
	}

	public void JudgeStoreRedPoint() {
		storeRedPoint.gameObject.SetActive (GameData.Instance.HaveTrailNoShowed ());
	}
}
