/*
 * Runs in edit mode as well; a click logs a message and replays the pt tween when one is set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class NewButton : MonoBehaviour {
	public Vector3 scale_from = Vector3.one;
	public Vector3 scale_to = new Vector3(1.2f, 1.2f, 1.2f);

	private UISprite sampleSprite;
	private UITexture sampleTexture;
	private UISprite copySprite;
	private UITexture copyTexture;
	private UIPlayTween pt;

	void Start () {
		chuli ();
	}

	private void chuli() {
	}

	void Update () {

	}

	void OnClick() {
		Debug.Log ("click");
		if (pt != null) {
			pt.Play (true);
		}
	}
}
