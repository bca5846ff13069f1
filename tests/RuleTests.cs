/*
 * Checks the conditions behind the jobs in JobTests with the same helpers and commands. It covers
 * when red points, the daily pop-up, pauses, interstitials and banners appear, where a restart
 * returns after a challenge, and how logins and trail unlocks are counted across starts.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The rules and branches that the jobs rest on.
public class RuleTests : SceneTest
{
	/// <summary>
	/// Splitting leaves one more piece than there are matches: a log with two showInterstitial
	/// calls gives three pieces, so the count is 2.
	/// </summary>
	static int Count (string log, string call) => log.Split (call).Length - 1;

	void ReopenHome () => Run ("call UIManager ShowChallenges", "call UIManager CloseChallenges");

	[Fact]
	public void ChallengeRedPointFirstAfterFiveDeathsThenOnceADay ()
	{
		Home ();
		UISprite redPoint = ui.homeRoot.challengeRedPoint;
		// death_num 4 gives no red point and 5 does, saving today as the red-point day. The same
		// day it stays clear, and setting the saved day to yesterday brings it back even with no
		// deaths.
		ui.death_num = 4;
		ReopenHome ();
		Assert.False (Shown (redPoint));
		ui.death_num = 5;
		ReopenHome ();
		Assert.True (Shown (redPoint));
		Assert.Equal (Platform.GetDay (), GameData.Instance.getRedPointDay ());
		ReopenHome ();
		Assert.False (Shown (redPoint));
		ui.death_num = 0;
		GameData.Instance.setRedPointDay (Platform.GetDay () - 1);
		ReopenHome ();
		Assert.True (Shown (redPoint));
	}

	[Fact]
	public void HomeOpensTheDailyPopUpOnceWhenFlaggedAndHidesItsButtonFromTheSeventhLogin ()
	{
		// With six logins saved the daily button is hidden. canShowDaily makes the next home
		// showing open the pop-up once and clears the flag.
		Home (("login_num", 6));
		Assert.False (Shown (ui.homeRoot.dailyButton));
		ui.canShowDaily = true;
		ReopenHome ();
		Assert.True (Shown (ui.dailyRoot));
		Assert.False (ui.canShowDaily);
	}

	[Fact]
	public void PauseIsRefusedWhenPausedOrOver ()
	{
		Round ();
		Run ("call UIManager Pause", "call GamePauseRoot Close", "call GameManager GameOver false", "call UIManager Pause");
		Assert.False (Shown (ui.gamePauseRoot) || GameManager.Instance.getGamePause ());
	}

	[Fact]
	public void RestartAfterAChallengeReturnsToItAndConfirmsAgainOnlyWhenFailed ()
	{
		Home ();
		foreach (bool complete in new[] { false, true }) {
			Run ("call UIManager ShowChallenges", "call ChallengesRoot ChooseChallenge 1", "call UIManager ReadyChallenge", "call UIManager GameStart");
			// complete becomes False or True in the command text. Only a failed challenge reopens
			// its confirm card after restart. Either way the mode is back to ENDLESS and no death
			// is counted.
			Run ("call GameManager GameOver " + complete);
			Assert.Same (ui.gameOverRoot, Screen);
			Run ("call UIManager Restart", "wait 1");
			Assert.Same (ui.challengesRoot, Screen);
			Assert.Equal (!complete, Shown (ui.challengesRoot.confirmRoot));
			Assert.Equal (GameMode.ENDLESS, GameManager.Instance.getGameMode ());
		}
		Assert.Equal (0, ui.death_num);
	}

	[Fact]
	public void GameOverInVersionAUsesTheGameOverScreen ()
	{
		Host.answers ["isVersionA"] = "true";
		Round ();
		Run ("call GameManager GameOver false");
		Assert.Same (ui.gameOverRoot, Screen);
		Assert.True (GameManager.Instance.getGameOver ());
	}

	[Fact]
	public void RestartShowsNewUnlocksAndSetsTheDailyFlagWithinTheBonusCount ()
	{
		// play_num 2 plus this round makes 3, the count the store names for trail 1, and the
		// pop-up shows Trail02. A bonus count of 1 sets canShowDaily.
		Home (("play_num", 2));
		Host.answers ["getBonusCount"] = "1";
		Run ("call UIManager GameStart", "call GameManager GameOver false", "call UIManager Restart", "wait 1");
		Assert.True (Shown (ui.unlockRoot));
		Assert.Equal ("UI_Customize_Trail02", ui.unlockRoot.sprite.spriteName);
		Assert.True (ui.canShowDaily);
	}

	[Fact]
	public void InterstitialAfterThreeRestartsOrThirtySecondsUnlessTheRatePromptIsDue ()
	{
		Home ();
		string[] threeRestarts = { "call UIManager Restart", "wait 1", "call UIManager Restart", "wait 1", "call UIManager Restart", "wait 1" };
		// Three restarts bring one interstitial. With play_num 5 saved and no rating, they bring
		// none. Once rated and with the count cleared, one restart after 30.1 seconds brings one.
		Assert.Equal (1, Count (Log (threeRestarts), "showInterstitial"));
		PlayerPrefs.SetInt ("play_num", 5);
		Assert.Equal (0, Count (Log (threeRestarts), "showInterstitial"));
		GameData.Instance.setRate ();
		ui.ClearAdsCount ();
		Assert.Equal (1, Count (Log ("wait 30.1", "call UIManager Restart"), "showInterstitial"));
	}

	[Fact]
	public void NoBannerAtEighteenSecondsInARoundButAtThePause ()
	{
		Round ();
		Assert.DoesNotContain ("showBanner()", Log ("wait 18"));
		Assert.Contains ("showBanner()", Log ("call UIManager Pause"));
	}

	[Fact]
	public void FocusLossPausesOnlyARoundWithoutTheCover ()
	{
		Home ();
		Run ("focus off", "call UIManager GameStart");
		Assert.False (GameManager.Instance.getGamePause ());
		ui.coverRoot.gameObject.SetActive (true);
		Run ("focus off", "key escape");
		Assert.False (GameManager.Instance.getGamePause ());
		ui.coverRoot.gameObject.SetActive (false);
		Run ("focus off");
		Assert.True (Shown (ui.gamePauseRoot));
	}

	[Fact]
	public void LoginsCountOnceADayAndTrailsUnlockOnce ()
	{
		Home (("play_num", 3));
		Assert.Equal (1, GameData.Instance.GetLoginNum ());
		// Destroy takes effect at once in this engine, so each later Instance read counts logins
		// afresh: the same day keeps 1, and a login_day of yesterday makes 2.
		Object.Destroy (GameData.Instance.gameObject);
		Assert.Equal (1, GameData.Instance.GetLoginNum ());
		PlayerPrefs.SetInt ("login_day", Platform.GetDay () - 1);
		Object.Destroy (GameData.Instance.gameObject);
		Assert.Equal (2, GameData.Instance.GetLoginNum ());
		Assert.Equal (new List<int> { 1, 2 }, GameData.Instance.JudgeSkinUnlocked ());
		Assert.Empty (GameData.Instance.JudgeSkinUnlocked ());
		Assert.True (GameData.Instance.isTrailVideoItems (2, true));
		Assert.False (GameData.Instance.isTrailVideoItems (1, true));
	}
}
