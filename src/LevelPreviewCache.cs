using UnityEngine;
using System.Collections.Generic;

public class LevelPreviewCache : MonoBehaviour {
	public List<Texture2D> cache = new List<Texture2D>();

	static LevelPreviewCache Instance = null;
	
	/// <summary>
	/// Awake normally sets Instance. If none has run yet, the first LevelPreviewCache found in the
	/// scene is cached and returned.
	/// </summary>
	public static LevelPreviewCache GetInstance() {
		if(Instance == null) 
			Instance = (LevelPreviewCache)FindObjectOfType(typeof(LevelPreviewCache));

		return Instance;
	}
	
	void Awake() {
		Instance = this;
	}
}
