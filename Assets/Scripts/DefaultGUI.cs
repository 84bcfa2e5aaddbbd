/*
 * Base for the menu screens. Start sets the pixel scale and shared art, Update moves controller
 * focus through buttons and handles Escape, and OnGUI draws the background and title. Each of the
 * three calls a Custom hook that subclasses fill in. The tweens report back by message name to
 * startAnimUpdate and buttonUpdate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DefaultGUI : MonoBehaviour
{
	public string title;
	public bool has_bg;
	public bool title_anim;
	public string back_button;
	// The buttons that a controller reaches, in the order its axes move through them.
	public List<GUIObject> buttons = new List<GUIObject>();
	public GUIObject botPrev;
	public GUIObject botNext;
	public GUISkin default_skin;
	public float xp;
	public float yp;
	public bool joysticks_available;
	public float diffTime;
	public string anim_button_name;
	public Texture textoverlay;
	public Texture background;
	public Rect fullWindowRect;

	private float start_time;
	/// <summary>
	/// -1 means nothing is focused, so the first axis move focuses buttons[0] in either direction.
	/// </summary>
	private int focus = -1;

	public virtual void Start()
	{
		// REF_WIDTH is a float, so a screen 1280 pixels wide gives xp 1.333 rather than an integer
		// quotient.
		xp = Screen.width / GUIObject.REF_WIDTH;
		yp = Screen.height / GUIObject.REF_HEIGHT;
		fullWindowRect = new Rect(0, 0, Screen.width, Screen.height);
		textoverlay = (Texture)Resources.Load("newGUI/overlay");
		background = (Texture)Resources.Load("newGUI/background");
		botPrev = new GUIObject("newGUI/bot_prev", TextAnchor.LowerLeft, 10, 10, null);
		botNext = new GUIObject("newGUI/bot_next", TextAnchor.LowerRight, 10, 10, null);
		start_time = Time.time;
		CustomStart();
		iTween.ValueTo(gameObject, new Hashtable { { "from", 0f }, { "to", 1f }, { "onupdate", "startAnimUpdate" }, { "time", 1 }, { "easetype", "easeOutCubic" } });
	}

	public virtual void Update()
	{
		diffTime = Time.time - start_time;
		joysticks_available = Input.GetJoystickNames().Length > 0;
		// Right or down moves the focus on, left or up back.
		int move = Math.Sign(CustomInputManager.GetAxis("X") - CustomInputManager.GetAxis("Y"));
		if (move != 0 && buttons.Count > 0)
		{
			// With 3 buttons and focus 0, moving back gives (0 - 1 + 3) % 3 = 2; adding Count
			// keeps the sum non-negative.
			focus = focus < 0 ? 0 : (focus + move + buttons.Count) % buttons.Count;
			for (int i = 0; i < buttons.Count; i++) buttons[i].focused = i == focus;
		}
		if (Input.GetKeyDown(KeyCode.Escape) && back_button != string.Empty) jumpScene(back_button);
		CustomUpdate();
	}

	public virtual void OnGUI()
	{
		GUI.skin = default_skin;
		if (has_bg) GUI.DrawTexture(fullWindowRect, background);
		if (title != string.Empty)
		{
			// The title slides in from the right over the first second: on a screen 1280 wide, at
			// 0.25 s it sits 960 pixels over.
			float slide = title_anim ? Math.Max(1 - diffTime, 0) * Screen.width : 0;
			GUI.Label(new Rect(slide, 10 * yp, Screen.width, 60 * yp), title, "title");
		}
		CustomGUI();
	}

	public virtual void CustomStart() { }

	public virtual void CustomUpdate() { }

	public virtual void CustomGUI() { }

	public virtual void startAnimUpdate(float size) { }

	public virtual void goBack() { }

	// The pressed button grows and settles back on its place.
	public virtual void fireButtonAnim(string name, Rect r)
	{
		anim_button_name = name;
		// The button starts 10 reference units larger on each side: r (100, 100, 40, 40) at scale
		// 1 begins as (90, 90, 60, 60).
		Rect from = new Rect(r.x - 10 * xp, r.y - 10 * yp, r.width + 20 * xp, r.height + 20 * yp);
		iTween.ValueTo(gameObject, new Hashtable { { "from", from }, { "to", r }, { "onupdate", "buttonUpdate" }, { "time", 0.3f }, { "easetype", "easeOutCubic" } });
	}

	public virtual void buttonUpdate(Rect r)
	{
		// Any other name runs the tween without moving anything.
		if (anim_button_name == "prev") botPrev.rect = r;
		else if (anim_button_name == "next") botNext.rect = r;
	}

	public virtual void jumpScene(string scene)
	{
		Application.LoadLevel(scene);
	}

	public virtual bool navigateAny()
	{
		return CustomInputManager.GetButton("O") || CustomInputManager.GetButton("A") || CustomInputManager.GetAxis("X") != 0 || CustomInputManager.GetAxis("Y") != 0;
	}

	public virtual void showOUYAButton(float x, float y, string button)
	{
		GUI.DrawTexture(new Rect(x, y, 40 * xp, 40 * yp), (Texture)Resources.Load("newGUI/ouya_" + button));
	}
}
