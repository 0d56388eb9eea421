/*
 * Keeps a static registry of live followers and, on each physics step, eases each follower toward
 * its target's position plus an offset and turns it to face the target. Other code reaches the
 * followers through a copied array to set target and targetRigidbody.
 */
using UnityEngine;
using System.Collections.Generic;

/// Follower class. Keeps track of its target and moves on its own.

public class Follower : MonoBehaviour 
{
	#region Variables
	/// <summary>
	/// Awake adds each follower and OnDestroy removes it, so the list holds only followers that
	/// have not been destroyed.
	/// </summary>
	private static List<Follower> followerInstances = new List<Follower>();
	public static Follower[] followers {
		get {
			return followerInstances.ToArray();
		}
	}
	public GameObject target;
	public Vector3 offset;

	public bool lookAt;
	public bool follow;
	
	public float followSpeed;
	public float lookSpeed;
	
	public bool lookatVelocity;
	public Rigidbody targetRigidbody;
	#endregion

	#region Unity
	void Awake () {
		followerInstances.Add(this);
	}

	void OnDestroy() {
		followerInstances.Remove(this);
	}

	void FixedUpdate () 
	{
		if(!target)
			return;

		// The lerp factor is a fraction per step. With followSpeed 5 and a 0.02 s step the factor
		// is 0.1, so a tenth of the remaining gap closes each step.
		if(follow)
			this.transform.position = Vector3.Lerp(transform.position, target.transform.position + offset, Time.fixedDeltaTime * followSpeed);
		
		if(lookAt) {
			// This aim point is the target's position plus its velocity, which is where the target
			// would be one second later. The up axis is the parent's forward when there is a
			// parent, and world up otherwise.
			if(lookatVelocity && targetRigidbody)
				this.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.transform.position - transform.position + targetRigidbody.velocity, transform.parent ? this.transform.parent.forward : Vector3.up), Time.fixedDeltaTime * lookSpeed);
			else  if(transform.parent) 
				this.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.transform.position - transform.position, this.transform.parent.forward), Time.fixedDeltaTime * lookSpeed);
			else
				this.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.transform.position - transform.position, Vector3.up), Time.fixedDeltaTime * lookSpeed);
		}

	}
	#endregion
}
