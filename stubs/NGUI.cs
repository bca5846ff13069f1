// Stand-in for NGUI, the UI library, which no registry serves: the widgets, tweeners, play-tweens,
// button colours and sprite animation that this project calls. They keep their state and move in
// time; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color (1, 1, 1);
	public int width, height, depth;
}
public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize;
}
public class UISprite : UIWidget
{
	public string spriteName = "";
	public UIAtlas atlas;
	public float fillAmount = 1;
}
public class UITexture : UIWidget {}
public class UIAtlas : MonoBehaviour {}
public class UIPanel : MonoBehaviour {}
public class UIEventTrigger : MonoBehaviour {}
public class UIDragScrollView : MonoBehaviour {}

public class UIProgressBar : MonoBehaviour
{
	float current;
	public float value { get => current; set => current = Mathf.Clamp01 (value); }
}

// Moves its factor from 0 to 1 (or back) over duration seconds, then stops.
public class UITweener : MonoBehaviour
{
	public float duration = 1;
	public bool ignoreTimeScale = true;
	public float tweenFactor;
	float direction;

	public void Play (bool forward = true)
	{
		direction = forward ? 1 : -1;
		enabled = true;
	}
	public void PlayForward () => Play (true);
	public void ResetToBeginning () => tweenFactor = direction < 0 ? 1 : 0;

	void Update ()
	{
		if (direction == 0) return;
		tweenFactor = Mathf.Clamp01 (tweenFactor + direction * (ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) / duration);
		if (tweenFactor == (direction > 0 ? 1 : 0)) direction = 0;
	}
}

// Shows its target (its own object when unset) and plays the target's tweeners from the start.
public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;

	public void Play (bool forward)
	{
		GameObject target = tweenTarget == null ? gameObject : tweenTarget;
		target.SetActive (true);
		foreach (UITweener tweener in target.GetComponentsInChildren<UITweener> ()) {
			tweener.Play (forward);
			tweener.ResetToBeginning ();
		}
	}
}

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public Color defaultColor = new Color (1, 1, 1), hover = new Color (0.9f, 0.9f, 0.9f),
		pressed = new Color (0.7f, 0.7f, 0.7f), disabledColor = new Color (0.5f, 0.5f, 0.5f);
	public State state;

	// Records the state and tints the button's widget with that state's colour.
	public void SetState (State state, bool instant)
	{
		this.state = state;
		UIWidget widget = GetComponentInChildren<UIWidget> ();
		if (widget != null) {
			widget.color = state == State.Disabled ? disabledColor : state == State.Pressed ? pressed : state == State.Hover ? hover : defaultColor;
		}
	}
}

// Plays its frames once, then stops.
public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public int frames = 10;
	float time;
	public bool isPlaying { get; private set; }

	public void Play ()
	{
		isPlaying = true;
		time = 0;
	}

	void Update ()
	{
		if (isPlaying && (time += Time.deltaTime) * framesPerSecond >= frames) isPlaying = false;
	}
}
