/*
 * In-game HUD that shows score popups, combo ratings, road and level progress, the invincibility
 * countdown and challenge text. Awake and Start cache the UIPlayTween and UITweener components of
 * the labels, and the update methods replay them on each game event. Init sets up a round: it
 * hides the transient labels, picks the progress display by Platform.isVersionA(), rebuilds the
 * road-sign sprites outside version A, and calls setRoadNum(1), which needs those signs. The guide
 * is armed by ShowGuide and played on the next OnEnable.
 */
using UnityEngine;
using DG.Tweening;

public class GameStartRoot : BaseRoot {
		
	public UILabel totalScoreLabel;
	public UILabel evaluateLabel;
	public UILabel newBestLabel;
	public UILabel nextRoadLabel;

	public UILabel addScoreLabel;

	public GameObject progressGroup;
	public UISprite progressSprite;
	public UILabel curRoadLabel;

	public GameObject levelProgressGroup;
	public UIProgressBar levelProgressBar;
	public UILabel curLevelLabel;
	public UILabel nextLevelLabel;

	public UIEventTrigger pauseButton;

	public UILabel invincibleLabel;

	public UILabel challengeLabel1;
	public UILabel challengeLabel2;

	public ParticleSystem addEffect;

	public UISprite guideBottom;

	private UIPlayTween totalScoreLabelPT;
	private UIPlayTween evaluateLabelPT;
	private UIPlayTween newBestLabelPT;
	private UIPlayTween nextRoadLabelPT;
	private UITweener[] nextRoadLabelTweeners;

	private UIPlayTween addScoreLabelPT;

	private UIPlayTween challengeLabel1PT;

	private UITweener[] guideTweeners;
	private UISprite[] roadSigns;

	/// <summary>
	/// Set by ShowGuide and consumed by OnEnable, so the guide plays once, the next time the HUD is
	/// enabled.
	/// </summary>
	private bool showGuide = false;

	/// <summary>
	/// Rating texts indexed by combo - 1; Miss uses entry 0, and combos past the end clamp to the
	/// last entry.
	/// </summary>
	private string[] evaluateStrings = {
		"错过！",
		"好！",
		"很好",
		"太棒了！",
		"完美！",
		"棒极了！",
		"令人难以置信！",
		"惊人！",
		"了不起！",
		"精彩！",
		"优秀！"
	};


	void Awake () {
		// Collected before the guide is hidden, because GetComponentsInChildren without arguments
		// skips inactive objects, so these two lines must stay in this order.
		guideTweeners = guideBottom.GetComponentsInChildren<UITweener> ();
		guideBottom.gameObject.SetActive (false);
	}

	void OnEnable() {
		if (showGuide) {
			showGuide = false;
			Guide ();
		}
	}

	void Start () {
		// UpdateChallenge1 fetches its own tween if it is called before Start has run.
		totalScoreLabelPT = totalScoreLabel.GetComponent<UIPlayTween> ();
		evaluateLabelPT = evaluateLabel.GetComponent<UIPlayTween> ();
		newBestLabelPT = newBestLabel.GetComponent<UIPlayTween> ();
		nextRoadLabelPT = nextRoadLabel.GetComponent<UIPlayTween> ();
		nextRoadLabelTweeners = nextRoadLabel.GetComponents<UITweener> ();

		addScoreLabelPT = addScoreLabel.GetComponent<UIPlayTween> ();

		challengeLabel1PT = challengeLabel1.GetComponent<UIPlayTween> ();
	}

	/// <summary>
	/// combo must be at least 1; a value of 0 would index evaluateStrings at -1 and
	/// throw.
	/// </summary>
	public void UpdateScore(int combo, bool isSpecial, int add_score, int total_score, bool new_record) {
		// With 11 ratings, combo 3 shows index 2, while combo 15 gives 14 >= 11 and shows index
		// 10, the last entry.
		if (combo - 1 >= evaluateStrings.Length) {
			evaluateLabel.text = evaluateStrings [evaluateStrings.Length - 1];
		} else {
			evaluateLabel.text = evaluateStrings [combo - 1];
		}

		// The rating label is hidden and put back to its normal position, colour and size because
		// Miss moves, recolours and enlarges it.
		evaluateLabel.gameObject.SetActive (false);
		evaluateLabel.transform.localPosition = new Vector3 (0.0f, 240.4f, 0.0f);
		evaluateLabel.color = new Color (0.4509804f, 0.9764706f, 0.99215686f, 1.0f);
		evaluateLabel.fontSize = 86;

		if (new_record) {
			newBestLabelPT.Play (true);
		}

		addScoreLabel.text = "+" + add_score;

		// The score popup is raised to y 152.2 when a rating or the new-best label may be visible,
		// and sits at 212 otherwise. The rating tween plays only for a special hit with combo 2 or
		// more and no visible new-best label; for example, combo 3 with isSpecial and no record
		// raises the popup and plays it.
		if ((combo - 1 > 0 && isSpecial) || evaluateLabel.gameObject.activeSelf || newBestLabel.gameObject.activeSelf) {
			addScoreLabel.transform.localPosition = new Vector3 (-5.0f, 152.2f, 0.0f);
			if ((!newBestLabel.gameObject.activeSelf && combo - 1 > 0) && isSpecial) {
				evaluateLabelPT.Play (true);
			}
		} else {
			addScoreLabel.transform.localPosition = new Vector3 (-5.0f, 212.0f, 0.0f);
		}

		addScoreLabelPT.Play (true);
		addEffect.Play ();

		totalScoreLabel.text = string.Empty + total_score;
		totalScoreLabelPT.Play (true);
	}

	/// <summary>
	/// Hides the score and new-best popups and turns the rating label into the large miss text from
	/// entry 0; UpdateScore restores its normal look on the next hit.
	/// </summary>
	public void Miss() {
		addScoreLabel.gameObject.SetActive (false);
		newBestLabel.gameObject.SetActive (false);

		evaluateLabel.text = evaluateStrings [0];
		evaluateLabel.transform.localPosition = new Vector3 (0.0f, 225.0f, 0.0f);
		evaluateLabel.color = new Color (0.9843137f, 0.30980393f, 0.53333336f, 1.0f);
		evaluateLabel.fontSize = 117;

		evaluateLabelPT.Play (true);
	}

	/// <summary>
	/// progress is treated as a 0..1 fraction: version A empties its fill sprite as progress rises
	/// (0.25 gives fillAmount 0.75), and other versions fill the level bar directly.
	/// </summary>
	public void setProgress(float progress) {
		if (Platform.isVersionA ()) {
			progressSprite.fillAmount = 1.0f - progress;
		} else {
			levelProgressBar.value = progress;
		}
	}

	public void setRoadNum(int road_num) {
		// Numbers below 10 get a leading zero after the prefix, so 7 shows as 07 and 12 shows as
		// 12.
		if (road_num < 10) {
			curRoadLabel.text = "道路 0" + road_num;
			nextRoadLabel.text = "道路 0" + road_num;
		} else {
			curRoadLabel.text = "道路 " + road_num;
			nextRoadLabel.text = "道路 " + road_num;
		}

		if (!Platform.isVersionA ()) {
			// On road 3, signs 0 and 1 take the JinDuTiao05 sprite and the rest JinDuTiao06; this
			// relies on roadSigns having been built by Init.
			for (int i = 0; i < roadSigns.Length; i++) {
				roadSigns [i].spriteName = i < road_num - 1 ? "UI_GamePlay_GK_JinDuTiao05" : "UI_GamePlay_GK_JinDuTiao06";
			}
		}

		// The next-road banner is skipped on road 1 and, in ENDLESS mode outside version A, once
		// road_num exceeds the level's road count. Its tweeners are reset so it replays from the
		// start, and a DOTween sequence delays the play by 0.5 seconds.
		if (road_num > 1) {
			if ((GameManager.Instance.getGameMode () != GameMode.ENDLESS) || Platform.isVersionA() || road_num <= GameData.Instance.getLevelRoadCount()) {
				for (int i = 0; i < nextRoadLabelTweeners.Length; i++) {
					nextRoadLabelTweeners [i].ResetToBeginning ();
				}

				DOTween.Sequence () 
					.AppendInterval (0.5f) 
					.AppendCallback (() => {
					nextRoadLabelPT.Play (true);
				});
			}
		}
	}

	/// <summary>
	/// Gives every sign the same sprite; outside version A, the next setRoadNum call sets the
	/// per-road sprites again.
	/// </summary>
	public void ShowRoadSigns() {
		for (int i = 0; i < roadSigns.Length; i++) {
			roadSigns [i].spriteName = "UI_GamePlay_QuanShu02";
		}
	}

	/// <summary>
	/// Reactivates the score label in ENDLESS mode or the first challenge label in REDBALL mode;
	/// any other mode leaves the HUD unchanged.
	/// </summary>
	public void Revive() {
		GameMode mode = GameManager.Instance.getGameMode ();

		if (mode == GameMode.ENDLESS) {
			totalScoreLabel.gameObject.SetActive (true);
		} else if (mode == GameMode.REDBALL) {
			challengeLabel1.gameObject.SetActive (true);
		}
	}

	public void Init(GameMode mode = GameMode.ENDLESS) {
		evaluateLabel.gameObject.SetActive (false);
		newBestLabel.gameObject.SetActive (false);
		nextRoadLabel.gameObject.SetActive (false);
		addScoreLabel.gameObject.SetActive (false);
		invincibleLabel.gameObject.SetActive (false);
		challengeLabel1.gameObject.SetActive (false);
		challengeLabel2.gameObject.SetActive (false);

		progressGroup.SetActive (false);
		levelProgressGroup.SetActive (false);

		if (mode == GameMode.ENDLESS) {
			totalScoreLabel.gameObject.SetActive (true);
			totalScoreLabel.text = 0 + string.Empty;
			
			if (!Platform.isVersionA ()) {
				levelProgressGroup.SetActive (true);
				curLevelLabel.text = (GameData.Instance.getLevelNum () + 1) + string.Empty;
				nextLevelLabel.text = (GameData.Instance.getLevelNum () + 2) + string.Empty;

				// Signs from an earlier round are destroyed at once so the new set replaces them;
				// a level with N roads gets N - 1 signs.
				if (roadSigns != null) {
					for (int i = 0; i < roadSigns.Length; i++) {
						DestroyImmediate (roadSigns [i].gameObject);
					}
					roadSigns = null;
				}
				roadSigns = new UISprite[GameData.Instance.getLevelRoadCount () - 1];
				for (int i = 0; i < roadSigns.Length; i++) {
					GameObject roadSignObject = new GameObject ();
					roadSignObject.transform.parent = levelProgressBar.transform;
					float width = 366;
					// Signs are spread evenly over a 366-unit bar centred on its parent: with 3
					// signs the step is 366 / 4 = 91.5, giving x = -91.5, 0 and 91.5.
					roadSignObject.transform.localPosition = new Vector3 (- width / 2 + (i + 1) * (width / (roadSigns.Length + 1)), 0.0f);
					roadSignObject.transform.localScale = Vector3.one;
					roadSigns [i] = roadSignObject.AddComponent<UISprite> ();
					roadSigns [i].atlas = progressSprite.atlas;
					roadSigns [i].spriteName = "UI_GamePlay_GK_JinDuTiao06";
					roadSigns [i].width = 39;
					roadSigns [i].height = 39;
					roadSigns [i].depth = 3;
				}
			} else {
				progressGroup.SetActive (true);
			}

			// Resets the road labels and signs to road 1, which never triggers the next-road
			// banner.
			setRoadNum (1);
		} else {
			totalScoreLabel.gameObject.SetActive (false);
		}
	}

	public void UpdateInvincible(float invincible_time) {
		invincibleLabel.gameObject.SetActive (true);
		// Shows the integer part plus one, so 2.3 and 2.0 both show 3; at zero or below the label
		// reads 0 and is hidden.
		invincibleLabel.text = ((int)invincible_time + 1) + string.Empty;
		if (invincible_time <= 0) {
			invincibleLabel.text = "0";
			invincibleLabel.gameObject.SetActive (false);
		}
	}

	public void UpdateChallenge1(string progress, bool isShowTime=false) {
		challengeLabel1.gameObject.SetActive (true);
		challengeLabel1.text = progress;

		// isShowTime true only updates the text, with no pulse tween.
		if (!isShowTime) {
			if (challengeLabel1PT == null) {
				challengeLabel1PT = challengeLabel1.GetComponent<UIPlayTween> ();
			}
			challengeLabel1PT.Play (true);
		}
	}

	public void UpdateChallenge2(string progress) {
		challengeLabel2.gameObject.SetActive (true);
		challengeLabel2.text = progress;
	}

	/// <summary>
	/// Only arms the flag; if the HUD is already enabled, nothing plays until it is enabled again.
	/// </summary>
	public void ShowGuide() {
		showGuide = true;
	}

	private void Guide() {
		if (guideTweeners == null) {
			guideTweeners = guideBottom.GetComponentsInChildren<UITweener> ();
		}
		// Resetting before PlayForward restarts each tween from its start; a DOTween sequence
		// hides the guide after 2 seconds.
		for (int i = 0; i < guideTweeners.Length; i++) {
			guideTweeners [i].ResetToBeginning ();
			guideTweeners [i].PlayForward ();
		}
		guideBottom.gameObject.SetActive (true);

		DOTween.Sequence () 
			.AppendInterval (2.0f) 
			.AppendCallback (() => {
			guideBottom.gameObject.SetActive (false);
		});
	}
}
