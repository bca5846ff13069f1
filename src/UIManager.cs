/*
 * Drives the game's screens and pop-ups through ScreenManager: it hides every root panel at start,
 * opens on the loading screen, then moves between home, gameplay, game over, challenge and store
 * while telling GameManager to start, pause, revive or reset play. It also paces ads, counting
 * unscaled play time and restarts to decide when a banner or interstitial may show, and calls the
 * Android activity at several transitions. The Escape key and focus loss are routed by the current
 * screen's name. Restart plays a timed transition under a cover panel that blocks that input until
 * the next screen is set.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public LoadingRoot loadingRoot;
    public HomeRoot homeRoot;
    public GameStartRoot gameStartRoot;
    public GameOverRoot gameOverRoot;
    public LevelGameOverRoot levelGameOverRoot;
    public ChallengesRoot challengesRoot;
    public ReadyRoot readyRoot;
    public StoreRoot storeRoot;
    public UIPanel coverRoot;
    public GamePauseRoot gamePauseRoot;
    public RateRoot rateRoot;
    public PreRateRoot preRateRoot;
    public BasePopRoot notRateRoot;
    public DailyRoot dailyRoot;
    public UnlockRoot unlockRoot;
    public BasePopRoot exitRoot;
    public BasePopRoot guideRoot;

    public ParticleSystem endEffect;

    public UIPlayTween fullScreenEffect;

    List<UIPanel> panelList = new List<UIPanel>();

    UITweener[] fullScreenEffectTweeners;

    float game_time;
    int interrupt_times;

    bool challenge_complete;
    bool can_show_banner;

    public int death_num;

    public bool canShowDaily;

    void Start ()
    {
        loadingRoot.gameObject.SetActive(false);
        homeRoot.gameObject.SetActive(false);
        gameStartRoot.gameObject.SetActive(false);
        gameStartRoot.Init(GameMode.ENDLESS);
        gamePauseRoot.gameObject.SetActive(false);
        rateRoot.gameObject.SetActive(false);
        gameOverRoot.gameObject.SetActive(false);
        levelGameOverRoot.gameObject.SetActive(false);
        challengesRoot.gameObject.SetActive(false);
        readyRoot.gameObject.SetActive(false);
        storeRoot.gameObject.SetActive(false);
        endEffect.GetComponent<Renderer>().sortingOrder = 10;
        // The game opens on the loading screen; CompleteLoading later swaps it for the home
        // screen.
        ScreenManager.Instance.SetScreen(loadingRoot);
        game_time = 0;
        interrupt_times = 0;

        // The tweeners are collected while the effect is still active, since
        // GetComponentsInChildren without includeInactive skips inactive objects; Restart rewinds
        // them each time it replays the effect.
        fullScreenEffectTweeners = fullScreenEffect.GetComponentsInChildren<UITweener>();
        fullScreenEffect.gameObject.SetActive(false);

  
    }
	
	void Update ()
    {
        // Unscaled time keeps counting even if Time.timeScale is 0, so this clock also runs while
        // play is stopped.
        game_time += Time.unscaledDeltaTime;
        // After 18 seconds the banner is allowed for good, since can_show_banner is never cleared
        // in this class; it shows at once unless gameplay is on screen, and Pause and the
        // game-over methods show it from then on.
        if (game_time >= 18 && !can_show_banner)
        {
            can_show_banner = true;
            if (ScreenManager.Instance.getCurScreen() != this.gameStartRoot)
            {
                Platform.ShowAdsBanner();
            }
        }
        // ClosePopList runs only on an Escape press; if it returns true the press is spent on that
        // pop-up, and nothing happens at all while the restart cover is up.
        if (Input.GetKeyDown(KeyCode.Escape) && !ScreenManager.Instance.ClosePopList() && !coverRoot.gameObject.activeSelf)
        {
            // Routing matches the screen's GameObject name, so these strings must equal the names
            // of the root objects in the scene.
            switch(ScreenManager.Instance.getCurScreen().name)
            {
                case "HomeRoot":
                    ShowExit();
                    break;
                case "ChallengesRoot":
                    CloseChallenges();
                    break;
                case "StoreRoot":
                    CloseStore();
                    break;
                case "GameStartRoot":
                    Pause();
                    break;
                default:
                    break;
            }
        }
  
    }
    void OnApplicationFocus(bool focusStatus)
    {

        //focusStatus true means on ,false means off
        if (focusStatus == false)
        {
            // Focus loss during gameplay pauses the game, except while the restart cover is
            // showing.
            if (!coverRoot.gameObject.activeSelf)
            {
                if (ScreenManager.Instance.getCurScreen().name == "GameStartRoot")
                {
                    Pause();
                }
            }

        }

    }
    void OnApplicationQuit()
    {
        if (GameData.Instance.getCoinNum() < 500)
        {
            // Counts under 500 fall in buckets of ten by integer division: 237 coins logs
            // resource_gem_count_230-240.
            FlurryManager.Instance.Log(FlurryManager.RESOURCE, "resource_gem_count", "resource_gem_count_" + GameData.Instance.getCoinNum() / 10 * 10 + "-" + (GameData.Instance.getCoinNum() / 10 + 1) * 10);
        }
        else
        {
            FlurryManager.Instance.Log(FlurryManager.RESOURCE, "resource_gem_count", "resource_gem_count_500+");
        }
    }
    public void GameStart()
    {
        Debug.Log("miroro---UIManager--GameStart");
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call<int>("showAds", 0, 0);
        GameManager.Instance.GameStart();
        ScreenManager.Instance.SetScreen(gameStartRoot);
        Platform.HideAdsBanner();
    }
    public void CompleteLoading()
    {

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call<int>("showAds", 2, 0);
        Debug.Log("miroro---UIManager--CompleteLoading");
        ScreenManager.Instance.SetScreen(homeRoot);
    }
    public void GuideClose()
    {
        guideRoot.Close();
        GameStart();
    }
    public void Pause()
    {
        Debug.Log("miroro---UIManager--Pause");
        // The guard comes before the ad call, so an ad's own focus loss can't ask for another.
        if (GameManager.Instance.getGamePause() || GameManager.Instance.getGameOver())
        {
            return;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call<string>("showFALLFullVideo", 0);
        GameManager.Instance.Pause();
        ScreenManager.Instance.ShowPop(gamePauseRoot);
        // The banner returns here only once the 18-second mark in Update has passed.
        if (can_show_banner)
        {
            Platform.ShowAdsBanner();
        }
    }
    public void Home()
    {
        Debug.Log("miroro---UIManager--Home");
        Restart();
        ScreenManager.Instance.ClosePop();
    }
    public void Rate()
    {
        Debug.Log("miroro---UIManager--Rate");
       ScreenManager.Instance.ShowPop(rateRoot);
    }
    public void PreRate()
    {
        Debug.Log("miroro---UIManager--PreRate");
        ScreenManager.Instance.ShowPop(preRateRoot);
    }
    public void RateNotReally()
    {
        Debug.Log("miroro---UIManager--RateNotReally");
        ScreenManager.Instance.ShowPop(notRateRoot);
    }
    public void Daily()
    {
        Debug.Log("miroro---UIManager--Daily");
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call<int>("showAdsType", 2, 2);
        ScreenManager.Instance.ShowPop(dailyRoot);
    }
    public void GameOver(bool isComplete)
    {
        Debug.Log("miroro---UIManager--GameOver");
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call<string>("showFALLFullVideo", 0);
        // Kept for Restart, which hands it to BackToChallenge to decide whether the challenge
        // confirm pop-up reappears.
        challenge_complete = isComplete;
        ScreenManager.Instance.SetScreen(gameOverRoot);
        endEffect.gameObject.SetActive(true);
        endEffect.Play();
        if (can_show_banner)
        {
            Platform.ShowAdsBanner();
        }
    }
    public void LevelGameOver()
    {
        Debug.Log("miroro---UIManager--LevelGameOver");
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call<string>("showFALLFullVideo", 0);
        // Unlike GameOver, this leaves challenge_complete as it was and switches screens with
        // SetScreenNoSpace.
        ScreenManager.Instance.SetScreenNoSpace(levelGameOverRoot);
        endEffect.gameObject.SetActive(true);
        endEffect.Play();
        if (can_show_banner)
        {
            Platform.ShowAdsBanner();
        }
    }
    public void Revive()
    {
        Debug.Log("miroro---UIManager--Revive");
        ScreenManager.Instance.SetScreen(gameStartRoot);
        GameManager.Instance.Revive();
        endEffect.gameObject.SetActive(false);
        endEffect.Stop();
        Platform.HideAdsBanner();
    }
    public void Restart()
    {
        Debug.Log("miroro---UIManager--Restart");
        // Every restart counts as an interruption; the interstitial is considered only when
        // getRate is true, the rate day is 0 or less, or the play count is still below that day.
        interrupt_times++;
        if (GameData.Instance.getRate() || GameData.Instance.getShowRateDay() <= 0 || GameData.Instance.GetPlayNum() < GameData.Instance.getShowRateDay())
        {
            // Either the third interruption or 30 seconds of unscaled time triggers the
            // interstitial, and ClearAdsCount starts both counts again; for example two restarts
            // within 20 seconds show nothing and the third does.
            if (interrupt_times >= 3 || game_time >= 30)
            {
                Platform.ShowAdsInterstitial();
                ClearAdsCount();
            }
        }
        // The cover below is switched on at once, before either callback runs; after 0.1 s the end
        // effect stops and the full-screen effect replays, and 0.5 s later play is reset and the
        // next screen set. SetUpdate(true) runs both sequences on unscaled time so they finish
        // even when the time scale is 0.
        DOTween.Sequence().AppendInterval(0.1f).AppendCallback(() =>
        {
            endEffect.gameObject.SetActive(false);
            endEffect.Stop();
            DOTween.Sequence().AppendInterval(0.5f).AppendCallback(() =>
            {
                gameStartRoot.Init(GameMode.ENDLESS);
                GameManager.Instance.RemoveAndReset();
                // The mode is read after RemoveAndReset; challenge play goes back to the challenge
                // list, where BackToChallenge returns the mode to ENDLESS.
                if (GameManager.Instance.getGameMode() == GameMode.ENDLESS)
                {
                    death_num++;
                    ScreenManager.Instance.SetScreen(homeRoot);
                    GameManager.Instance.Restart();
                }
                else
                {
                    BackToChallenge(challenge_complete);
                }
                unlockRoot.Init(GameData.Instance.JudgeSkinUnlocked());

                // The daily flag is raised only while the login count is below 7 and not above the
                // bonus count that Platform reports.
                if (GameData.Instance.GetLoginNum() < 7 && GameData.Instance.GetLoginNum() <= Platform.InternalGetBonusCount())
                {
                    this.canShowDaily = true;
                }

                // Hiding the cover last lets Update and OnApplicationFocus handle Escape and focus
                // loss again.
                coverRoot.gameObject.SetActive(false);

            }).SetUpdate(true);

            // Each tweener is rewound first so the effect plays from its start on every restart.
            for (int i = 0; i < fullScreenEffectTweeners.Length; i++)
            {
                fullScreenEffectTweeners[i].ResetToBeginning();
            }
            fullScreenEffect.Play(true);

        }).SetUpdate(true);  
        coverRoot.gameObject.SetActive(true);
    }

    private void MoveToHome()
    {
        Debug.Log("miroro---UIManager--MoveToHome");
        ScreenManager.Instance.SetScreen(homeRoot);
        unlockRoot.Init(GameData.Instance.JudgeSkinUnlocked());
        
    }
    private void MoveToChallenge()
    {
        Debug.Log("miroro---UIManager--MoveToChallenge");
        ScreenManager.Instance.SetScreen(challengesRoot);
        // The confirm pop-up reappears only when the last run did not complete the challenge.
        if (!challenge_complete)
        {
            challengesRoot.ShowConfirm();
        }

        unlockRoot.Init(GameData.Instance.JudgeSkinUnlocked());
    }

    public void ShowChallenges()
    {
        Debug.Log("miroro---UIManager--ShowChallenges");
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call<int>("showAds", 2, 3);
        ScreenManager.Instance.SetScreen(challengesRoot);
        homeRoot.challengeRedPoint.gameObject.SetActive(false);
    }
    public void CloseChallenges()
    {
        Debug.Log("miroro---UIManager--CloseChallenges");
        ScreenManager.Instance.SetScreen(homeRoot);
    }
    public void ReadyChallenge()
    {
        Debug.Log("miroro---UIManager--ReadyChallenge");
        gameStartRoot.Init(challengesRoot.mode);
        // Levels are indexed by mode minus one, so the first challenge mode reads level[0]; the
        // star count is capped at 4, so level 6 gives 4 stars and level 2 gives 2.
        int star = Mathf.Min(4, challengesRoot.level[(int)challengesRoot.mode - 1]);
        challengesRoot.CloseConfirm();
        ScreenManager.Instance.SetScreen(readyRoot);
        readyRoot.Init(challengesRoot.target_text);
        GameManager.Instance.SetGameMode(challengesRoot.mode, star);

    }
    private void BackToChallenge(bool isComplete)
    {
        Debug.Log("miroro---UIManager--BackToChallenge");
        // Challenge settings end with the run: the mode goes back to ENDLESS with 0 stars before
        // the list is shown.
        GameManager.Instance.SetGameMode(GameMode.ENDLESS, 0);
        ScreenManager.Instance.SetScreen(challengesRoot);
        if (!isComplete)
        {
            challengesRoot.ShowConfirm();
        }
    }
    public void OpenStore()
    {
        Debug.Log("miroro---UIManager--OpenStore");
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call<int>("showAds", 2, 4);

        ScreenManager.Instance.SetScreen(storeRoot);
    }
    public void CloseStore()
    {
        // CloseView runs before the saved wheel and trail numbers are read, and the player is
        // updated before the home screen returns.
        storeRoot.CloseView();      
        GameManager.Instance.getPlayer().UpdateWheel(storeRoot.SaveWheelNum());
        GameManager.Instance.getPlayer().UpdateTrail(storeRoot.SaveTrailNum());

        ScreenManager.Instance.SetScreen(homeRoot);
    }

    public void ShowExit()
    {
        Debug.Log("MonoSingleton<ScreenManager>.Instance.ShowPop(this.exitRoot);");

        // The exit prompt is left to the Android activity's onQuit; on other platforms Escape on
        // the home screen does nothing.
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call<string>("onQuit", 0);
        }
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void ClearAdsCount()
    {
        // Both ad counters restart together, so the next interstitial again needs three restarts
        // or 30 seconds.
        game_time = 0;
        interrupt_times = 0;
    }

    public void VideoRevive()
    {
        // The video type is set before the video is requested; VideoDoubleBonus does the same with
        // 1.
        Platform.VideoAdsType = 0;
        Platform.ShowVideoAds();
    }
    public void VideoDoubleBonus()
    {
        Platform.VideoAdsType = 1;
        Platform.ShowVideoAds();
    }

    public void PlayButtonSound()
    {
        AudioManager.Instance.PlaySound(ResourceManager.Instance.sound_button1);
    }

    public void Chaping()
    {
        Platform.ShowAdsInterstitial();
    }
}
