using System;
using System.Collections.Generic;
using UnityEngine;

/// Splash screen component. Used to display the logo upon fade-in and fade-out.

[RequireComponent ( typeof(GUITexture) )]
public class SplashScreen : MonoBehaviour {
	#region Variables
	[SerializeField] private Rect splashRect;
	
	/// <summary>
	/// Colour units changed per second. At 0.1, reaching an alpha of 0.5 from zero takes about 5
	/// seconds.
	/// </summary>
	[SerializeField] private float colorRate = .1f;
	
	public enum DismissTrigger {
		AnyKey,
		DoneLoading,
		AnyKeyDoneLoading,
		DoneFadeIn,
		Always,
		Never
	}
	
	public enum EffectType {
		ColorFade
	}
	
	private Color targetColor;
	/// <summary>
	/// Fraction of the shorter screen side that the square logo covers.
	/// </summary>
	private float percentage = 0.8f; // How much of the screen is covered
	
	private bool fading = false; // True while the splash screen is fading in or out.
	/// <summary>
	/// While true, the background alpha stays at 0.5. FadeOut clears it so the background fades
	/// with the logo.
	/// </summary>
	private bool opaque = false;
	
	private int fadeDirection = 0;
	
	[SerializeField] private GameObject background; // A grey texture that darkens the background.
	
	private List<System.Action> summonActions = new List<System.Action>();
	private List<System.Action> dismissActions = new List<System.Action>();
	
	private DismissTrigger dismissTrigger = DismissTrigger.Never;
	
	private delegate bool TriggerFunction();
	
	/// <summary>
	/// Timed has no entry here, so it can never be chosen as a trigger.
	/// </summary>
	private static Dictionary<DismissTrigger, TriggerFunction> triggerDictionary = new Dictionary<DismissTrigger, TriggerFunction> ()
{
		{ DismissTrigger.AnyKey,			AnyKey },
		{ DismissTrigger.DoneLoading,		DoneLoading },
		{ DismissTrigger.AnyKeyDoneLoading,	AnyKeyDoneLoading },
		{ DismissTrigger.Always,			Always },
		{ DismissTrigger.Never,				Never },
		{ DismissTrigger.DoneFadeIn,		DoneFadeIn }
	};
	#endregion
	
	static SplashScreen Instance;
	public static SplashScreen GetInstance() {
		return Instance;
	}
	
	#region Unity
	void Awake() {
		Instance = this;
	}

	void Start () {
		// Attach object
		Core.Attach(this);
		
		// Hide the splash screen until it is summoned
		enabled = false;

		// Starts fully clear so the first fade-in rises from zero.
		GetComponent<GUITexture>().color = Color.clear;
		opaque = true;
	}
	
	void Update () {
		
		// Check the dismiss trigger.
		if (triggerDictionary[dismissTrigger]()) {
			dismissTrigger = DismissTrigger.Never;
			FadeOut();
		}

		if (fading == true) {
			
			ChangeColor();

			// Summon
			if(fadeDirection == 1) {
				// 0.5 matches the alpha of targetColor in FadeIn, so this fires when the fade-in
				// finishes.
				if(GetComponent<GUITexture>().color.a >= 0.5f) {
					fading = false;
					
					fadeDirection = 0;
					
					// Actions run once and are then cleared. Actions added during this loop would
					// throw because the list changes while it is enumerated.
					foreach (System.Action action in summonActions) {
						action();
					}
					
					summonActions.Clear();
				}
			}
			// Dismiss
			else if (fadeDirection == -1) {
				// An exact zero test works because ChangeColor clamps alpha to the target of 0
				// with Max.
				if (this.GetComponent<GUITexture>().color.a == 0) {
					fading = false;
					
					// Disabled after fade-out, so Update and the trigger checks stop until the
					// next Summon.
					enabled = false;
					fadeDirection = 0;
					
					foreach (System.Action action in dismissActions) {
						action();
					}
					
					dismissActions.Clear();
				}
			}
		}
		
		ResizeTexture();
	}
	
	private void ResizeTexture() {
		int size = Mathf.Min(Screen.width, Screen.height);
		int sizeFinal = Mathf.CeilToInt(size * percentage);
		
		// A negative half-size inset centres the square on the viewport position (0.5, 0.5).
		// Example: an 800-pixel side gives 640 pixels and an offset of -320.
		int offset = Mathf.CeilToInt(-sizeFinal * 0.5f);
		
		splashRect = new Rect(offset, offset, sizeFinal, sizeFinal); 
		
		GetComponent<GUITexture>().pixelInset = splashRect;
		
		transform.position = new Vector3(0.5f, 0.5f, 0);
		GetComponent<GUITexture>().pixelInset = splashRect;
	}
	
	private void ChangeColor() {
		// Colour channels stay at zero when fadeDirection is 0, which blanks the texture.
		Color tempColor = new Color();
		
		Color colorNow = this.GetComponent<GUITexture>().color;
		Color backgroundColor = background.GetComponent<GUITexture>().color;
		
		// Fade out colors
		if(fadeDirection == -1) {
			// Fade-out only lowers the alpha target. The RGB targets stay at the fade-in value, so
			// the colour steps down to 0.5 grey.
			tempColor.r = Mathf.Max(targetColor.r, colorNow.r + (fadeDirection * Time.deltaTime * colorRate));
			tempColor.g = Mathf.Max(targetColor.g, colorNow.g + (fadeDirection * Time.deltaTime * colorRate));
			tempColor.b = Mathf.Max(targetColor.b, colorNow.b + (fadeDirection * Time.deltaTime * colorRate));
			tempColor.a = Mathf.Max(targetColor.a, colorNow.a + (fadeDirection * Time.deltaTime * colorRate));
		} else if (fadeDirection == 1) {
			tempColor.r = Mathf.Min(targetColor.r, colorNow.r + (fadeDirection * Time.deltaTime * colorRate));
			tempColor.g = Mathf.Min(targetColor.g, colorNow.g + (fadeDirection * Time.deltaTime * colorRate));
			tempColor.b = Mathf.Min(targetColor.b, colorNow.b + (fadeDirection * Time.deltaTime * colorRate));
			tempColor.a = Mathf.Min(targetColor.a, colorNow.a + (fadeDirection * Time.deltaTime * colorRate));
		}
		this.GetComponent<GUITexture>().color = tempColor;
		
		// This second color calculation handles the grey background behind the splash screen
		if (opaque) {
			// The background reads the fade channels of this texture through tempColor, so it must
			// be computed after them.
			backgroundColor.a = 0.5f;
		} else {
			backgroundColor.a = tempColor.a;
		}
		this.GetComponent<GUITexture>().color = tempColor;
		background.GetComponent<GUITexture>().color = backgroundColor;
	}
	#endregion

	#region Actions
	// Adds an Action to be completed after the splashscreen has been dismissed.

	public static void AddDismissAction(System.Action action) {
		if (action != null)
			Instance.dismissActions.Add(action);
	}// AddDismissAction
	
	public static void SetDismissTrigger(DismissTrigger trigger) {
		Instance.dismissTrigger = trigger;
	}
	
	public static void AddSummonAction(System.Action action) {
		if (action != null)
			Instance.summonActions.Add(action);
	}// AddSummonAction

	#endregion

	#region Mechanics
	
	// Call this to show the splash screen.
	public static void Summon() {
		FadeIn();
	}// Summon
	
	// Call this to hide the splash screen and call the actions.
	public static void Dismiss() {
		FadeOut();
	}// Dismiss
	
	// Start fading in.
	private static void FadeIn() {
		// 0.5 grey is the neutral tint for a GUITexture, so the image shows at its own colours.
		Instance.targetColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		Instance.fading = true;
		Instance.enabled = true;
		Instance.fadeDirection = 1;
	}
	
	// Start fading out.
	private static void FadeOut() {
		Instance.fading = true;
		Instance.targetColor.a = 0;
		// Fading needs the component enabled. A Dismiss call made before Summon would set the fade
		// but not run it.
		Instance.fadeDirection = -1;
		Instance.opaque = false;
	}
	
	public static void DefaultAction() {
	}
	#endregion

	#region Trigger Functions
	
	private static bool AnyKey() {
		return Input.anyKeyDown;
	}// AnyKey
	
	private static bool DoneLoading() {
		// Both the boot steps and the loading screen must have finished.
		return (!Core.isLoading && !LoadingScreen.isLoading);
	}// Has the initialization loading completed?
	
	private static bool AnyKeyDoneLoading() {
		return (Input.anyKeyDown && !Core.isLoading && !LoadingScreen.isLoading);
	}// Has the player pressed a key this frame AND initialization loading has completed?
	
	private static bool Timed() {
		return Input.anyKeyDown;
	}
	
	private static bool Always() {
		return true;
	}// TriggerFunction for DismissTrigger.Always
	
	private static bool Never() {
		return false;
	}// TriggerFunction for DismissTrigger.Never
	
	private static bool DoneFadeIn() {
		// Compares against the fade-in target alpha of 0.5, so this is true as soon as the fade-in
		// has completed.
		return (Instance.GetComponent<GUITexture>().color.a >= Instance.targetColor.a);
	}
	#endregion
}
