using UnityEngine;
using System.IO;
using Xunit;

// The stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Runs the game as the example joins it.
static class Game {
	/// Core runs its splash sequence once per process, so the example's session runs before any
	/// other test builds the core scene.
	public static readonly string[] session;

	static Game() {
		StringWriter output = new StringWriter();
		Program.Run(new StringReader("260\n1 Space\n260\n1 Player 2\n1 Level 1\n110 Escape\n560\n"), output);
		session = output.ToString().Split('\n');
	}

	/// A new play session in the core scene, after its first frame.
	public static void StartCore() {
		Host.Reset();
		Application.LoadLevel(0);
		Host.Frame();
	}

	/// Loads the menu as the boot step does, with the menu still hidden.
	public static void StartMenu() {
		StartCore();
		Core.GoToMainMenu();
		Host.Frame();
	}

	/// Goes from the core scene through the menu into a level, as a player does.
	public static void StartLevel(string level = "Level 1") {
		StartMenu();
		MainMenuManager.Enable();
		Frames(1, "Player 2");
		Frames(1, level);
		Frames(2);
	}

	public static void Frames(int n, params string[] held) {
		for (; n > 0; --n) Host.Frame(held);
	}
}
