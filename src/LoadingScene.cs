using UnityEngine;
using System.Collections;

public class LoadingScene : MonoBehaviour {
	public UIProgressBar progressBar;
	public UITexture titleTexture;
	public UISpriteAnimation animation;
	public UITweener tweener;

	private AsyncOperation op;
	private bool isReady = false;

	void Start () {
		Invoke ("HideFake", 0.1f);
	}

	void Update () {
		// Once the intro animation stops, the title shows and loading starts after 0.1 s.
		if (animation.isActiveAndEnabled && !animation.isPlaying) {
			titleTexture.gameObject.SetActive (true);
			animation.gameObject.SetActive (false);
			// The animation object is deactivated in the same frame, so this runs only once.
			Invoke ("StartLoad", 0.1f);
		}
	}

	private void HideFake() {
		Platform.HideFakeLoading ();
		animation.enabled = true;
		animation.Play ();
	}

	IEnumerator StartLoading()  {
		int displayProgress = 0;
		int toProgress = 0;
		op = Application.LoadLevelAsync(1);
		// Activation is held back so the bar can reach the loaded amount first; progress stops at
		// 0.9 until activation is allowed, so the bar fills to 90 before the scene activates.
		op.allowSceneActivation = false;
		while (displayProgress < 90) {
			toProgress = (int)(op.progress * 100);
			while (displayProgress < toProgress) {
				displayProgress++;
				progressBar.value = displayProgress / 100.0f;
				yield return new WaitForEndOfFrame();
			}
			yield return new WaitForEndOfFrame();
		}

		op.allowSceneActivation = true;
	}

	private void StartLoad() {
		StartCoroutine (StartLoading ());
		tweener.PlayForward ();
	}

	void Awake() {
		AdsManager.Instance.clearLogoRequest ();
		AdsManager.Instance.requestCPIndex ();
	}
}
