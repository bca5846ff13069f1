using UnityEngine;

/// <summary>
/// Asks the activity for ads, and is the object that the activity calls back when a rewarded video
/// ends.
/// </summary>
public class AdsManager : MonoSingleton<AdsManager> {
	public void clearLogoRequest () {
		Platform.getActivity ().Call<int> ("clearLogoRequest");
	}

	public void requestCPIndex () {
		Platform.getActivity ().Call<int> ("requestCPIndex");
	}

	/// <summary>
	/// Gives the reward that Platform.VideoAdsType names; only the revive (0) has one here.
	/// </summary>
	public void VideoAdsFinish () {
		if (Platform.VideoAdsType == 0) {
			GameManager.Instance.uiManager.Revive ();
		}
	}
}
