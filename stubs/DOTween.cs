// Stand-in for DOTween (DG.Tweening), the tween library, which no registry serves: sequences of
// tweens, intervals and callbacks, and the transform tweens that this project calls. One hidden
// updater behaviour, kept across scene loads, advances them once a frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
	public delegate void TweenCallback ();

	// An interval, or a callback when its duration is 0.
	public class Tween
	{
		internal bool unscaled;
		internal float duration, elapsed;
		internal TweenCallback callback;

		// Advances the tween and answers whether it is over.
		internal virtual bool Step (float seconds)
		{
			elapsed += seconds;
			if (elapsed < duration) return false;
			callback?.Invoke ();
			return true;
		}
	}

	class Tweener : Tween
	{
		internal Transform target;
		internal Func<Vector3> get;
		internal Action<Vector3> set;
		internal Vector3 from, to;
		bool begun;

		// Starts from the value the target has when the tween begins; a destroyed target drops it.
		internal override bool Step (float seconds)
		{
			if (target == null) return true;
			if (!begun) from = get ();
			begun = true;
			elapsed += seconds;
			float k = duration > 0 ? Mathf.Min (1, elapsed / duration) : 1;
			set (from + (to - from) * k);
			return k >= 1;
		}
	}

	public class Sequence : Tween
	{
		List<Tween> steps = new List<Tween> ();

		public Sequence Append (Tween t)
		{
			DOTween.Remove (t);
			steps.Add (t);
			return this;
		}
		public Sequence AppendInterval (float interval) => Append (new Tween { duration = interval });
		public Sequence AppendCallback (TweenCallback callback) => Append (new Tween { callback = callback });

		internal override bool Step (float seconds)
		{
			while (steps.Count > 0 && steps [0].Step (seconds)) {
				steps.RemoveAt (0);
				seconds = 0;
			}
			return steps.Count == 0;
		}
	}

	public static class DOTween
	{
		static TweenUpdater updater;

		public static Sequence Sequence () => Add (new Sequence ());

		internal static T Add<T> (T tween) where T : Tween
		{
			if (updater == null) {
				GameObject go = new GameObject ("[DOTween]");
				Object.DontDestroyOnLoad (go);
				updater = go.AddComponent<TweenUpdater> ();
			}
			updater.tweens.Add (tween);
			return tween;
		}
		internal static void Remove (Tween tween) => updater?.tweens.Remove (tween);
	}

	class TweenUpdater : MonoBehaviour
	{
		internal List<Tween> tweens = new List<Tween> ();

		void Update ()
		{
			foreach (Tween t in tweens.ToArray ()) {
				if (tweens.Contains (t) && t.Step (t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime)) tweens.Remove (t);
			}
		}
	}

	public static class TweenSettingsExtensions
	{
		// true: the tween runs in unscaled time, so it goes on while the game is paused.
		public static T SetUpdate<T> (this T t, bool isIndependentUpdate) where T : Tween
		{
			t.unscaled = isIndependentUpdate;
			return t;
		}
	}

	public static class ShortcutExtensions
	{
		public static Tween DOMove (this Transform t, Vector3 endValue, float duration) => Make (t, () => t.position, v => t.position = v, endValue, duration);
		public static Tween DOLocalMove (this Transform t, Vector3 endValue, float duration) => Make (t, () => t.localPosition, v => t.localPosition = v, endValue, duration);
		public static Tween DOScale (this Transform t, Vector3 endValue, float duration) => Make (t, () => t.localScale, v => t.localScale = v, endValue, duration);

		static Tween Make (Transform t, Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration) =>
			DOTween.Add (new Tweener { target = t, get = get, set = set, to = to, duration = duration });
	}
}
