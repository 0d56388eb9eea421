using UnityEngine;
using System.Collections.Generic;

/// Core is the main boot-up component. It manages scene loading for
/// the core level.

public class Core : MonoBehaviour {
	#region Variables
	static Core Instance;
	
	List<System.Action> bootOrder = new List<System.Action>();
	int bootPosition = 0;
	#endregion
	
	// Property for progressive loading.
	public static bool isLoading {
		get {
			if (Instance) {
				// Loading counts as finished once every boot step has run.
				if (Instance.bootPosition >= Instance.bootOrder.Count) return false;
			} else {
				Debug.LogWarning("isLoading: Core instance does not exist. Cannot perform load.");
				return false;
			}
			
			return true;
		}
	}


	/// To attach objects to Core object.

	public static void Attach(MonoBehaviour behaviour)
	{
		if (Instance != null)
		{
			behaviour.transform.parent = Instance.transform;
		}
	}
	
	/// Shortcut for AddComponent.

	public static T Add<T>() where T : Component {
		// Throws if no Core exists yet, because Instance is not checked here.
		return Instance.gameObject.AddComponent<T>();
	}

	#region Unity
	void Awake() {
		Instance = this;
	}

	void Start() {
		// Set up instancing
		DontDestroyOnLoad(this.gameObject);

		// Set up boot-up order
		bootOrder.Add(() => {
			// Show main menu

			GoToMainMenu();
		});
	}

	void Update() {
		// The flag is static, so the splash sequence runs once per application even if a new Core
		// is loaded.
		if (firstRun) FirstRun();
	}
	#endregion

	#region ProgressiveLoading
	static bool firstRun = true;
	void FirstRun () {
		// Run the splash screens, and then go to main menu.
		
		SplashScreen.SetDismissTrigger(SplashScreen.DismissTrigger.AnyKeyDoneLoading);
		// The dismiss action is registered before Summon so it is in place when the fade-out ends.
		SplashScreen.AddDismissAction(MainMenuManager.Enable);
		SplashScreen.Summon();

		// Runs the first boot step, which loads the main menu, while the splash is showing.
		DoneLoading();
		
		// Disabled so Update stops polling after the first run.
		enabled = false;
		firstRun = false;
	}

	public static void DoneLoading() {
		if (Instance) {
			// Each call runs exactly one boot step. Calls past the end do nothing.
			if (Instance.bootPosition >= 0 && Instance.bootPosition < Instance.bootOrder.Count) {
				Instance.bootOrder[Instance.bootPosition]();
				++Instance.bootPosition;
			}
		} else {
			Debug.LogWarning("DoneLoading: Core instance does not exist. Cannot perform load.");
		}
	}
	#endregion

	#region LoadingShortcut
	public static void GoToMainMenu() {
		GamesceneManager.LoadMenu();
	}
	#endregion
}
