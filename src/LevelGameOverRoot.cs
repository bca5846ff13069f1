/*
 * Level game-over screen showing the score, the high score, and either completion or a progress
 * percentage. When revives remain, UpdateProgress starts a 5-second revive countdown. Update runs
 * that countdown in unscaled time, switching digit sprites, and shows the restart button only once
 * 2 seconds or less remain. SetCoinNum must come before the screen is enabled: OnEnable shows the
 * total minus the reward, and after 0.8 seconds ShowCoin flies one coin per reward unit into the
 * counter.
 */
using UnityEngine;
using DG.Tweening;

public class LevelGameOverRoot : BaseRoot {
	public UILabel totalScoreLabel;
	public UISprite completeSprite;
	public GameObject uncompleteGroup;
	public UILabel percentLabel;
	public UILabel levelLabel;
	public GameObject highScoreGroup;
	public UILabel highScoreLabel;
	public UITweener newRecordTweener;
	public UIEventTrigger vedioButton;
	public UISprite restartButton;
	public UILabel restartLabel;
	public UISprite countDownSprite;
	public UILabel coinLabel;
	public UISprite coinSprite;

	public ParticleSystem completeEffect;

	/// <summary>
	/// Seconds left on the revive countdown; 0 means none is running, which is also what
	/// CancelCountDown sets.
	/// </summary>
	private float revive_time = 0.0f;
	/// <summary>
	/// Coins awarded this round, set by SetCoinNum and cleared by ShowCoin once the animation is
	/// scheduled.
	/// </summary>
	private int coin_num;
	private UISprite[] coins;

	public Transform coinTransform;

	void Awake() {
		isSpecial_leave = true;
	}

	void OnEnable() {
		// The label starts below the total so each arriving coin can add 1: with 50 owned and 5
		// awarded it reads 45 and climbs to 50.
		coinLabel.text = (GameData.Instance.getCoinNum () - coin_num) + string.Empty;
		if (coin_num > 0) {
			Invoke ("ShowCoin", 0.8f);
		}
	}

	void Update () {
		if (revive_time > 0) {
			// Unscaled time keeps the countdown independent of Time.timeScale. At 3.4 seconds left
			// the sprite shows 4, at 0.5 it shows 1, and at 0 the video button hides.
			revive_time -= Time.unscaledDeltaTime;
			if (revive_time <= 0.0f) {
				vedioButton.gameObject.SetActive (false);
			} else if (revive_time <= 1.0f) {
				countDownSprite.spriteName = "UI_GameOver_1";
			} else if (revive_time <= 2.0f) {
				countDownSprite.spriteName = "UI_GameOver_2";
			} else if (revive_time <= 3.0f) {
				countDownSprite.spriteName = "UI_GameOver_3";
			} else if (revive_time <= 4.0f) {
				countDownSprite.spriteName = "UI_GameOver_4";
			}
		}
		// Runs every frame, so the restart button is hidden for the first 3 seconds of a countdown
		// and shown whenever none is active.
		restartButton.gameObject.SetActive (revive_time <= 2.0f);
	}

	private void updateHighScore(int total_score, int high_score, bool new_record) {
		if (new_record) {
			totalScoreLabel.color = new Color (0.98039216f, 0.6745098f, 0.32941177f, 1.0f);
		} else {
			totalScoreLabel.color = new Color (0.78039217f, 0.91764706f, 0.9411765f, 1.0f);
		}
		totalScoreLabel.text = total_score + string.Empty;

		highScoreLabel.text = high_score + string.Empty;
		levelLabel.text = "关卡 " + (GameData.Instance.getLevelNum () + 1);
		vedioButton.gameObject.SetActive (false);

		if (new_record) {
			newRecordTweener.gameObject.SetActive (true);
			newRecordTweener.Play ();
		} else {
			newRecordTweener.gameObject.SetActive (false);
		}
	}

	public void UpdateProgress(int total_score, int high_score, bool new_record, int progress, int revive_times) {
		updateHighScore (total_score, high_score, new_record);

		completeSprite.gameObject.SetActive (false);
		uncompleteGroup.SetActive (true);
		Debug.Log ("dev完成度pos：" + uncompleteGroup.transform.position);
		// Only x is replaced, with a fixed world position; y and z keep their current values.
		uncompleteGroup.transform.position = new Vector3 (5.2f, uncompleteGroup.transform.position.y, uncompleteGroup.transform.position.z);
		percentLabel.text = progress + string.Empty;

		restartLabel.text = "-重新开始-";
		if (revive_times > 0) {
			countDown ();
		}
	}

	public void Complete(int total_score, int high_score, bool new_record) {
		updateHighScore (total_score, high_score, new_record);

		completeSprite.gameObject.SetActive (true);
		uncompleteGroup.SetActive (false);
		restartLabel.text = "-下一关-";

		DOTween.Sequence ()
			.AppendInterval (0.5f)
			.AppendCallback (() => {
			completeEffect.Play ();
		});
	}

	private void countDown() {
		vedioButton.gameObject.SetActive (true);
		restartButton.transform.localScale = Vector3.one;
		restartButton.gameObject.SetActive (false);
		countDownSprite.spriteName = "UI_GameOver_5";
		revive_time = 5.0f;
	}

	public void SetCoinNum(int coin_num) {
		this.coin_num = coin_num;
	}

	public void ShowCoin() {
		coins = new UISprite[coin_num];
		for (int i = 0; i < coins.Length; i++) {
			GameObject coinObject = new GameObject ();
			coinObject.transform.parent = transform;
			coinObject.layer = LayerMask.NameToLayer ("UI");
			coinObject.transform.localPosition = new Vector3 (80, 283, 0);
			coinObject.transform.localScale = Vector3.zero;
			coins [i] = coinObject.AddComponent<UISprite> ();
			coins [i].atlas = countDownSprite.atlas;
			coins [i].spriteName = "UI_ZhuJieMian_ZuanShi";
			coins [i].depth = 100;
			coins [i].width = 60;
			coins [i].height = 50;

			// Each coin pops to a random local point (x from -100 to 99, y from -150 to 149) in
			// 0.5 s and waits 0.1 s times its index, so the coins arrive one after another. It
			// then moves to coinTransform in world space; on arrival it is destroyed, the label
			// goes up by 1, and coinSprite jumps to 1.2 and shrinks back to 0.885.
			DOTween.Sequence ()
				.Append (coins [i].transform.DOLocalMove (new Vector3 (Random.Range (-100, 100), Random.Range (-150, 150), 0), 0.5f))
				.AppendInterval (0.1f * i)
				.Append(coins [i].transform.DOMove (coinTransform.position, 0.5f)) 
				.AppendCallback (() => {
				DestroyImmediate (coinObject);
				// Unity's null check is true for a destroyed object, so the array is dropped once
				// the last coin has arrived.
				if (coins [coins.Length - 1] == null) {
					coins = null;
				}

				// The label text is the running counter, so it must stay a plain integer for
				// int.Parse.
				int coinNum = int.Parse (coinLabel.text);
				coinNum++;
				coinLabel.text = coinNum + string.Empty;

				coinSprite.transform.localScale = new Vector3(1.2f, 1.2f, 1.0f);
				AudioManager.Instance.PlaySound (ResourceManager.Instance.sound_gem);
			})
				.Append(coinSprite.transform.DOScale(new Vector3(0.885f, 0.885f, 0.885f), 0.2f));
			
			// Runs alongside the sequence and grows the coin from the zero scale it was created
			// with.
			coins [i].transform.DOScale (new Vector3 (0.885f, 0.885f, 0.885f), 0.5f);
		}
		// Cleared so a later OnEnable without a new SetCoinNum shows the full total and replays no
		// coins.
		coin_num = 0;
	}

	public void CancelCountDown() {
		revive_time = 0.0f;
	}
}
