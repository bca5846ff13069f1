using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one screen at a time and keeps the open pop-ups in order, the top one last.
/// </summary>
public class ScreenManager : MonoSingleton<ScreenManager> {
	private BaseRoot curScreen;
	private List<BasePopRoot> popList = new List<BasePopRoot> ();

	public void SetScreen (BaseRoot root) {
		if (curScreen != null) {
			curScreen.gameObject.SetActive (false);
		}
		curScreen = root;
		root.gameObject.SetActive (true);
	}

	public void SetScreenNoSpace (BaseRoot root) {
		SetScreen (root);
	}

	public BaseRoot getCurScreen () {
		return curScreen;
	}

	/// <summary>
	/// A pop-up shown again moves to the top instead of being listed twice.
	/// </summary>
	public void ShowPop (BasePopRoot pop) {
		popList.Remove (pop);
		popList.Add (pop);
		pop.gameObject.SetActive (true);
	}

	/// <summary>
	/// Hides the given pop-up, or the top one when none is given.
	/// </summary>
	public void ClosePop (BasePopRoot pop = null) {
		if (pop == null && popList.Count > 0) {
			pop = popList [popList.Count - 1];
		}
		if (pop != null) {
			popList.Remove (pop);
			pop.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// For Back: closes the top pop-up its own way and answers true, or answers false when none is
	/// open.
	/// </summary>
	public bool ClosePopList () {
		if (popList.Count == 0) {
			return false;
		}
		popList [popList.Count - 1].Close ();
		return true;
	}
}
