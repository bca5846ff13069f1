using UnityEngine;

/// <summary>
/// Hands analytics events to the activity.
/// </summary>
public class FlurryManager : MonoSingleton<FlurryManager> {
	public const string RESOURCE = "resource";

	public void Log (string category, string key, string value) {
		Platform.getActivity ().Call<int> ("logEvent", category, key, value);
	}
}
