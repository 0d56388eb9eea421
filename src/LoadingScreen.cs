/*
 * Shows or hides a loading overlay by switching its GUIText, GUITexture and its own enabled flag
 * together, and exposes that flag as isLoading. Start attaches the object under Core and hides the
 * overlay.
 */
using UnityEngine;

[RequireComponent (typeof (GUITexture))]
[RequireComponent (typeof (GUIText))]
public class LoadingScreen : MonoBehaviour {
	static LoadingScreen Instance = null;
	
	void Awake() {
		Instance = this;
	}
	// Use this for initialization
	void Start () {
		Core.Attach(this);
		EndLoad();
	}

	public static bool isLoading {
		get {
			return Instance.enabled;
		}
		set {}
	}

	// Update is called once per frame
	void Update () {

	}
	
	/// <summary>
	/// Every static member here dereferences Instance, so a call made before any Awake has run
	/// throws a NullReferenceException.
	/// </summary>
	public static void StartLoad() {
		Instance.GetComponent<GUIText>().enabled = true;
		Instance.GetComponent<GUITexture>().enabled = true;
		Instance.enabled = true;
		text = "Loading... ";
	}
	
	public static void EndLoad() {
		Instance.GetComponent<GUIText>().enabled = false;
		Instance.GetComponent<GUITexture>().enabled = false;
		Instance.enabled = false;
		text = "Loading... ";
	}
	
	public static void SetText(string s) {
		Instance.GetComponent<GUIText>().text = s;
	}
	
	public static string text {
		get {
			return Instance.GetComponent<GUIText>().text;
		}
		
		set {
			Instance.GetComponent<GUIText>().text = value;
		}
	}
}
