using UnityEngine;

/// The main menu. Hidden until the splash screen is dismissed, then offers a button per player,
/// level and mode.

public class MainMenuManager : MonoBehaviour {
	#region Variables
	static MainMenuManager Instance;

	public string[] playerNames = new string[0];
	#endregion

	void Awake() {
		Instance = this;
		// Hidden until Enable is called.
		enabled = false;
	}

	public static void Enable() {
		Instance.enabled = true;
	}

	void OnGUI() {
		Rect row = new Rect(10, 10, 200, 25);

		for (int i = 0; i < playerNames.Length; ++i, row.y += 30) {
			if (GUI.Button(row, playerNames[i])) PersistData.get.selectedPlayerIndex = i;
		}

		GamesceneManager scenes = GamesceneManager.GetInstance();
		LevelPreviewCache previews = LevelPreviewCache.GetInstance();

		for (int i = 0; i < scenes.IdxLevels.Length; ++i, row.y += 30) {
			// Each level shows its preview beside its button when the cache holds one.
			if (i < previews.cache.Count && previews.cache[i])
				GUI.DrawTexture(new Rect(row.x + row.width + 10, row.y, row.height, row.height), previews.cache[i]);
			if (GUI.Button(row, "Level " + (i + 1))) Load(GamesceneManager.Actions.LoadLevel, i);
		}

		for (int i = 0; i < scenes.IdxModes.Length; ++i, row.y += 30) {
			if (GUI.Button(row, "Mode " + (i + 1))) Load(GamesceneManager.Actions.LoadMode, i);
		}
	}

	static void Load(GamesceneManager.Actions action, int i) {
		PersistData.get.wasPlayerSelectedFromMenu = true;
		GamesceneManager.ScheduleLoad(action, i);
	}
}
