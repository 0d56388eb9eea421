using UnityEngine;
using System.Collections.Generic;

/// Keeps the endless fall near the origin. Once the player is deep enough, every registered
/// object is carried back up with it, so all keep their places relative to the player.

public class InfinityManager : MonoBehaviour {
	#region Variables
	static InfinityManager Instance;

	/// Depth below the origin past which everything is carried back up.
	public float threshold = 100;

	List<Transform> registered = new List<Transform>();
	#endregion

	void Awake() {
		Instance = this;
	}

	public static void Add(Transform t) {
		Instance.registered.Add(t);
	}

	public static void Remove(Transform t) {
		Instance.registered.Remove(t);
	}

	void FixedUpdate() {
		float depth = -Player.position.y;
		if (depth <= threshold) return;

		// Objects destroyed without being removed are dropped.
		registered.RemoveAll(t => !t);
		foreach (Transform t in registered) {
			t.position += Vector3.up * depth;
		}
	}
}
