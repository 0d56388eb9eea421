// A stand-in for the Unity engine, not the engine: GUI calls record what they draw in
// Host.drawn, and the GUI components only hold their values for the host to show.
namespace UnityEngine {
	public static class GUI {
		public static void Label(Rect position, string text, GUIStyle style) { Host.drawn.Add(text); }

		/// True in the frame in which the host first holds a name equal to the text.
		public static bool Button(Rect position, string text) {
			Host.drawn.Add("[" + text + "]");
			return Input.GetButtonDown(text);
		}

		public static void DrawTexture(Rect position, Texture2D image) { Host.drawn.Add("<" + image.name + ">"); }
	}

	public class GUIStyle {}

	public class GUITexture : Behaviour {
		public Color color;
		public Rect pixelInset;
	}

	public class GUIText : Behaviour {
		public string text = "";
		// A new GUIText uses the one default font, shared by all texts.
		public Font font = Font.builtin;
		public Material material;
		public TextAlignment alignment;
		public FontStyle fontStyle;
		public TextAnchor anchor;
		public int fontSize;
		public Vector2 pixelOffset;
	}

	public class Font : Object {
		internal static readonly Font builtin = new Font();
		public Material material = new Material();
	}

	public class Material : Object {
		public Color color;

		public Material() {}

		public Material(Material source) { color = source.color; }
	}

	public class Texture2D : Object {}

	public enum FontStyle { Normal }

	public enum TextAlignment { Center }

	public enum TextAnchor { LowerCenter }
}
