// The two scenes that Unity would load, built as objects, and the typed commands that drive them.
// The program and the tests share it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scene
{
	/// <summary>
	/// Built roots and managers by name, so Part hands out one object per key; Make writes each new
	/// object here before filling its fields.
	/// </summary>
	static Dictionary<string, Component> roots = new Dictionary<string, Component> ();

	public static void Register ()
	{
		// Host.LoadScene (i) runs scenes [i], so Register must come before the first load.
		Host.scenes [0] = Loading;
		Host.scenes [1] = Game;
	}

	// Scene 0: the intro animation (disabled until shown), the title and the bar.
	static void Loading ()
	{
		// Built active with its fields filled; the title and the animation then start hidden.
		LoadingScene loading = (LoadingScene)Make (typeof (LoadingScene), "LoadingScene", true);
		loading.titleTexture.gameObject.SetActive (false);
		loading.animation.enabled = false;
	}

	// Scene 1: UIManager with every root it names, each built inactive, and the managers.
	static void Game ()
	{
		// Emptied first so that Part never returns an object from an earlier build of this scene.
		roots.Clear ();
		// Make also stores it under OptionsRoot; the OptionGroup key is read below, and by Part
		// for any BasePopRoot field of that name.
		roots ["OptionGroup"] = Make (typeof (OptionsRoot), "OptionsRoot", false);
		UIManager ui = (UIManager)Make (typeof (UIManager), "UIManager", true);
		// Built after UIManager, so GameManager.uiManager finds it in roots instead of getting a
		// new child with its own UIManager.
		foreach (Type t in new[] { typeof (GameManager), typeof (ScreenManager), typeof (AudioManager), typeof (ResourceManager) }) {
			Make (t, t.Name, true);
		}
		ui.coverRoot.gameObject.SetActive (false);
		ui.endEffect.gameObject.AddComponent<Renderer> ();
		ui.endEffect.gameObject.SetActive (false);
		ui.fullScreenEffect.gameObject.AddComponent<UITweener> ();
		ui.homeRoot.challengeRedPoint.gameObject.SetActive (false);
		Child (ui.homeRoot.diamondAnchor, "coinLabel").AddComponent<UILabel> ();
		Child (ui.homeRoot.gameObject, "NewButton").AddComponent<NewButton> ();
		Child (Child (roots ["OptionGroup"].gameObject, "Panel"), "RateButton");
		ui.gameStartRoot.guideBottom.gameObject.AddComponent<UITweener> ();
		// The parts move into their group, so Show leaves them out whenever the group is inactive.
		Under (ui.gameStartRoot.progressGroup, ui.gameStartRoot.progressSprite, ui.gameStartRoot.curRoadLabel);
		Under (ui.gameStartRoot.levelProgressGroup, ui.gameStartRoot.levelProgressBar, ui.gameStartRoot.curLevelLabel, ui.gameStartRoot.nextLevelLabel);
		Under (ui.levelGameOverRoot.uncompleteGroup, ui.levelGameOverRoot.percentLabel);
		LockedRoot locked = ui.storeRoot.lockedRoot;
		Under (locked.WheelGroup, locked.WheelSprite, locked.WheelPriceLabel);
		Under (locked.TrailGroup, locked.TrailSprite, locked.UnlockConditionLabel, locked.UnlockProgressLabel, locked.UnlockProgressBar);
		// One slot per store position, 720 apart on x; slot 1 shows wheel WHEEL_ORDER [1] = 2 as
		// sprite UI_Customize_Ball02.
		for (int i = 0; i < GameData.WHEEL_ORDER.Length; i++) {
			GameObject slot = Child (ui.storeRoot.gameObject, "slot" + i);
			slot.transform.localPosition = new Vector3 (i * 720, 0);
			slot.AddComponent<UISprite> ().spriteName = "UI_Customize_Ball" + string.Format ("{0:D2}", GameData.WHEEL_ORDER [i]);
			slot.AddComponent<UIDragScrollView> ();
			slot.AddComponent<WheelButton> ();
		}
		GameObject sky = new GameObject ("Sky");
		sky.AddComponent<Renderer> ();
		MySky mySky = sky.AddComponent<MySky> ();
		mySky.uvDirection = UVDirection.X;
		mySky.xSpeed = 0.1f;
	}

	static void Under (GameObject group, params Component[] parts)
	{
		foreach (Component part in parts) part.transform.parent = group.transform;
	}

	static GameObject Child (GameObject parent, string name)
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent.transform;
		return go;
	}

	// An object named after its root, carrying the component, with each public field that the
	// scene leaves empty filled by Part.
	static Component Make (Type type, string name, bool active)
	{
		GameObject go = new GameObject (name);
		go.SetActive (active);
		Component c = roots [name] = go.AddComponent (type);
		foreach (FieldInfo f in type.GetFields ()) {
			if (f.GetValue (c) == null && typeof (Object).IsAssignableFrom (f.FieldType)) f.SetValue (c, Part (c, f));
		}
		return c;
	}

	// A root or manager already built takes the field of its type; another root is built; anything
	// else is a child named after the field (labels get a play-tween and a tweener).
	static object Part (Component owner, FieldInfo f)
	{
		Type t = f.FieldType;
		string name = t == typeof (BasePopRoot) ? f.Name : t.Name;
		if (roots.TryGetValue (name, out Component root)) return root;
		if (typeof (BaseRoot).IsAssignableFrom (t)) return Make (t, name, false);
		// A clip gets no object: ResourceManager.sound_gem becomes a clip named sound_gem.
		if (t == typeof (AudioClip)) return new AudioClip { name = f.Name };
		GameObject go = Child (owner.gameObject, f.Name);
		if (t == typeof (GameObject)) return go;
		if (t == typeof (Transform)) return go.transform;
		if (t == typeof (UILabel)) {
			go.AddComponent<UIPlayTween> ();
			go.AddComponent<UITweener> ();
		}
		return go.AddComponent (t);
	}

	public static void Run (string line)
	{
		// A blank line gives no words, so FirstOrDefault is null and nothing runs; a missing word
		// throws, and Main prints the error.
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w.FirstOrDefault ()) {
		case "call":
			// One frame at 30 fps follows, so Start, Update and due Invokes react to the call.
			Call (w [1], w [2], w.Skip (3).ToArray ());
			Host.Frame (1 / 30f);
			break;
		case "key":
			// Frame clears keys at its end, so the key is down for exactly this one frame.
			Host.Press (Enum.Parse<KeyCode> (w [1], true));
			Host.Frame (1 / 30f);
			break;
		case "focus":
			Host.Focus (w [1] == "on");
			break;
		case "android":
			Host.answers [w [1]] = w [2];
			break;
		case "wait":
			// Seconds become rounded 30 fps frames: wait 0.5 runs 15, wait 0.01 runs none.
			for (int i = 0; i < Math.Round (float.Parse (w [1], CultureInfo.InvariantCulture) * 30); i++) Host.Frame (1 / 30f);
			break;
		case "show":
			Show ();
			break;
		case "quit":
			Application.Quit ();
			break;
		case null:
			break;
		default:
			throw new ArgumentException ("unknown command " + w [0]);
		}
	}

	// A tap on a button wired to the method, or a call that the gameplay or the activity makes.
	public static void Call (string objectName, string method, params string[] args)
	{
		GameObject go = Host.objects.FirstOrDefault (o => o.name == objectName) ?? throw new ArgumentException ("no object " + objectName);
		foreach (Component c in go.GetComponents<Component> ()) {
			foreach (MethodInfo m in c.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				ParameterInfo[] p = m.GetParameters ();
				if (m.Name != method || p.Length < args.Length || p.Count (q => !q.HasDefaultValue) > args.Length) continue;
				object result = m.Invoke (c, BindingFlags.DoNotWrapExceptions, null, p.Select ((q, i) => i < args.Length ? Arg (args [i], q.ParameterType) : q.DefaultValue).ToArray (), null);
				if (m.ReturnType != typeof (void)) Console.WriteLine (result);
				return;
			}
		}
		throw new ArgumentException ("no " + method + " on " + objectName);
	}

	/// <summary>
	/// 1,2,3 becomes a List&lt;int&gt;; enums parse by name, ignoring case; other types convert in
	/// the invariant culture, so 0.5 is a float anywhere.
	/// </summary>
	static object Arg (string s, Type t)
	{
		if (t == typeof (List<int>)) return s.Split (',').Select (int.Parse).ToList ();
		return t.IsEnum ? Enum.Parse (t, s, true) : Convert.ChangeType (s, t, CultureInfo.InvariantCulture);
	}

	// The active screen and pop-ups (or the loading scene), and under each its active widgets.
	static void Show ()
	{
		// Lists top-level active objects in creation order. Pop-ups are tested first because a
		// BasePopRoot is also a BaseRoot; managers and other objects are skipped.
		foreach (GameObject o in Host.objects.Where (o => o.transform.parent == null && o.activeSelf).ToArray ()) {
			if (o.GetComponent<BasePopRoot> () != null) Console.WriteLine ("pop-up " + o.name);
			else if (o.GetComponent<BaseRoot> () != null || o.GetComponent<LoadingScene> () != null) Console.WriteLine ("screen " + o.name);
			else continue;
			Widgets (o.transform, "  ");
		}
	}

	/// <summary>
	/// Depth first, two more spaces a level; an inactive child hides its whole subtree.
	/// </summary>
	static void Widgets (Transform t, string indent)
	{
		for (int i = 0; i < t.childCount; i++) {
			GameObject g = t.GetChild (i).gameObject;
			if (!g.activeSelf) continue;
			UILabel label = g.GetComponent<UILabel> ();
			UISprite sprite = g.GetComponent<UISprite> ();
			UIProgressBar bar = g.GetComponent<UIProgressBar> ();
			UIButtonColor button = g.GetComponent<UIButtonColor> ();
			// The first of label, sprite, bar or button gives the value. A sprite's fill shows
			// only below 1, as UI_Customize_Ball02 0.5, and a bar shows as 0.33.
			string value = label != null ? label.text : sprite != null ? sprite.spriteName + (sprite.fillAmount < 1 ? " " + sprite.fillAmount : "")
				: bar != null ? bar.value.ToString ("0.00") : button != null ? button.state.ToString () : null;
			Console.WriteLine (indent + g.name + (value == null ? "" : ": " + value));
			Widgets (g.transform, indent + "  ");
		}
	}
}
