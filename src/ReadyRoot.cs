/*
 * Init shows the target text and the touch prompt; FirstIn clears the text and hides the prompt.
 */
using UnityEngine;

public class ReadyRoot : BaseRoot {
	public UILabel contentLabel;
	public UILabel touchLabel;

	public void Init(string target_text) {
		contentLabel.text = target_text;

		touchLabel.gameObject.SetActive (true);
	}

	public void FirstIn() {
		contentLabel.text = string.Empty;
		touchLabel.gameObject.SetActive (false);
	}
}
