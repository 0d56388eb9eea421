using UnityEngine;
using System.Collections.Generic;

public class GamesceneManager : MonoBehaviour {
	public int IdxCore;
	
	/// <summary>
	/// Indices are build-settings scene indices passed to Application.LoadLevel.
	/// </summary>
	public int IdxClear = 1;
	public int IdxMenu = 2;
	public int[] IdxMenus = new int[0];
	public int[] IdxModes = new int[0];
	public int[] IdxLevels = new int[0];
	public int[] IdxDecorate = new int[0];

	static GamesceneManager Instance = null;
	
	private Queue<Actions> actionQueue = new Queue<Actions>();
	private Queue<int> parameterQueue = new Queue<int>();
	
	private bool isLoading;
	
	public static GamesceneManager GetInstance() {
		
		return Instance;
	}
	
	public enum Actions {
		LoadMode = 0,
		LoadLevel = 1
	};
	
	void Awake() {
		Instance = this;
	}
	// Use this for initialization
	void Start () {
		Core.Attach(this);
	}
	
	// Update is called once per frame
	void Update () {
		// isLoading set before a load survives into the next frame, which ends the loading screen
		// once the new scene runs Update.
		if(isLoading) {
			LoadingScreen.EndLoad();
			isLoading = false;
		}
		// Actions and parameters are paired by position, and one pair is run per frame.
		if(actionQueue.Count > 0 && parameterQueue.Count > 0) {
			Actions nextAction = actionQueue.Dequeue();
			switch(nextAction) {
			case Actions.LoadLevel:
				LoadLevel(parameterQueue.Dequeue());
				break;
			case Actions.LoadMode:
				LoadMode(parameterQueue.Dequeue());
				break;
			default:
				break;
			}
		} else if(actionQueue.Count != parameterQueue.Count) {
			// When the two queues get out of step, both are dropped rather than pairing the wrong
			// entries.
			actionQueue.Clear();
			parameterQueue.Clear();
		}
	}
	
	/**
	 * Loads a scene of the nth game mode.
	 */
	public static void LoadMode(int i) {
		LoadingScreen.StartLoad();

		Instance.isLoading = true;
		if (i < 0 || i >= Instance.IdxModes.Length) {
			// An out-of-range index returns with the loading screen already shown.
			return;
		}
		Application.LoadLevel(Instance.IdxModes[i]);
	}

	/**
	 * Loads a scene of the nth level.
	 */
	public static void LoadLevel(int i) {
		LoadingScreen.StartLoad();
		Instance.isLoading = true;
		if (i < 0 || i >= Instance.IdxLevels.Length) {
			return;
		}
		Application.LoadLevel(Instance.IdxLevels[i]);
	}
	
	/**
	 * Loads the main menu scene.
	 */
	public static void LoadMenu() {
		LoadingScreen.StartLoad();
		Instance.isLoading = true;
		Application.LoadLevel(Instance.IdxMenu);
	}
	
	/**
	 * Loads a scene of the nth menu.
	 */
	public static void LoadMenu(int i) {
		LoadingScreen.StartLoad();
		Instance.isLoading = true;
		// No bounds check is made, so an invalid index throws.
		Application.LoadLevel(Instance.IdxMenus[i]);
	}

	/**
	 * Loads the core scene.
	 */
	public static void LoadCore() {
		LoadingScreen.StartLoad();
		Instance.isLoading = true;
		Application.LoadLevel(Instance.IdxCore);
	}

	/**
	 * Loads the clear scene.
	 */
	public static void Clear() {
		LoadingScreen.StartLoad();
		Instance.isLoading = true;
		Application.LoadLevel(Instance.IdxClear);
	}
	
	/**
	 * Schedules a Load action, to be executed in the update at the 
	 * moment that it is possible to do so.
	 */
	public static void ScheduleLoad(Actions action, int parameter) {
		// Both queues are filled together so that Update can pair them.
		Instance.actionQueue.Enqueue(action);
		Instance.parameterQueue.Enqueue(parameter);
	}
}
