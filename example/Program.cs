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
				string shown = Shown();
				// A line when the screen changes, and one each second of game time.
				if (shown != shownBefore || Host.frames % 50 == 0)
					output.WriteLine("{0,6:F2}s {1}{2}", Host.frames * Time.deltaTime, shown, Level());
				shownBefore = shown;
			}
		}
	}

	static string Shown() {
		List<string> texts = new List<string>(Host.drawn);
		foreach (GUIText t in Host.Find<GUIText>())
			if (t.enabled) texts.Add("'" + t.text + "' size " + t.fontSize);
		SplashScreen splash = SplashScreen.GetInstance();
		string alpha = splash ? splash.GetComponent<GUITexture>().color.a.ToString("F2") : "-";
		return "scene " + Host.scene + " splash " + alpha + " | " + string.Join(" ", texts);
	}

	static string Level() {
		if (!Player.Instance) return "";
		int obstacles = Host.Find<BoxCollider>().FindAll(c => c.name == "Obstacle(Clone)").Count;
		return " | player " + Player.position + " velocity " + Player.velocity + " obstacles " + obstacles;
	}
}
