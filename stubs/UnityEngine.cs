// Stand-in for UnityEngine, the Unity engine, which no registry serves: a plain replacement with the
// members that this project calls, so that its scripts run in one console process. Objects, the
// script life cycle, coroutines, Invoke, scene loading and PlayerPrefs do their work here; nothing is
// drawn or heard. Host.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;
		public virtual string name { get => objectName; set => objectName = value; }

		// A destroyed object compares equal to null, as in Unity.
		static bool Alive (Object o) => !ReferenceEquals (o, null) && !o.destroyed;
		public static bool operator == (Object a, Object b) => Alive (a) ? ReferenceEquals (a, b) : !Alive (b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public static implicit operator bool (Object o) => Alive (o);
		public override bool Equals (object o) => base.Equals (o);
		public override int GetHashCode () => base.GetHashCode ();

		/// <summary>
		/// Removes the object at once, where Unity waits until the end of the frame. Scripts get
		/// OnDisable here but never OnDestroy, which Unity sends.
		/// </summary>
		public static void Destroy (Object o)
		{
			if (o is GameObject go) go.Kill ();
			else if (o is Component c && Alive (c)) {
				c.destroyed = true;
				c.gameObject.components.Remove (c);
				(c as MonoBehaviour)?.Refresh ();
			}
		}
		public static void DestroyImmediate (Object o) => Destroy (o);
		public static void DontDestroyOnLoad (Object o) => ((o as Component)?.gameObject ?? (GameObject)o).keep = true;
		public static T FindObjectOfType<T> () where T : Object =>
			Host.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).FirstOrDefault ();
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool keep;
		bool active = true;
		public int layer;
		public Transform transform { get; }

		public GameObject () : this ("New Game Object") {}
		public GameObject (string name)
		{
			this.name = name;
			Host.objects.Add (this);
			transform = new Transform { gameObject = this };
			components.Add (transform);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool value)
		{
			if (active == value) return;
			active = value;
			Refresh ();
		}

		// Sends Awake, OnEnable and OnDisable where this object's state in the hierarchy changed.
		internal void Refresh ()
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToArray ()) b.Refresh ();
			foreach (Transform t in transform.children.ToArray ()) t.gameObject.Refresh ();
		}

		internal void Kill ()
		{
			if (destroyed) return;
			foreach (Transform t in transform.children.ToArray ()) t.gameObject.Kill ();
			foreach (Component c in components.ToArray ()) if (c != transform) Destroy (c);
			transform.parent = null;
			destroyed = transform.destroyed = true;
			Host.objects.Remove (this);
		}

		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));
		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			(c as MonoBehaviour)?.Refresh ();
			return c;
		}
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();
		/// <summary>
		/// Both lookups include components on inactive objects, unlike Unity, whose defaults return
		/// only those on active ones.
		/// </summary>
		public T GetComponentInChildren<T> () => GetComponentsInChildren<T> ().FirstOrDefault ();
		public T[] GetComponentsInChildren<T> () =>
			components.OfType<T> ().Concat (transform.children.SelectMany (t => t.gameObject.GetComponentsInChildren<T> ())).ToArray ();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Renderer renderer => GetComponent<Renderer> ();
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public T[] GetComponents<T> () => gameObject.GetComponents<T> ();
		public T GetComponentInChildren<T> () => gameObject.GetComponentInChildren<T> ();
		public T[] GetComponentsInChildren<T> () => gameObject.GetComponentsInChildren<T> ();
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// Setting the parent keeps localPosition, so the world position moves with the new parent.
		/// Unity's parent setter keeps the world position instead.
		/// </summary>
		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				gameObject.Refresh ();
			}
		}
		/// <summary>
		/// Adds the parents' local positions only and ignores the scale and rotation that Unity
		/// applies. A parent at x 10 with scale 2 and a child at local x 1 give 11 here and 12 in
		/// Unity.
		/// </summary>
		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}
		public int childCount => children.Count;
		public Transform GetChild (int index) => children [index];
		public Transform Find (string path)
		{
			Transform t = this;
			foreach (string part in path.Split ('/')) {
				t = t?.children.Find (c => c.name == part);
			}
			return t;
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled { get => isEnabled; set { isEnabled = value; (this as MonoBehaviour)?.Refresh (); } }
		public bool isActiveAndEnabled => isEnabled && !destroyed && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		bool awoken;
		internal bool live, started;
		internal List<IEnumerator> routines = new List<IEnumerator> ();

		// Calls a message method such as Awake or Update, public or not, when the script has one.
		internal void Send (string method, params object[] args)
		{
			MethodInfo m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : args, null);
		}

		internal void Refresh ()
		{
			if (Host.building) return;
			if (!awoken && !destroyed && gameObject.activeInHierarchy) {
				awoken = true;
				Send ("Awake");
			}
			bool now = isActiveAndEnabled;
			if (now == live) return;
			live = now;
			// Coroutines are dropped whenever the script stops being active and enabled, including
			// enabled = false. In Unity that leaves them running; only deactivating or destroying
			// stops them.
			if (!now) routines.Clear ();
			Send (now ? "OnEnable" : "OnDisable");
		}

		// Runs to the first yield at once, then resumes once a frame.
		public void StartCoroutine (IEnumerator routine)
		{
			if (routine.MoveNext ()) routines.Add (routine);
		}
		public void Invoke (string methodName, float time) => Host.invokes.Add ((this, methodName, Host.scaledTime + time));
	}

	public class Renderer : Component
	{
		Material instance;
		public int sortingOrder;
		public Material material => instance ?? (instance = new Material ());
	}
	public class Material : Object { public Vector2 mainTextureOffset; }
	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play () => isPlaying = true;
		public void Stop () => isPlaying = false;
	}
	public class AudioClip : Object {}
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute, isPlaying;
		public void Play ()
		{
			isPlaying = true;
			Debug.Log ("audio: music " + clip.name + (mute ? " (muted)" : ""));
		}
		public void PlayOneShot (AudioClip sound) => Debug.Log ("audio: sound " + sound.name);
	}

	public class AsyncOperation
	{
		internal int sceneIndex;
		public float progress;
		public bool allowSceneActivation = true;

		// Climbs a step a frame to 0.9, then builds the scene once activation is allowed.
		internal void Step ()
		{
			if (progress < 0.9f) {
				progress = Mathf.Min (0.9f, progress + 0.1f);
			} else if (allowSceneActivation) {
				Host.loads.Remove (this);
				Host.LoadScene (sceneIndex);
				progress = 1;
			}
		}
	}

	public static class Application
	{
		// The stand-in plays the Android player that the code's AndroidJavaClass calls expect.
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static void Quit ()
		{
			foreach (MonoBehaviour b in Host.Behaviours ()) b.Send ("OnApplicationQuit");
			PlayerPrefs.Save ();
			Host.running = false;
		}
		public static AsyncOperation LoadLevelAsync (int index)
		{
			AsyncOperation op = new AsyncOperation { sceneIndex = index };
			Host.loads.Add (op);
			return op;
		}
	}

	// Kept as key=value lines in PlayerPrefs.txt in the working directory.
	public static class PlayerPrefs
	{
		const string FILE = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs = File.Exists (FILE)
			? File.ReadAllLines (FILE).Select (l => l.Split ('=', 2)).Where (p => p.Length == 2).ToDictionary (p => p [0], p => p [1])
			: new Dictionary<string, string> ();

		public static int GetInt (string key, int defaultValue = 0) => prefs.TryGetValue (key, out string v) ? int.Parse (v) : defaultValue;
		public static void SetInt (string key, int value) => prefs [key] = value.ToString ();
		public static void DeleteAll () => prefs.Clear ();
		public static void Save () => File.WriteAllLines (FILE, prefs.Select (p => p.Key + "=" + p.Value));
	}

	// The Android activity is a host that isn't here: each call is printed and answered with what the
	// host set for that method name (Host.answers), else the type's default.
	public class AndroidJavaObject
	{
		public T Call<T> (string methodName, params object[] args)
		{
			Debug.Log ("android: " + methodName + "(" + string.Join (", ", args) + ")");
			return Host.answers.TryGetValue (methodName, out string answer) ? (T)Convert.ChangeType (answer, typeof (T)) : default (T);
		}
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) {}
		public T GetStatic<T> (string fieldName) => (T)(object)new AndroidJavaObject ();
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2 (0, 0);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y) : this (x, y, 0) {}
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float k) => new Vector3 (a.x * k, a.y * k, a.z * k);
		public override string ToString () => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public static float Abs (float f) => Math.Abs (f);
		public static int Min (int a, int b) => Math.Min (a, b);
		public static float Min (float a, float b) => Math.Min (a, b);
		public static float Clamp01 (float f) => Math.Clamp (f, 0, 1);
		public static float InverseLerp (float a, float b, float value) => a == b ? 0 : Clamp01 ((value - a) / (b - a));
	}

	public static class Random
	{
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) => random.Next (min, max);
	}

	public static class LayerMask
	{
		static string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public static int NameToLayer (string layerName) => Array.IndexOf (builtIn, layerName);
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class Time
	{
		public static float deltaTime, unscaledDeltaTime, realtimeSinceStartup, timeScale = 1;
	}

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key) => Host.keys.Contains (key);
	}

	public enum KeyCode { Escape }
	public enum RuntimePlatform { Android }
	public class WaitForEndOfFrame {}
	public class ExecuteInEditMode : Attribute {}
}
