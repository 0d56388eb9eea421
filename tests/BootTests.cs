/*
 * Checks booting and scene loading on Host. The first test reads the lines the example printed for
 * the scripted session in Game.session. The rest start a fresh core scene with Game.StartCore and
 * call the managers directly, stepping with Host.Frame because a requested load only happens at
 * the start of the next frame.
 */
using UnityEngine;
using System;
using Xunit;

public class BootTests {
	[Fact]
	public void TheExampleBootsToTheMenuEntersALevelAndQuitsBack() {
		string[] lines = Game.session;
		Assert.Contains("splash 0.00 scene 0 | 'Loading... '", lines[0]);
		// The menu shows only once a key has faded the splash out.
		int menu = Array.FindIndex(lines, l => l.Contains("[Level 1]"));
		// The time is frames times 0.02, right-aligned in six places, so frame 510 prints '
		// 10.20s'; the menu first shows between 10 and 11 seconds.
		Assert.StartsWith(" 10.", lines[menu]);
		Assert.Contains("splash 0.00 scene 2 | [Player 1] [Player 2] <Level 1 preview> [Level 1] [Mode 1]", lines[menu]);
		int level = Array.FindIndex(lines, l => l.Contains("scene 3"));
		// The level's first line shows Player 2, the player picked from the menu, as a text.
		Assert.Contains("'Player 2'", lines[level]);
		int quitting = Array.FindIndex(lines, l => l.Contains("Quitting in 1.0 seconds."));
		Assert.True(quitting > level);
		int back = Array.FindIndex(lines, quitting, l => l.Contains("scene 2"));
		// Right after the level quits, the newly built menu is still hidden, so its level button
		// is not drawn.
		Assert.DoesNotContain("[Level 1]", lines[back]);
		// The output ends with a newline, so Split leaves an empty last element and the last
		// printed line is second to last.
		Assert.Contains("splash 0.00 scene 2 | [Player 1]", lines[lines.Length - 2]);
	}

	[Fact]
	public void TheMainMenuShortcutLoadsTheMenuSceneAndLoadModeEndsItsLoad() {
		Game.StartCore();
		Core.GoToMainMenu();
		Host.Frame();
		Assert.Equal(2, Host.scene);

		// Starting a load marks it as loading at once; the scene changes and the load ends one
		// frame later, in scene 4, the index of mode 0.
		GamesceneManager.LoadMode(0);
		Assert.True(LoadingScreen.isLoading);
		Host.Frame();
		Assert.Equal(4, Host.scene);
		Assert.False(LoadingScreen.isLoading);
	}

	[Fact]
	public void GamesceneManagerLoadsEachKindOfScene() {
		Game.StartCore();
		GamesceneManager scenes = GamesceneManager.GetInstance();
		scenes.IdxMenus = new int[] { 5 };
		Action[] loads = { () => GamesceneManager.LoadMenu(0), GamesceneManager.LoadCore, GamesceneManager.Clear };
		// LoadMenu(0) reads IdxMenus[0], which is 5; LoadCore gives 0 and Clear gives 1.
		int[] expected = { 5, 0, 1 };
		for (int i = 0; i < loads.Length; ++i) {
			loads[i]();
			Host.Frame();
			Assert.Equal(expected[i], Host.scene);
		}

		// An index out of range loads nothing.
		GamesceneManager.LoadLevel(1);
		GamesceneManager.LoadMode(-1);
		Host.Frame();
		Assert.Equal(1, Host.scene);
		// LoadMenu, unlike LoadLevel and LoadMode, does not check its index, so 1 on a one-element
		// array throws.
		Assert.Throws<IndexOutOfRangeException>(() => GamesceneManager.LoadMenu(1));
	}

	[Fact]
	public void ScheduledLoadsRunOnePairAFrameAndUnpairedQueuesAreDropped() {
		Game.StartCore();
		GamesceneManager scenes = GamesceneManager.GetInstance();
		scenes.IdxLevels = new int[] { 5, 6 };
		scenes.IdxModes = new int[] { 7 };
		GamesceneManager.ScheduleLoad(GamesceneManager.Actions.LoadLevel, 1);
		GamesceneManager.ScheduleLoad(GamesceneManager.Actions.LoadMode, 0);
		Game.Frames(2);
		// Each scheduled action is paired with its index: level 1 maps to IdxLevels[1], which is
		// 6, and the mode pair waits for the next frame.
		Assert.Equal(6, Host.scene);
		Host.Frame();
		Assert.Equal(7, Host.scene);

		// An unknown action leaves its parameter behind; the next frame drops both queues.
		GamesceneManager.ScheduleLoad((GamesceneManager.Actions)9, 1);
		Game.Frames(2);
		GamesceneManager.ScheduleLoad(GamesceneManager.Actions.LoadLevel, 0);
		Game.Frames(2);
		Assert.Equal(5, Host.scene);
	}

	[Fact]
	public void LoadingScreenShowsBetweenStartAndEndAndResetsItsText() {
		Game.StartCore();
		GUIText label = Host.Find<LoadingScreen>()[0].GetComponent<GUIText>();
		LoadingScreen.SetText("Half way");
		LoadingScreen.StartLoad();
		Assert.True(LoadingScreen.isLoading && label.enabled && label.GetComponent<GUITexture>().enabled);
		// StartLoad puts back the default text, so a text set before it is lost.
		Assert.Equal("Loading... ", LoadingScreen.text);
		LoadingScreen.SetText("Half way");
		Assert.Equal("Half way", label.text);
		LoadingScreen.EndLoad();
		Assert.False(LoadingScreen.isLoading || label.enabled || label.GetComponent<GUITexture>().enabled);
		Assert.Equal("Loading... ", LoadingScreen.text);
	}

	[Fact]
	public void CoreRunsOneBootStepACallAndAttachesToItsObject() {
		Game.StartCore();
		Assert.True(Core.isLoading);
		Core.DoneLoading();
		Assert.False(Core.isLoading);
		Host.Frame();
		Assert.Equal(2, Host.scene);
		Assert.False(LoadingScreen.isLoading);
		// Past the end nothing runs, so no load begins.
		Core.DoneLoading();
		Assert.False(LoadingScreen.isLoading);

		// Add puts the component on the Core object, and Attach parents another component's
		// transform under it.
		Rigidbody added = Core.Add<Rigidbody>();
		Assert.Equal("Core", added.gameObject.name);
		StatusReadout readout = new GameObject("Readout").AddComponent<StatusReadout>();
		Core.Attach(readout);
		Assert.Same(added.transform, readout.transform.parent);

		// Without a Core, loading counts as finished and DoneLoading does nothing.
		Host.Reset();
		Assert.False(Core.isLoading);
		Core.DoneLoading();
	}

	[Fact]
	public void LevelPreviewCacheIsFoundBeforeItsAwakeHasRun() {
		LevelPreviewCache built = null, found = null;
		Host.Reset();
		Host.Register(9, () => {
			// The builder runs inside Host.Load, where Awake calls are held until it returns, so
			// GetInstance must find the cache without its Awake having run.
			built = new GameObject("Level Previews").AddComponent<LevelPreviewCache>();
			found = LevelPreviewCache.GetInstance();
		});
		Application.LoadLevel(9);
		Host.Frame();
		Assert.Same(built, found);
	}
}
