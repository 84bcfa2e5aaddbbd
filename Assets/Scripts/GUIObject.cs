using System;
using UnityEngine;

[Serializable]
public class GUIObject
{
	// The screens' reference units are those of a 960x640 screen.
	public const float REF_WIDTH = 960;
	public const float REF_HEIGHT = 640;

	public Rect rect;
	public float alpha = 1;
	public Texture tx;
	public string text;
	public GUIStyle style;
	public bool focused;
	private Rect place;
	private float xp = Screen.width / REF_WIDTH;
	private float yp = Screen.height / REF_HEIGHT;

	// With no style the string is a texture in Resources, with one it is a text button in that style.
	public GUIObject(string s, TextAnchor anchor, float x, float y, GUIStyle st)
	{
		style = st;
		if (st == null)
		{
			tx = (Texture)Resources.Load(s);
			setPlace(anchor, x, y, tx.width, tx.height);
		}
		else
		{
			text = s;
			setPlace(anchor, x, y, s.Length * 16 + 60, 60);
		}
	}

	public GUIObject(string s, TextAnchor anchor, float x, float y) : this(s, anchor, x, y, null)
	{
	}

	public GUIObject(Texture t, TextAnchor anchor, float x, float y, GUIStyle st)
	{
		tx = t;
		style = st;
		setPlace(anchor, x, y, t.width, t.height);
	}

	// An area where the 3D player shows through; it draws nothing, and the flag has no use in these screens.
	public GUIObject(TextAnchor anchor, float x, float y, float w, float h, bool flag)
	{
		setPlace(anchor, x, y, w, h);
	}

	// x and y are the offset from the anchor's side of the screen, in reference units.
	private void setPlace(TextAnchor anchor, float x, float y, float w, float h)
	{
		int col = (int)anchor % 3, row = (int)anchor / 3;
		x = col == 0 ? x : col == 1 ? (REF_WIDTH - w) / 2 + x : REF_WIDTH - w - x;
		y = row == 0 ? y : row == 1 ? (REF_HEIGHT - h) / 2 + y : REF_HEIGHT - h - y;
		rect = place = new Rect(x * xp, y * yp, w * xp, h * yp);
	}

	public virtual void draw()
	{
		drawRect(rect);
	}

	// Drawn with every side moved in by s reference units (out, when s is negative).
	public virtual void drawShrink(float s)
	{
		drawRect(new Rect(rect.x + s * xp, rect.y + s * yp, rect.width - 2 * s * xp, rect.height - 2 * s * yp));
	}

	private void drawRect(Rect r)
	{
		Color c = GUI.color;
		GUI.color = new Color(c.r, c.g, c.b, alpha);
		if (style != null) GUI.Label(r, text, style);
		else GUI.DrawTexture(r, tx);
		GUI.color = c;
	}

	// Clicked, or focused by a controller and O pressed, while the GUI is enabled.
	public virtual bool button()
	{
		Color c = GUI.color;
		GUI.color = new Color(c.r, c.g, c.b, alpha);
		bool clicked = style != null ? GUI.Button(rect, text, style) : GUI.Button(rect, tx);
		GUI.color = c;
		return (clicked || focused && CustomInputManager.GetButton("O")) && GUI.enabled;
	}

	public virtual void animAlpha(float a)
	{
		alpha = a;
	}

	// Slides in from the left side of the screen as v goes from 0 to 1.
	public virtual void animAppearLeft(float v)
	{
		rect.x = place.x - (place.x + place.width) * (1 - v);
	}

	public virtual void animAppearRight(float v)
	{
		rect.x = place.x + (Screen.width - place.x) * (1 - v);
	}

	public virtual void moveToTop(float x, float y)
	{
		rect.x = x;
		rect.y = y;
	}
}
