using UnityEngine;

// A piece of text that is to appear inside of a game world.

public class StatusReadout : MonoBehaviour 
{
    // Unity variables
    public GUIText textComp;
    public GameObject textObject;
	public bool setValues;
	public FontStyle fontStyle;
	
	public Vector2 offset = new Vector2(0.0f, 0.0f);
	
	// Text to display
	public string text = "Test";
	public Color color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
	public int size = 13;
	
	public float maxVisibilityDistance = 1000.0f;
	public Falloff falloffRate = Falloff.Linear;
	public TextAlignment textAlignment = TextAlignment.Center;
	public TextAnchor textAnchor = TextAnchor.LowerCenter;
	
    // Create a new gui text element, attach to object
    void Start() 
    {
		// Builds a fresh GUIText child on each Start, so Create must call Destroy first or the old
		// child is left behind.
		textObject = new GameObject("GUI Text");
		textObject.AddComponent<GUIText>();
		textObject.transform.parent = transform;
		textComp = textObject.GetComponent<GUIText>();
		// Relies on the default font of a new GUIText, and takes a copy of that font's material.
		textComp.material = new Material(textComp.font.material);
		
		textComp.alignment = textAlignment;
		textComp.fontStyle = fontStyle;
		textComp.anchor = textAnchor;
		
        SetText(text);
        SetColor(color);
		SetOffset(offset);
    }
    
    // Handles rendering of text element and keeps track of other properties
    void Update() 
    {
		if(textObject != null)
		{
			// GUIText positions are in viewport space, so the world position is converted every
			// frame.
			Vector3 screenPosition = Camera.main.WorldToViewportPoint(transform.position);
			textObject.transform.position = screenPosition;
			// A point behind the camera has a negative depth, and its text is hidden.
			textComp.enabled = screenPosition.z >= 0;
			
			float dist = Vector3.Distance(transform.position, Camera.main.transform.position);
			// Size is clamped to at least 1, so text shrinks with distance but never fully
			// disappears.
			int sizeMod = Mathf.Max(1, Mathf.RoundToInt(MathHelper.DoFalloff(falloffRate, dist, maxVisibilityDistance) * size));
			
			SetSize(sizeMod);
		}
		
		// Lets changes made in the inspector at runtime be pushed to the GUIText once.
		if (setValues)
		{
			SetText(text);
			SetColor(color);
			SetOffset(offset);
			
			setValues = false;
		}
    }
	
    // Set the text string to display
    public void SetText(string textIn) 
    {
        if (textComp != null) 
            textComp.text = textIn;
    }
	
    // Set the font size
    public void SetSize(int sizeIn) 
    {
        if (textComp != null) 
            textComp.fontSize = sizeIn;
    }
    
    // Set the text color
    public void SetColor(Color color) 
    {
        if (textComp != null) 
		{
            // Sets the colour on this text's own copy of the font material.
            textComp.material.color = color;
		}
    }
    
    // Set a pixel offset to move the text around the screen
    public void SetOffset(Vector2 offset) 
    {
        if (textComp != null) 
            textComp.pixelOffset = offset;
    }
    
    // Clean up the old GUIText and its source properly
    public void Destroy() 
    {
        if (textComp != null) 
        {
            // Destroys the component and then its object. The references are cleared so Update
            // skips the text until Create runs again.
            Object.Destroy(textComp);
            Object.Destroy(textObject);
            textObject = null;
            textComp = null;
        }
    }
	
    // Clean up and recreate the text
    public void Create() 
    {
        Destroy();
        // Calls Start directly to rebuild the text with the current field values.
        Start();
    } 
	
}
