/*
 * Runs the falling level: it places the chosen player, sizes the boundary walls around the play
 * area, passes button states to Player each frame and quits to the menu when escape is held. On
 * each physics step it adds the player's fall distance to a spawn budget. It then trims spawned
 * objects left far enough above the player and spawns at most one obstacle below, adding each to
 * InfinityManager or removing it.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour 
{
	[SerializeField] private GameObject[] playerPrefabs;
	[SerializeField] private float chunkSize;
	[SerializeField] private float gameRadius;
	[SerializeField] private float fogDistance;

	[SerializeField]
	private string
		buttonNameForward,
		buttonNameBackward,
		buttonNameLeft,
		buttonNameRight,
		buttonNameRotateLeft,
		buttonNameRotateRight,
		buttonNameRollMode,
		buttonNameEscape;

	[SerializeField]
	private float secondsEscapeHeld = 0, secondsToHoldEscape = 2;

	[SerializeField]
	private GUIStyle escapeLabelStyle;

	[SerializeField]
	private BoxCollider[] boundaries;

	static Vector3 player_previousPosition;
	static float player_distanceFallen = 0;

	[SerializeField] private GameObject[] spawnerTemplateList;

	[SerializeField]
	private float
		objectTrimThreshold,
		obstaclesToSpawn,
		obstaclesToSpawnPerUnitFallen = 0.5f;

	[SerializeField]
	private List<GameObject> spawnedObjects = new List<GameObject>();

	// Called when level is loaded
	void Start() {
		// Find player

		if (PersistData.get) {
			int index = PersistData.get.selectedPlayerIndex;
			bool justSelectedPlayer = PersistData.get.wasPlayerSelectedFromMenu;

			// A prefab is spawned only when PersistData exists, the selection flag is set and the
			// index is not -1.
			if (justSelectedPlayer && index != -1) {
				Instantiate(playerPrefabs[index], Vector3.zero, Quaternion.identity);
				justSelectedPlayer = false;
			}
		}

		Player.position = Vector3.zero;

		// Add player to infinity manager
		InfinityManager.Add(Player.Instance.transform);

		// Move boundaries
		foreach (BoxCollider bc in boundaries) {

			// Each wall is moved to 0.6 of gameRadius along its starting direction, turned to face
			// this object, lowered by half the fog distance and shifted by one on every axis. A
			// wall starting at (10,0,0) with gameRadius 50 and fogDistance 20 ends at (31,-9,1).
			bc.transform.position = bc.transform.position.normalized * gameRadius * 0.6f;
			bc.transform.rotation = Quaternion.LookRotation(this.transform.position - bc.transform.position, Vector3.up);
			bc.transform.localScale = new Vector3(gameRadius, fogDistance * 2, 1);
			bc.transform.position -= Vector3.up * fogDistance * 0.5f;
			bc.transform.position += Vector3.one;
		}
	}

	// Called every frame
	void Update () {
		UpdateControls();
	}

	void UpdateControls() {
		Player.UpdateControls(
			Input.GetButton(buttonNameForward),
			Input.GetButton(buttonNameBackward),
			Input.GetButton(buttonNameLeft),
			Input.GetButton(buttonNameRight),
			Input.GetButton(buttonNameRotateLeft),
			Input.GetButton(buttonNameRotateRight),
			Input.GetButton(buttonNameRollMode)
		);

		// Quit back to menu if escape is held

		if (Input.GetButton(buttonNameEscape)) {
			secondsEscapeHeld += Time.deltaTime;
		} else {
			secondsEscapeHeld = 0;
		}

		// Holding escape adds up time, and releasing it resets the count to zero. Once the count
		// reaches secondsToHoldEscape, the splash screen is summoned with the menu load as its
		// summon action.
		if (secondsEscapeHeld >= secondsToHoldEscape) {
			foreach(Camera c in Camera.allCameras){
				if(c != Camera.main){c.enabled = false;}
			}

			SplashScreen.AddSummonAction(Core.GoToMainMenu);
			SplashScreen.AddDismissAction(MainMenuManager.Enable);
			SplashScreen.SetDismissTrigger(SplashScreen.DismissTrigger.DoneFadeIn);
			SplashScreen.Summon();
		}
	}

	void FixedUpdate () {
		TrackPlayer();
		UpdateField();
	}

	void TrackPlayer() {
		// Only vertical speed counts here. A fall at 20 units/s over a 0.02 s step adds 0.4 units,
		// and at 0.5 per unit the budget grows by 0.2.
		float distance = Mathf.Abs(Player.velocity.y * Time.fixedDeltaTime);
		player_distanceFallen += distance;

		obstaclesToSpawn += obstaclesToSpawnPerUnitFallen * distance;

		this.transform.position = new Vector3(this.transform.position.x, Player.position.y, this.transform.position.z);
	}

	void UpdateField () {
		List<GameObject> newObjects = new List<GameObject>(spawnedObjects.Count);

		foreach (GameObject g in spawnedObjects) {
			// Objects more than objectTrimThreshold above the player are removed from
			// InfinityManager and then destroyed.
			if (g.transform.position.y - Player.position.y <= objectTrimThreshold) {
				newObjects.Add(g);
			} else {
				InfinityManager.Remove(g.transform);
				Destroy(g);
			}
		}

		spawnedObjects = newObjects;

		// At most one obstacle spawns per step. With an empty template list the method returns
		// before the decrement, so the budget is left unchanged.
		if (obstaclesToSpawn >= 1) {
			// Spawn a new object.
			if (spawnerTemplateList.Length == 0) {
				return;
			}

			GameObject randomPrefab = spawnerTemplateList[Random.Range(0, spawnerTemplateList.Length)];
			if (randomPrefab) {
				Vector2 randomCircleVec = Random.insideUnitCircle;

				// x and z are half the radius scaled by a random point in the unit circle, then
				// rounded up. Radius 40 with the point (0.3,-0.5) gives 6 and -10. y is set
				// fogDistance below the player.
				Vector3 spawnPosition = Vector3.one * gameRadius * 0.5f;
				spawnPosition.x *= randomCircleVec.x; spawnPosition.z *= randomCircleVec.y;
				spawnPosition.x = Mathf.Ceil(spawnPosition.x); spawnPosition.z = Mathf.Ceil(spawnPosition.z);
				spawnPosition.y = Mathf.Ceil(Player.position.y - fogDistance);

				GameObject newObject = (GameObject)Instantiate(randomPrefab, spawnPosition, Quaternion.identity);
				spawnedObjects.Add(newObject);
				InfinityManager.Add(newObject.transform);
			}

			--obstaclesToSpawn;
		}
	}

	void OnGUI() {
		// The countdown shows only partway through a hold: 0.5 s into a 2 s hold it reads 1.5
		// seconds.
		if (secondsEscapeHeld > 0 && secondsEscapeHeld < secondsToHoldEscape) {
			string labelText = "Quitting in " + (secondsToHoldEscape - secondsEscapeHeld).ToString("F1") + " seconds.";
			GUI.Label(new Rect(0f, 0f, Screen.width, Screen.height), labelText, escapeLabelStyle);
		}
	}
}
