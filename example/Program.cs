using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// Plays the game from the core scene. Each input line is a number of frames, then optionally a
/// comma-separated list of names held down during them. Prints what the screen shows.

public static class Program {
	public static void Main() {
		Run(System.Console.In, System.Console.Out);
	}

	public static void Run(TextReader input, TextWriter output) {
		Scenes.Register();
		Application.LoadLevel(0);
		string shownBefore = null;

		for (string line; (line = input.ReadLine()) != null;) {
			string[] parts = line.Trim().Split(' ', 2);
			if (parts[0] == "") continue;
			string[] held = parts.Length > 1 ? parts[1].Split(',', System.StringSplitOptions.TrimEntries) : new string[0];

			for (int n = int.Parse(parts[0]); n > 0; --n) {
				Host.Frame(held);
				string shown = Host.scene + " | " + Texts();
				// A line when the scene or the texts change, and one each second of game time.
				if (shown != shownBefore || Host.frames % 50 == 0)
					output.WriteLine("{0,6:F2}s splash {1} scene {2}{3}", Host.frames * Time.deltaTime, Splash(), shown, Level());
				shownBefore = shown;
			}
		}
	}

	static string Texts() {
		List<string> texts = new List<string>(Host.drawn);
		foreach (GUIText t in Host.Find<GUIText>())
			if (t.enabled) texts.Add("'" + t.text + "' size " + t.fontSize);
		return string.Join(" ", texts);
	}

	static string Splash() {
		SplashScreen splash = SplashScreen.GetInstance();
		return splash ? splash.GetComponent<GUITexture>().color.a.ToString("F2") : "-";
	}

	static string Level() {
		if (!Player.Instance) return "";
		int obstacles = Host.Find<BoxCollider>().FindAll(c => c.name == "Obstacle(Clone)").Count;
		return " | player " + Player.position + " velocity " + Player.velocity + " obstacles " + obstacles;
	}
}
