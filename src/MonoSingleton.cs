using UnityEngine;

/// <summary>
/// Instance is the scene's object of T; without one, a new object named after T carries one and is
/// kept across scene loads.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T> {
	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<T> ();
			}
			if (instance == null) {
				GameObject singletonObject = new GameObject (typeof (T).Name);
				DontDestroyOnLoad (singletonObject);
				instance = singletonObject.AddComponent<T> ();
			}
			return instance;
		}
	}
}
