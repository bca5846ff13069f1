using UnityEngine;

/// <summary>
/// A pop-up, shown over the screen through ScreenManager.ShowPop.
/// </summary>
public class BasePopRoot : BaseRoot {
	public virtual void Close () {
		ScreenManager.Instance.ClosePop (this);
	}
}
