using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Starts the player with a best score of its own and drives it with typed commands, as a user would.</summary>
public abstract class game {

	protected game () {
		PlayerPrefs.path = Path.Combine (Path.GetTempPath (), "tests-playerprefs.txt");
		File.Delete (PlayerPrefs.path);
		Program.debug = false;
	}

	/// <summary>Runs the commands and returns what the player printed.</summary>
	protected static string run (params string [] commands) => printed (() => Array.ForEach (commands, Program.command));

	protected static string start () => printed (Program.start);

	static string printed (Action action) {
		var output = new StringWriter ();
		var console = Console.Out;
		Console.SetOut (output);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	/// <summary>A tap on the middle of the named object.</summary>
	protected static string tapon (string name) {
		var at = GameObject.Find ("Main Camera").GetComponent<Camera> ().WorldToScreenPoint (GameObject.Find (name).transform.position);
		return $"tap {at.x} {at.y}";
	}

	protected static T the<T> (string name) where T : Component => GameObject.Find (name).GetComponent<T> ();

	protected static string sprite (string name) => the<SpriteRenderer> (name).sprite?.name;

	/// <summary>Waits a frame at a time, for at most the given seconds, until it is done.</summary>
	protected static void until (Func<bool> done, float seconds) {
		for (int f = 0; f < seconds * 60 && !done (); f++) run ("wait 0.017");
	}
}
