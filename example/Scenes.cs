/*
 * Builds, for each build-settings index the game loads, the objects its scene would hold. Register
 * hands one builder per index to Host, which runs it at the start of the frame after a load is
 * requested, once the previous scene's unkept root objects are gone. Awake calls wait until the
 * builder returns, so fields set here are in place before any script wakes. Indexes 3 and 4 build
 * the same level with a different radius, fog distance and spawn rate.
 */
using UnityEngine;
using System.Reflection;

/// Does the part of Unity's scene files: builds each scene's objects with the stand-in and sets
/// their serialized fields. Blank placeholders stand in for art.

public static class Scenes {
	public static void Register() {
		Host.Register(0, BuildCore);
		Host.Register(2, BuildMenu);
		Host.Register(3, () => BuildLevel(40, 100, 0.5f));
		Host.Register(4, () => BuildLevel(80, 200, 1));
	}

	static void BuildCore() {
		// First, so that its Update ends a load in the frame after the one that began it.
		GamesceneManager scenes = new GameObject("Scene Manager").AddComponent<GamesceneManager>();
		// Level 0 is scene 3 and mode 0 is scene 4, matching the indexes handed to BuildLevel in
		// Register.
		scenes.IdxLevels = new int[] { 3 };
		scenes.IdxModes = new int[] { 4 };

		GameObject core = new GameObject("Core");
		core.AddComponent<Core>();
		core.AddComponent<PersistData>();

		GameObject splash = new GameObject("Splash Screen");
		GameObject background = new GameObject("Splash Background");
		background.AddComponent<GUITexture>();
		// Parented because Host's scene load removes only root objects: the background goes with
		// the splash object when it is removed, and stays wherever the splash is kept.
		background.transform.parent = splash.transform;
		Set(splash.AddComponent<SplashScreen>(), "background", background);

		new GameObject("Loading Screen").AddComponent<LoadingScreen>();
	}

	static void BuildMenu() {
		new GameObject("Main Menu").AddComponent<MainMenuManager>().playerNames = new string[] { "Player 1", "Player 2" };
		// The cache's entry 0 is drawn beside the menu's first level button.
		new GameObject("Level Previews").AddComponent<LevelPreviewCache>().cache.Add(new Texture2D { name = "Level 1 preview" });
	}

	static void BuildLevel(float gameRadius, float fogDistance, float obstaclesPerUnitFallen) {
		GameObject camera = new GameObject("Camera");
		camera.AddComponent<Camera>();
		Follower follower = camera.AddComponent<Follower>();
		follower.follow = follower.lookAt = true;
		follower.offset = new Vector3(0, 10, -10);
		follower.followSpeed = follower.lookSpeed = 5;

		GameManager game = new GameObject("Game Manager").AddComponent<GameManager>();
		// Each button field holds its own name, so the names on the example's input lines, such as
		// Escape, are what Input.GetButton matches.
		foreach (string button in new string[] { "Forward", "Backward", "Left", "Right", "RotateLeft", "RotateRight", "RollMode", "Escape" })
			Set(game, "buttonName" + button, button);
		Set(game, "escapeLabelStyle", new GUIStyle());

		Vector3[] sides = { Vector3.right, -Vector3.right, Vector3.forward, -Vector3.forward };
		BoxCollider[] boundaries = new BoxCollider[sides.Length];
		for (int i = 0; i < sides.Length; ++i) {
			boundaries[i] = new GameObject("Boundary").AddComponent<BoxCollider>();
			boundaries[i].transform.position = sides[i];
		}
		Set(game, "boundaries", boundaries);
		Set(game, "gameRadius", gameRadius);
		Set(game, "fogDistance", fogDistance);
		Set(game, "objectTrimThreshold", 50f);
		Set(game, "obstaclesToSpawnPerUnitFallen", obstaclesPerUnitFallen);
		Set(game, "playerPrefabs", new GameObject[] { BuildPlayer("Player 1"), BuildPlayer("Player 2") });
		// Clones of this prefab are named Obstacle(Clone), which is how the example counts
		// obstacles.
		GameObject obstacle = BuildPrefab("Obstacle");
		obstacle.AddComponent<BoxCollider>();
		Set(game, "spawnerTemplateList", new GameObject[] { obstacle });

		new GameObject("Infinity Manager").AddComponent<InfinityManager>();
	}

	static GameObject BuildPlayer(string name) {
		GameObject player = BuildPrefab(name);
		player.AddComponent<Player>();
		player.AddComponent<FollowerBeacon>();
		player.AddComponent<StatusReadout>().text = name;
		return player;
	}

	// A prefab is kept as an inactive object.
	static GameObject BuildPrefab(string name) {
		GameObject prefab = new GameObject(name);
		prefab.SetActive(false);
		return prefab;
	}

	static void Set(object target, string field, object value) {
		// A name that matches no field makes GetField return null, so SetValue throws a
		// NullReferenceException while the scene builds.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}
}
