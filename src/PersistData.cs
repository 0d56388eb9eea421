/*
 * Holds a player selection that GameManager reads when a level starts. get returns the instance
 * set by the latest Awake.
 */
using UnityEngine;

public class PersistData : MonoBehaviour  {

	static PersistData instance;
	
	public static PersistData get {
		get { return instance; }
	}
	
	public int selectedPlayerIndex;
	public bool wasPlayerSelectedFromMenu;
	
	void Awake()
	{
		instance = this;
	}
	
}
