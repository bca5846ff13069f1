// The start: does the host's part, as the Unity player would. It registers the two scenes, loads
// scene 0 and reads commands, one a line, from standard input (see README.md).
using System;
using UnityEngine;

public static class Program
{
	public static void Main ()
	{
		Scene.Register ();
		Host.LoadScene (0);
		string line;
		while (Host.running && (line = Console.ReadLine ()) != null) {
			try {
				Scene.Run (line);
			} catch (Exception e) {
				Console.WriteLine ("error: " + e.Message);
			}
		}
		if (Host.running) Application.Quit ();
	}
}
