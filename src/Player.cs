using UnityEngine;

/// The falling player. GameManager drives it through the static members.

[RequireComponent (typeof(Rigidbody))]
public class Player : MonoBehaviour {
	#region Variables
	public static Player Instance;

	/// Units a second across the fall.
	public float moveSpeed = 10;
	/// Degrees a second when turning or rolling.
	public float turnSpeed = 90;

	Rigidbody body;
	#endregion

	void Awake() {
		Instance = this;
		body = GetComponent<Rigidbody>();
	}

	public static Vector3 position {
		get { return Instance.transform.position; }
		set { Instance.transform.position = value; }
	}

	public static Vector3 velocity {
		get { return Instance.body.velocity; }
	}

	public static void UpdateControls(bool forward, bool backward, bool left, bool right, bool rotateLeft, bool rotateRight, bool rollMode) {
		Transform t = Instance.transform;

		// Moves across the fall along its own directions. The fall (y) is left to gravity.
		Vector3 move = (t.forward * Axis(forward, backward) + t.right * Axis(right, left)) * Instance.moveSpeed;
		Instance.body.velocity = new Vector3(move.x, Instance.body.velocity.y, move.z);

		// Turns about its up axis, or rolls about its forward axis while rollMode is held.
		float angle = Axis(rotateRight, rotateLeft) * Instance.turnSpeed * Time.deltaTime;
		t.rotation = t.rotation * Quaternion.AngleAxis(angle, rollMode ? -Vector3.forward : Vector3.up);
	}

	static float Axis(bool positive, bool negative) {
		return (positive ? 1 : 0) - (negative ? 1 : 0);
	}
}
