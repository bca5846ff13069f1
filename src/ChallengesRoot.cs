using UnityEngine;

/// <summary>
/// The list of challenges. A card's tap chooses its challenge and opens the confirm pop-up, whose
/// start button goes to UIManager.ReadyChallenge.
/// </summary>
public class ChallengesRoot : BaseRoot {
	public BasePopRoot confirmRoot;

	public GameMode mode;
	/// <summary>
	/// Stars won in each challenge, indexed by mode - 1.
	/// </summary>
	public int[] level = new int[1];
	public string target_text;

	/// <summary>
	/// The goal of each challenge, indexed by mode - 1.
	/// </summary>
	private string[] targetStrings = {
		"收集 10 个红球"
	};

	public void ChooseChallenge (int challenge_mode) {
		mode = (GameMode)challenge_mode;
		target_text = targetStrings [challenge_mode - 1];
		ShowConfirm ();
	}

	public void ShowConfirm () {
		ScreenManager.Instance.ShowPop (confirmRoot);
	}

	public void CloseConfirm () {
		ScreenManager.Instance.ClosePop (confirmRoot);
	}
}
