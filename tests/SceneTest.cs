using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is shared, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test resets the engine stand-in and builds the example's scenes, as the program does.
public abstract class SceneTest
{
	protected UIManager ui;

	protected SceneTest ()
	{
		Host.Reset ();
		Scene.Register ();
	}

	// The start as the program makes it: scene 0 loads scene 1, then the home screen shows.
	protected void Home (params (string key, int value)[] prefs)
	{
		foreach (var p in prefs) PlayerPrefs.SetInt (p.key, p.value);
		Host.LoadScene (0);
		Run ("wait 5");
		ui = GameManager.Instance.uiManager;
	}

	protected GameStartRoot Round ()
	{
		Home ();
		Run ("call UIManager GameStart");
		return ui.gameStartRoot;
	}

	protected static void Run (params string[] lines)
	{
		foreach (string line in lines) Scene.Run (line);
	}

	// What the scripts printed, the Android activity's calls among them.
	protected static string Log (params string[] lines)
	{
		TextWriter stdout = Console.Out;
		StringWriter log = new StringWriter ();
		Console.SetOut (log);
		try {
			Run (lines);
		} finally {
			Console.SetOut (stdout);
		}
		return log.ToString ();
	}

	protected static BaseRoot Screen => ScreenManager.Instance.getCurScreen ();
	protected static bool Shown (Component c) => c.gameObject.activeSelf;
}
