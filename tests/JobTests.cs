/*
 * Checks each job of the game against the scene that SceneTest builds. A test begins on the home
 * screen through Home, which can take pairs of saved keys and values, or in a started round
 * through Round, which hands back the HUD. It then drives the game with text commands such as
 * call, wait, key, focus and quit, and asserts on widgets, saved values and what Log returns for
 * the given commands. Android and audio calls are checked in that printed text, because the engine
 * here prints each of them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of JOBS.md, in its order.
public class JobTests : SceneTest
{
	/// <summary>
	/// The three waits split the loading scene's life. At 0.3 seconds the intro animation is still
	/// playing. By 1.8 the title is up and the bar is strictly partway. By 4.8 the loading scene is
	/// gone, home is on screen and the home-side bar is full.
	/// </summary>
	[Fact]
	public void StartUpPlaysTheIntroFillsTheBarsAndShowsHome ()
	{
		Host.LoadScene (0);
		LoadingScene loading = Object.FindObjectOfType<LoadingScene> ();
		Run ("wait 0.3");
		Assert.True (loading.animation.isPlaying);
		Run ("wait 1.5");
		Assert.True (Shown (loading.titleTexture));
		Assert.InRange (loading.progressBar.value, 0.01f, 0.89f);
		Run ("wait 3");
		// This holds once the script is destroyed, because UnityEngine.Object compares a destroyed
		// object equal to null.
		Assert.True (loading == null);
		Assert.Equal ("HomeRoot", Screen.name);
		Assert.Equal (1f, GameManager.Instance.uiManager.loadingRoot.progressBar.value);
	}

	[Fact]
	public void HomeShowsGemsScoreLevelRedPointDailyButtonAndMusic ()
	{
		// Saved values drive the home screen: 250 gems and a best score of 900 appear as they are,
		// level_num 4 appears as level 5, and with trail_unlock_1 saved the store red point is
		// expected.
		Home (("coin_num", 250), ("high_score", 900), ("level_num", 4), ("trail_unlock_1", 1));
		HomeRoot home = ui.homeRoot;
		Assert.Equal ("250", home.diamondAnchor.GetComponentInChildren<UILabel> ().text);
		Assert.Equal ("900", home.highScoreLabel.text);
		Assert.Equal ("关卡  5", home.levelLabel.text);
		Assert.True (Shown (home.storeRedPoint));
		Assert.True (Shown (home.dailyButton));
		Assert.Equal ("music_menu_bgm", AudioManager.Instance.GetComponent<AudioSource> ().clip.name);
	}

	[Fact]
	public void SettingsTogglesAreSavedAndRedrawn ()
	{
		Home ();
		// Each switch starts on, so one call of each turns music, sound and vibration all off, as
		// the checks below expect.
		Run ("call HomeRoot OpenSettings", "call OptionsRoot MusicSwtich", "call OptionsRoot SoundSwtich", "call OptionsRoot VibrateSwitch");
		OptionsRoot options = (OptionsRoot)ui.homeRoot.OptionGroup;
		Assert.False (Shown (options.transform.Find ("Panel/RateButton")));
		Assert.False (GameData.Instance.getMusicSwitch () || GameData.Instance.getSoundSwitch () || GameData.Instance.getShakeSwitch ());
		Assert.True (AudioManager.Instance.GetComponent<AudioSource> ().mute);
		// With sound off, the button sound prints nothing, so its clip name is absent from the
		// log.
		Assert.DoesNotContain ("sound_button1", Log ("call UIManager PlayButtonSound"));
		Run ("key escape", "call HomeRoot OpenSettings");
		Assert.Equal (UIButtonColor.State.Disabled, options.vibrateSwitch.state);
		Run ("call OptionsRoot MusicSwtich");
		Assert.Equal (UIButtonColor.State.Normal, options.musicSwitch.state);
		Assert.False (AudioManager.Instance.GetComponent<AudioSource> ().mute);
	}

	[Fact]
	public void GameStartShowsTheHudAndStartsTheRound ()
	{
		Home ();
		Assert.Contains ("hideBanner()", Log ("call UIManager GameStart"));
		Assert.Same (ui.gameStartRoot, Screen);
		Assert.False (GameManager.Instance.getGamePause () || GameManager.Instance.getGameOver ());
		Assert.Equal (1, GameData.Instance.GetPlayNum ());
		Assert.Equal ("0", ui.gameStartRoot.totalScoreLabel.text);
		// The three sprites are the road signs that HudRoadsSignsAndProgress lays out at -91.5, 0
		// and 91.5.
		Assert.Equal (3, ui.gameStartRoot.levelProgressBar.GetComponentsInChildren<UISprite> ().Length);
	}

	[Fact]
	public void HudScoreComboNewBestAndMiss ()
	{
		GameStartRoot hud = Round ();
		// With these calls the first argument picks the word and the height of the added-score
		// label: 3 gives 很好 at 152.2, and 20 gives 优秀！ at 212. The third argument shows as +30 and
		// the fourth as the total 130.
		hud.UpdateScore (3, true, 30, 130, false);
		Assert.Equal ("很好", hud.evaluateLabel.text);
		Assert.True (Shown (hud.evaluateLabel));
		Assert.Equal (152.2f, hud.addScoreLabel.transform.localPosition.y);
		Assert.Equal ("+30", hud.addScoreLabel.text);
		Assert.Equal ("130", hud.totalScoreLabel.text);
		hud.UpdateScore (20, false, 10, 140, false);
		Assert.Equal ("优秀！", hud.evaluateLabel.text);
		Assert.Equal (212f, hud.addScoreLabel.transform.localPosition.y);
		hud.UpdateScore (2, true, 10, 150, true);
		Assert.True (Shown (hud.newBestLabel));
		Assert.False (Shown (hud.evaluateLabel));
		hud.Miss ();
		Assert.Equal ("错过！", hud.evaluateLabel.text);
		Assert.Equal (117, hud.evaluateLabel.fontSize);
		Assert.False (Shown (hud.addScoreLabel) || Shown (hud.newBestLabel));
	}

	[Fact]
	public void HudRoadsSignsAndProgress ()
	{
		GameStartRoot hud = Round ();
		hud.setProgress (0.25f);
		Assert.Equal (0.25f, hud.levelProgressBar.value);
		// Road 5 leaves the next-road banner hidden after 0.6 seconds, while road 3 shows it after
		// the same wait. The current road is padded to two digits, so 3 gives 道路 03.
		hud.setRoadNum (5);
		Run ("wait 0.6");
		Assert.False (Shown (hud.nextRoadLabel));
		hud.setRoadNum (3);
		Assert.Equal ("道路 03", hud.curRoadLabel.text);
		UISprite[] signs = hud.levelProgressBar.GetComponentsInChildren<UISprite> ();
		// At road 3 the first two signs take sprite 05 and the last takes 06, standing 91.5 apart
		// around 0. ShowRoadSigns then sets every sign to QuanShu02.
		Assert.Equal (new[] { "UI_GamePlay_GK_JinDuTiao05", "UI_GamePlay_GK_JinDuTiao05", "UI_GamePlay_GK_JinDuTiao06" }, signs.Select (s => s.spriteName));
		Assert.Equal (new[] { -91.5f, 0, 91.5f }, signs.Select (s => s.transform.localPosition.x));
		Run ("wait 0.6");
		Assert.True (Shown (hud.nextRoadLabel));
		hud.ShowRoadSigns ();
		Assert.All (signs, s => Assert.Equal ("UI_GamePlay_QuanShu02", s.spriteName));
	}

	[Fact]
	public void HudInVersionAFillsTheSpriteAndPlaysEveryRoadBanner ()
	{
		// The printed isVersionA call now returns true, because AndroidJavaObject.Call converts
		// the answer string to the type asked for.
		Host.answers ["isVersionA"] = "true";
		GameStartRoot hud = Round ();
		Assert.True (hud.progressGroup.activeSelf && !hud.levelProgressGroup.activeSelf);
		hud.setProgress (0.25f);
		// In version A fillAmount is one minus progress, so 0.25 gives 0.75.
		Assert.Equal (0.75f, hud.progressSprite.fillAmount);
		hud.setRoadNum (12);
		Assert.Equal ("道路 12", hud.curRoadLabel.text);
		Run ("wait 0.6");
		Assert.True (Shown (hud.nextRoadLabel));
	}

	[Fact]
	public void HudInvincibleChallengeGuideAndRevive ()
	{
		GameStartRoot hud = Round ();
		hud.UpdateInvincible (2.3f);
		Assert.Equal ("3", hud.invincibleLabel.text);
		hud.UpdateInvincible (0);
		Assert.False (Shown (hud.invincibleLabel));
		hud.UpdateChallenge1 ("3/10");
		hud.UpdateChallenge2 ("00:30");
		Assert.Equal ("3/10", hud.challengeLabel1.text);
		Assert.True (Shown (hud.challengeLabel1) && Shown (hud.challengeLabel2));
		hud.ShowGuide ();
		Assert.False (Shown (hud.guideBottom));
		Run ("call UIManager GameStart");
		Assert.True (Shown (hud.guideBottom));
		Run ("wait 2.1");
		Assert.False (Shown (hud.guideBottom));
		hud.totalScoreLabel.gameObject.SetActive (false);
		hud.Revive ();
		Assert.True (Shown (hud.totalScoreLabel));
	}

	[Fact]
	public void PauseOpensThePopUpClosingResumesAndHomeRestarts ()
	{
		Round ();
		Run ("call UIManager Pause");
		Assert.True (Shown (ui.gamePauseRoot) && GameManager.Instance.getGamePause ());
		Assert.Equal (0, Time.timeScale);
		Run ("call GamePauseRoot Close");
		Assert.False (Shown (ui.gamePauseRoot) || GameManager.Instance.getGamePause ());
		Assert.Equal (1, Time.timeScale);
		Run ("call UIManager Pause", "call UIManager Home", "wait 1");
		Assert.Same (ui.homeRoot, Screen);
		Assert.False (Shown (ui.gamePauseRoot));
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (1, ui.death_num);
	}

	[Fact]
	public void GameOverShowsTheLevelScreenAndTheGemsFlyInToTheTotal ()
	{
		Round ();
		// The save starts with 100 gems, as the store test's refused purchase shows. With 3 gems
		// won, the label starts at 100 - 3 = 97 and climbs to 100 within the 3-second wait.
		Run ("call LevelGameOverRoot SetCoinNum 3", "call GameManager GameOver false", "call LevelGameOverRoot UpdateProgress 130 200 false 45 0");
		LevelGameOverRoot over = ui.levelGameOverRoot;
		Assert.Same (over, Screen);
		Assert.Equal ("97", over.coinLabel.text);
		Assert.Equal ("45", over.percentLabel.text);
		Assert.Equal ("-重新开始-", over.restartLabel.text);
		Run ("wait 3");
		Assert.Equal ("100", over.coinLabel.text);
		Assert.True (Shown (over.restartButton));
		// Setting the last UpdateProgress argument to 1 brings the video button after a second in
		// place of the restart button. After 4.5 more seconds the video button is gone and restart
		// is back.
		Run ("call LevelGameOverRoot UpdateProgress 130 200 false 45 1", "wait 1");
		Assert.True (Shown (over.vedioButton) && !Shown (over.restartButton));
		Run ("wait 4.5");
		Assert.False (Shown (over.vedioButton));
		Assert.True (Shown (over.restartButton));
		over.Complete (150, 150, true);
		Assert.True (Shown (over.completeSprite) && Shown (over.newRecordTweener));
		Assert.Equal ("-下一关-", over.restartLabel.text);
	}

	[Fact]
	public void RewardedVideoRevivesOnlyForTheReviveType ()
	{
		Round ();
		Run ("call GameManager GameOver false");
		// VideoRevive asks for video type 0, and finishing it returns to the round with game over
		// and the end effect cleared. Finishing after VideoDoubleBonus, type 1, leaves the level
		// game-over screen up.
		Assert.Contains ("showVideoAds(0)", Log ("call UIManager VideoRevive"));
		Run ("call AdsManager VideoAdsFinish");
		Assert.Same (ui.gameStartRoot, Screen);
		Assert.False (GameManager.Instance.getGameOver () || Shown (ui.endEffect));
		Run ("call GameManager GameOver false", "call UIManager VideoDoubleBonus", "call AdsManager VideoAdsFinish");
		Assert.Same (ui.levelGameOverRoot, Screen);
	}

	[Fact]
	public void RestartGoesHomeBehindTheCover ()
	{
		Round ();
		Run ("call GameManager GameOver false", "call UIManager Restart");
		Assert.True (Shown (ui.coverRoot));
		// While the cover is up, escape prints no onQuit. After 1 second in all, home is on
		// screen, the cover and end effect are hidden, the full-screen effect shows and one death
		// is counted.
		Assert.DoesNotContain ("onQuit", Log ("wait 0.5", "key escape"));
		Run ("wait 0.5");
		Assert.Same (ui.homeRoot, Screen);
		Assert.False (Shown (ui.coverRoot) || Shown (ui.endEffect));
		Assert.True (Shown (ui.fullScreenEffect));
		Assert.Equal (1, ui.death_num);
	}

	[Fact]
	public void ChallengeCardConfirmReadyAndClose ()
	{
		Home ();
		ui.homeRoot.challengeRedPoint.gameObject.SetActive (true);
		Run ("call UIManager ShowChallenges");
		Assert.False (Shown (ui.homeRoot.challengeRedPoint));
		Run ("call ChallengesRoot ChooseChallenge 1");
		Assert.True (Shown (ui.challengesRoot.confirmRoot));
		Run ("call UIManager ReadyChallenge");
		Assert.Same (ui.readyRoot, Screen);
		Assert.False (Shown (ui.challengesRoot.confirmRoot) || Shown (ui.gameStartRoot.totalScoreLabel));
		Assert.Equal ("收集 10 个红球", ui.readyRoot.contentLabel.text);
		Assert.Equal (GameMode.REDBALL, GameManager.Instance.getGameMode ());
		ui.readyRoot.FirstIn ();
		Assert.Equal ("", ui.readyRoot.contentLabel.text);
		Assert.False (Shown (ui.readyRoot.touchLabel));
		Run ("call UIManager ShowChallenges", "call UIManager CloseChallenges");
		Assert.Same (ui.homeRoot, Screen);
	}

	[Fact]
	public void StoreBuysALockedWheelChoosesOwnedOnesAndSavesOntoThePlayer ()
	{
		Home ();
		LockedRoot locked = ui.storeRoot.lockedRoot;
		// With the starting 100 gems, wheel 1 at 500 is refused: the pop-up closes, nothing
		// unlocks and the 100 stay. The buy for wheel 2 then spends all 100. Trail 1 instead names
		// 3 games played and reads 0/3.
		Run ("call UIManager OpenStore", "call StoreRoot ChooseWheel 1");
		Assert.True (Shown (locked));
		Assert.Equal ("UI_Customize_Ball02", locked.WheelSprite.spriteName);
		Assert.Equal ("500", locked.WheelPriceLabel.text);
		Run ("call LockedRoot Buy");
		Assert.False (Shown (locked) || GameData.Instance.isWheelUnlock (2));
		Assert.Equal (100, GameData.Instance.getCoinNum ());
		Run ("call StoreRoot ChooseWheel 2", "call LockedRoot Buy");
		Assert.Equal (0, GameData.Instance.getCoinNum ());
		Run ("call StoreRoot ChooseTrail 1");
		Assert.Equal ("累计游戏 3 局", locked.UnlockConditionLabel.text);
		Assert.Equal ("0/3", locked.UnlockProgressLabel.text);
		Run ("call UIManager CloseStore");
		Assert.False (Shown (locked));
		Assert.Same (ui.homeRoot, Screen);
		Assert.Equal (1, GameManager.Instance.getPlayer ().wheel_num);
		Run ("call UIManager OpenStore", "call StoreRoot ChooseWheel 0", "call UIManager CloseStore");
		Assert.Equal (0, GameData.Instance.getWheelNum ());
		Assert.Equal (0, GameManager.Instance.getPlayer ().wheel_num);
	}

	[Fact]
	public void UnlockPopUpUsesAndSkipsInTurnThenTheStoreRedPoint ()
	{
		Home (("trail_unlock_1", 1), ("trail_unlock_2", 1));
		Player player = GameManager.Instance.getPlayer ();
		ui.unlockRoot.Init (new List<int> ());
		Assert.False (Shown (ui.unlockRoot));
		// Positive entries read as trails and the negative one as a wheel. Entry 1 shows Trail02
		// and Use puts trail 1 on the player. Entry -2 shows Ball02 and Use puts wheel 2 on the
		// player. Close then skips entry 2, so the saved trail stays 1.
		ui.unlockRoot.Init (new List<int> { 1, -2, 2 });
		Assert.Equal ("UI_Customize_Trail02", ui.unlockRoot.sprite.spriteName);
		Run ("call UnlockRoot Use");
		Assert.Equal (1, player.trail_num);
		Assert.Equal ("UI_Customize_Ball02", ui.unlockRoot.sprite.spriteName);
		Run ("call UnlockRoot Use", "call UnlockRoot Close");
		Assert.Equal (2, player.wheel_num);
		Assert.Equal (1, GameData.Instance.getTrailNum ());
		Assert.False (Shown (ui.unlockRoot));
		Assert.True (Shown (ui.homeRoot.storeRedPoint));
	}

	[Fact]
	public void RateLoveItThenRateOrCloseToNotReally ()
	{
		Home ();
		Run ("call UIManager PreRate", "call PreRateRoot LoveIt");
		Assert.False (Shown (ui.preRateRoot));
		Assert.Contains ("rating()", Log ("call RateRoot Rate"));
		Assert.True (GameData.Instance.getRate ());
		Assert.False (Shown (ui.rateRoot));
		Run ("call UIManager PreRate", "call PreRateRoot Close");
		Assert.True (Shown (ui.notRateRoot));
	}

	[Fact]
	public void DailyOpensThePopUp ()
	{
		Home ();
		Assert.Contains ("showAdsType(2, 2)", Log ("call UIManager Daily"));
		Assert.True (Shown (ui.dailyRoot));
	}

	[Fact]
	public void BackClosesTheTopPopUpFirstThenActsForTheScreen ()
	{
		Home ();
		// With settings open, the first escape closes only the daily pop-up and the second closes
		// settings. Only the third, on the bare home screen, prints onQuit.
		Run ("call HomeRoot OpenSettings", "call UIManager Daily", "call UIManager Daily");
		Assert.DoesNotContain ("onQuit", Log ("key escape"));
		Assert.False (Shown (ui.dailyRoot));
		Assert.True (Shown (ui.homeRoot.OptionGroup));
		Run ("key escape");
		Assert.Contains ("onQuit", Log ("key escape"));
		Run ("call UIManager ShowChallenges", "key escape");
		Assert.Same (ui.homeRoot, Screen);
		Run ("call UIManager OpenStore", "key escape");
		Assert.Same (ui.homeRoot, Screen);
		Run ("call UIManager GameStart", "key escape");
		Assert.True (Shown (ui.gamePauseRoot));
	}

	[Fact]
	public void ExitAsksTheActivityAndQuittingLogsTheGemBucket ()
	{
		Home (("coin_num", 237));
		Assert.Contains ("onQuit(0)", Log ("call UIManager ShowExit"));
		// 237 gems fall in the 230-240 bucket. Later, 600 set directly in PlayerPrefs lands in
		// 500+, so the quit path reads the saved value.
		Assert.Contains ("resource_gem_count_230-240", Log ("call UIManager Exit"));
		Assert.False (Host.running);
		PlayerPrefs.SetInt ("coin_num", 600);
		Assert.Contains ("resource_gem_count_500+", Log ("quit"));
	}

	[Fact]
	public void BannerAfterEighteenSecondsAndTheAdAndSoundCalls ()
	{
		Home ();
		Assert.Contains ("showBanner()", Log ("wait 18"));
		Assert.Contains ("showInterstitial()", Log ("call UIManager Chaping"));
		Assert.Contains ("showVideoAds(1)", Log ("call UIManager VideoDoubleBonus"));
		Assert.Contains ("audio: sound sound_button1", Log ("call UIManager PlayButtonSound"));
	}

	[Fact]
	public void SkyScrollsWrapsAndStaysStillWhilePaused ()
	{
		Home ();
		MySky sky = Object.FindObjectOfType<MySky> ();
		Material material = sky.renderer.material;
		// The numbers imply an x speed of 0.1 a second: 0.99 + 0.5 × 0.1 = 1.04, which wraps to
		// 0.04. With timeScale 0 the offset holds.
		material.mainTextureOffset = new Vector2 (0.99f, 0);
		Run ("wait 0.5");
		Assert.Equal (0.04f, material.mainTextureOffset.x, 3);
		Time.timeScale = 0;
		Run ("wait 1");
		Assert.Equal (0.04f, material.mainTextureOffset.x, 3);
		Time.timeScale = 1;
		sky.uvDirection = UVDirection.XY;
		sky.ySpeed = -0.3f;
		// With ySpeed -0.3, 0.1 seconds move x from 0 to 0.01 and y from -0.99 to -1.02, which
		// wraps to -0.02.
		material.mainTextureOffset = new Vector2 (0, -0.99f);
		Run ("wait 0.1");
		Assert.Equal (0.01f, material.mainTextureOffset.x, 3);
		Assert.Equal (-0.02f, material.mainTextureOffset.y, 3);
	}

	[Fact]
	public void WheelSlotScalesByItsDistanceFromTheSlot ()
	{
		Home ();
		Run ("call UIManager OpenStore");
		WheelButton slot = ui.storeRoot.GetComponentInChildren<WheelButton> ();
		// Position 0 gives full size; 15 either side, 705 and 735 give 0.9; 360 gives the
		// smallest, 0.8. Each position gets a short wait before its scale is read.
		foreach ((float x, float scale) in new[] { (0f, 1f), (15f, 0.9f), (735f, 0.9f), (705f, 0.9f), (360f, 0.8f), (-15f, 0.9f) }) {
			slot.transform.localPosition = new Vector3 (x, 0);
			Run ("wait 0.04");
			Assert.Equal (scale, slot.transform.localScale.x, 3);
		}
	}

	[Fact]
	public void NewButtonLogsAClick ()
	{
		Home ();
		Assert.Contains ("click", Log ("call NewButton OnClick"));
	}
}
