using System;
using UnityEngine;

/// <summary>
/// The game's bridge to the Android activity, which shows the ads, opens the store page and knows
/// the build's variant.
/// </summary>
public static class Platform {
	/// <summary>
	/// The reward of the rewarded video being shown: 0 revives, 1 doubles the bonus.
	/// </summary>
	public static int VideoAdsType;

	public static AndroidJavaObject getActivity () {
		return new AndroidJavaClass ("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject> ("currentActivity");
	}

	public static void ShowAdsBanner () {
		getActivity ().Call<int> ("showBanner");
	}

	public static void HideAdsBanner () {
		getActivity ().Call<int> ("hideBanner");
	}

	public static void ShowAdsInterstitial () {
		getActivity ().Call<int> ("showInterstitial");
	}

	public static void ShowVideoAds () {
		getActivity ().Call<int> ("showVideoAds", VideoAdsType);
	}

	public static void HideFakeLoading () {
		getActivity ().Call<int> ("hideFakeLoading");
	}

	public static void Rating () {
		getActivity ().Call<int> ("rating");
	}

	public static int InternalGetBonusCount () {
		return getActivity ().Call<int> ("getBonusCount");
	}

	public static bool isVersionA () {
		return getActivity ().Call<bool> ("isVersionA");
	}

	/// <summary>
	/// Today's number, counted in days from the clock's start; never 0.
	/// </summary>
	public static int GetDay () {
		return (int)(DateTime.Now.Ticks / TimeSpan.TicksPerDay);
	}
}
