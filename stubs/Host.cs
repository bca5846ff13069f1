// The host's part, not Unity's: what the Unity player and the Android activity do around the scripts.
// It registers scenes by index and builds them, runs frames, presses keys, sends application focus,
// holds the activity's answers, and resets everything for tests.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host
{
	public static Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
	public static Dictionary<string, string> answers = new Dictionary<string, string> ();
	public static List<GameObject> objects = new List<GameObject> ();
	public static bool running = true;
	internal static bool building;
	internal static float scaledTime;
	internal static HashSet<KeyCode> keys = new HashSet<KeyCode> ();
	internal static List<(MonoBehaviour who, string method, float due)> invokes = new List<(MonoBehaviour, string, float)> ();
	internal static List<AsyncOperation> loads = new List<AsyncOperation> ();

	internal static List<MonoBehaviour> Behaviours () => objects.ToArray ().SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();

	// Destroys the scene before (all but what DontDestroyOnLoad keeps), builds the new one, then
	// wakes its objects as Unity does once a scene is loaded.
	public static void LoadScene (int index)
	{
		foreach (GameObject o in objects.ToArray ()) {
			if (!o.keep && o.transform.parent == null) Object.Destroy (o);
		}
		building = true;
		try {
			scenes [index] ();
		} finally {
			building = false;
		}
		foreach (GameObject o in objects.ToArray ()) o.Refresh ();
	}

	// One frame: Start and Update, then coroutines, then due Invokes and scene loads.
	public static void Frame (float seconds)
	{
		Time.unscaledDeltaTime = seconds;
		Time.deltaTime = seconds * Time.timeScale;
		Time.realtimeSinceStartup += seconds;
		scaledTime += Time.deltaTime;
		foreach (MonoBehaviour b in Behaviours ()) {
			if (b.live && !b.started) {
				b.started = true;
				b.Send ("Start");
			}
			if (b.live) b.Send ("Update");
		}
		foreach (MonoBehaviour b in Behaviours ()) {
			foreach (var routine in b.routines.ToArray ()) {
				if (b.routines.Contains (routine) && !routine.MoveNext ()) b.routines.Remove (routine);
			}
		}
		foreach (var call in invokes.ToArray ()) {
			if (call.due > scaledTime) continue;
			invokes.Remove (call);
			if (call.who) call.who.Send (call.method);
		}
		foreach (AsyncOperation op in loads.ToArray ()) op.Step ();
		keys.Clear ();
	}

	public static void Press (KeyCode key) => keys.Add (key);

	public static void Focus (bool focus)
	{
		foreach (MonoBehaviour b in Behaviours ()) {
			if (b.live) b.Send ("OnApplicationFocus", focus);
		}
	}

	public static void Reset ()
	{
		foreach (GameObject o in objects.ToArray ()) Object.Destroy (o);
		invokes.Clear ();
		loads.Clear ();
		keys.Clear ();
		answers.Clear ();
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		running = true;
	}
}
