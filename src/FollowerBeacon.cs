using UnityEngine;

/// Beacon class that drags them all [Any objects that possess the Follower script].

public class FollowerBeacon : MonoBehaviour
{
	/// Attach this script to give followers a target.

	public FollowerBeacon(){}

	void Start()
	{
		Rigidbody rb = gameObject.GetComponent<Rigidbody>();
		// Only followers that have already woken are linked, so followers created later keep no
		// target.
		foreach (Follower follower in Follower.followers)
		{
			follower.target = gameObject;
			if (rb) {
				follower.targetRigidbody = rb;
			}
		}
	}
}
