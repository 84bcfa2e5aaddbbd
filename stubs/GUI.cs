// Stand-in for the Unity engine's immediate GUI: it draws nothing, it records what OnGUI drew and answers clicks.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum ScaleMode { StretchToFill }

	public class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public class Font
	{
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public Font font;
		public bool wordWrap;
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();

		// The engine turns a style's name into that style of the current skin.
		public static implicit operator GUIStyle(string name)
		{
			return GUI.skin.GetStyle(name);
		}
	}

	public class GUISkin
	{
		public Font font = new Font();
		private Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		public GUIStyle GetStyle(string name)
		{
			if (!styles.ContainsKey(name)) styles[name] = new GUIStyle { font = font };
			return styles[name];
		}
	}

	public class GUI
	{
		public static bool enabled = true;
		public static Color color = Color.white;
		public static GUISkin skin = new GUISkin();
		// What OnGUI drew this frame, a line an item, as the example's show prints it.
		public static List<string> drawn = new List<string>();
		private static Rect field;

		private static void Draw(string kind, string text, Rect r)
		{
			drawn.Add(kind + " " + text + " " + (int)r.x + " " + (int)r.y + " " + (int)r.width + " " + (int)r.height + (enabled ? string.Empty : " disabled"));
		}

		private static string Quote(string text)
		{
			return "\"" + text.Replace("\n", "\\n") + "\"";
		}

		// The click of this frame goes to the first enabled control under it.
		private static bool Hit(Rect r)
		{
			if (!enabled || !Input.click || !r.Contains(Input.clickX, Input.clickY)) return false;
			Input.click = false;
			return true;
		}

		public static void Label(Rect r, string text, GUIStyle style)
		{
			Draw("label", Quote(text), r);
		}

		public static bool Button(Rect r, string text, GUIStyle style)
		{
			Draw("button", Quote(text), r);
			return Hit(r);
		}

		public static bool Button(Rect r, Texture image)
		{
			Draw("button", Quote(image == null ? string.Empty : image.name), r);
			return Hit(r);
		}

		public static string TextField(Rect r, string text, GUIStyle style)
		{
			if (Hit(r)) field = r;
			if (enabled && field.Equals(r) && Input.typed != null) text = Input.typed;
			Draw("field", Quote(text), r);
			return text;
		}

		public static void DrawTexture(Rect r, Texture image, ScaleMode mode)
		{
			if (image != null) Draw("texture", image.name, r);
		}

		public static void DrawTexture(Rect r, Texture image)
		{
			DrawTexture(r, image, ScaleMode.StretchToFill);
		}
	}
}
