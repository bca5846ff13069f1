/*
 * Loading screen that steps its bar from 90% to 100%, one percent per frame over ten frames, then
 * tells UIManager that loading is complete.
 */
using UnityEngine;
using System.Collections;

public class LoadingRoot : BaseRoot {
	public UIProgressBar progressBar;

	void Start () {
		StartCoroutine (StartLoading ());
	}

	void SetScreen() {
		GameManager.Instance.uiManager.CompleteLoading ();
	}

	IEnumerator StartLoading()  {
		int displayProgress = 90;
		int toProgress = 100;
		while (displayProgress < toProgress) {
			displayProgress++;
			progressBar.value = displayProgress / 100.0f;
			yield return new WaitForEndOfFrame();
		}
		GameManager.Instance.uiManager.CompleteLoading ();
	}

	void Awake() {
	}
}
