/*
 * Drives whole levels through the Game and Host harness: each test starts the menu or a level,
 * runs frames with named inputs held, and checks drawn GUI strings, the loaded scene index, and
 * player, camera and obstacle transforms. Named picks colliders out by object name, so spawning
 * and trimming can be counted.
 */
using UnityEngine;
using System.Collections.Generic;
using Xunit;

public class LevelTests {
	static List<BoxCollider> Named(string name) {
		return Host.Find<BoxCollider>().FindAll(c => c.name == name);
	}

	[Fact]
	public void TheMenuStartsALevelWithTheChosenPlayer() {
		Game.StartMenu();
		// Nothing is drawn until MainMenuManager is enabled; one frame later both players, the
		// level preview, the level and the mode are listed.
		Assert.Empty(Host.drawn);
		MainMenuManager.Enable();
		Game.Frames(1, "Player 2");
		Assert.Equal(new[] { "[Player 1]", "[Player 2]", "<Level 1 preview>", "[Level 1]", "[Mode 1]" }, Host.drawn);
		Game.Frames(1, "Mode 1");
		Game.Frames(2);
		Assert.Equal(4, Host.scene);
		Assert.Equal("Player 2(Clone)", Player.Instance.name);
	}

	[Fact]
	public void ControlsMoveTurnAndRollThePlayer() {
		Game.StartLevel();
		Transform player = Player.Instance.transform;
		Vector3 start = Player.position;
		Game.Frames(10, "Forward");
		Assert.InRange(Player.position.z - start.z, 1.7f, 2);
		Assert.True(Player.position.y < start.y);

		Game.Frames(10, "RotateLeft");
		Assert.True(player.forward.x < -0.2f);
		Assert.Equal(0, player.right.y, 3);

		Vector3 forward = player.forward;
		// With RollMode held the same input rolls instead: forward.x stays and the right axis
		// tilts up, where the plain turn kept right.y at zero.
		Game.Frames(10, "RotateLeft", "RollMode");
		Assert.Equal(forward.x, player.forward.x, 3);
		Assert.True(player.right.y > 0.2f);
	}

	[Fact]
	public void TheFallIsCarriedBackToTheOriginWithItsObstacles() {
		Game.StartLevel();
		Transform removed = new GameObject("Removed").transform;
		// A transform added then removed is not carried along, so it still sits at y 0 at the end.
		InfinityManager.Add(removed);
		InfinityManager.Remove(removed);

		float before = 0;
		Dictionary<BoxCollider, float> heights = new Dictionary<BoxCollider, float>();
		// Runs until the player's y rises, meaning the fall was carried back, or 500 frames pass;
		// heights keeps obstacle offsets taken before the last frame.
		for (int frame = 0; frame < 500 && Player.position.y <= before; ++frame) {
			before = Player.position.y;
			heights.Clear();
			foreach (BoxCollider o in Named("Obstacle(Clone)")) heights[o] = o.transform.position.y - before;
			Host.Frame();
		}
		Assert.True(before < -100 && Player.position.y > -5);
		Assert.NotEmpty(heights);
		// That last frame moved the player one fixed step, velocity.y times fixedDeltaTime, the
		// only change each obstacle's offset may show.
		float fallen = Player.velocity.y * Time.fixedDeltaTime;
		foreach (BoxCollider o in Named("Obstacle(Clone)"))
			if (heights.ContainsKey(o)) Assert.Equal(heights[o] - fallen, o.transform.position.y - Player.position.y, 2);
		Assert.Equal(0, removed.position.y);
	}

	[Fact]
	public void ObstaclesAreSpawnedBelowAndTrimmedAboveInsideTheBoundaries() {
		Game.StartLevel();
		Host.Find<InfinityManager>()[0].threshold = 1000;
		foreach (BoxCollider b in Named("Boundary")) {
			Vector3 p = b.transform.position;
			Assert.Equal(24, Vector3.Distance(new Vector3(p.x, 0, p.z), new Vector3(1, 0, 1)), 3);
			Assert.Equal(-49, p.y, 3);
			Assert.Equal(40, b.transform.localScale.x);
			Assert.True(Vector3.Distance(b.transform.forward, (new Vector3(1, p.y, 1) - p).normalized) < 0.01f);
		}

		HashSet<BoxCollider> seen = new HashSet<BoxCollider>();
		float fallen = 0;
		for (int frame = 0; frame < 350; ++frame) {
			float y = Player.position.y;
			Host.Frame();
			float step = y - Player.position.y;
			fallen += step;
			foreach (BoxCollider o in Named("Obstacle(Clone)")) {
				Vector3 p = o.transform.position;
				if (seen.Add(o)) {
					// A new obstacle appears at the ceiling of 100 below the player's y before the
					// frame, so y -37.4 gives -137, and within 21.5 of the vertical axis through
					// the origin.
					Assert.Equal(Mathf.Ceil(y - 100), p.y);
					Assert.True(Vector3.Distance(new Vector3(p.x, 0, p.z), Vector3.zero) < 20 + 1.5f);
				}
				Assert.True(p.y - Player.position.y <= 50 + step);
			}
		}
		// Half an obstacle a unit fallen, and those left far above are gone.
		Assert.InRange(seen.Count, fallen * 0.5f - 2, fallen * 0.5f + 1);
		Assert.True(Named("Obstacle(Clone)").Count < seen.Count);
	}

	[Fact]
	public void TheCameraFollowsAndLooksAtThePlayer() {
		Game.StartLevel();
		Follower camera = Host.Find<Follower>()[0];
		Assert.Same(Player.Instance.gameObject, camera.target);
		Game.Frames(50);
		Vector3 toPlayer = Player.position - camera.transform.position;
		Assert.True(Vector3.Distance(camera.transform.position, Player.position + camera.offset) < 15);
		Assert.True(Vector3.Distance(camera.transform.forward, toPlayer.normalized) < 0.2f);
	}

	[Fact]
	public void HoldingEscapeCountsDownThenReturnsToTheMenu() {
		Game.StartLevel();
		// Fifty frames of Escape show the countdown, and releasing it for one frame clears it.
		Game.Frames(50, "Escape");
		Assert.Equal(new[] { "Quitting in 1.0 seconds." }, Host.drawn);
		Host.Frame();
		Assert.Empty(Host.drawn);

		Game.Frames(110, "Escape");
		Game.Frames(250);
		Assert.Equal(2, Host.scene);
		Assert.True(SplashScreen.GetInstance().enabled);
		Assert.Empty(Host.drawn);
		Game.Frames(260);
		Assert.Equal(0, SplashScreen.GetInstance().GetComponent<GUITexture>().color.a);
		Assert.Contains("[Level 1]", Host.drawn);
	}
}
