/*
 * Draws one label with a fresh style on each call, taking its colour from default_color, so
 * changing that static recolours later labels.
 */
using UnityEngine;

public class GuiStaticFunctions
{
	public static Color default_color = Color.white;

	public static void showLabel(float x, float y, float w, float h, int fontSize, string text, bool centered)
	{
		GUIStyle style = new GUIStyle();
		style.fontSize = fontSize;
		style.normal.textColor = default_color;
		style.alignment = centered ? TextAnchor.MiddleCenter : TextAnchor.MiddleLeft;
		GUI.Label(new Rect(x, y, w, h), text, style);
	}
}
