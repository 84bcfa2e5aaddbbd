/*
 * Shows an upgrade prompt with background art, a logo, a bottom bar, skip and upgrade buttons, and
 * asks the mobile integration to show an interstitial. CustomStart hides the bar and buttons, then
 * starts iTween tweens whose callbacks fade them in. CustomGUI draws everything, handles presses
 * and writes the text through drawText.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Interstitial : DefaultGUI
{
	public GUIObject bg;
	public GUIObject logo;
	public GUIObject bar;
	public GUIObject rik;
	public GUIObject screen;
	public GUIObject bot_skip;
	public GUIObject bot_buy;
	
	public Rect r;
	public GUIStyle gs;

	public override void CustomStart()
	{
		has_bg = true;
		title_anim = true;
		
		bg = new GUIObject("newGUI/fons_tutorial", TextAnchor.MiddleCenter, 0, 0);
		logo = new GUIObject("newGUI/logo_striker_soccer", TextAnchor.UpperCenter, 0, -100);
		bar = new GUIObject("newGUI/fons_menu_bottom", TextAnchor.LowerLeft, -70, 17);
		rik = new GUIObject("newGUI/richard", TextAnchor.LowerRight, -40, -50);

		screen = new GUIObject("newGUI/screen_06", TextAnchor.MiddleCenter, 310, 80);	

		bot_skip = new GUIObject("SKIP", TextAnchor.LowerRight, 120, 24, default_skin.GetStyle("homebutton"));
		bot_buy = new GUIObject("UPGRADE", TextAnchor.LowerRight, 490, 24, default_skin.GetStyle("homebutton"));

		// These start at zero so the tweens below can raise them to 1.
		bot_skip.alpha = 0;
		bot_buy.alpha = 0;
		
		bar.alpha = 0;

		gs = new GUIStyle();
		gs.font = default_skin.font;
		gs.wordWrap = true;

		r = new Rect(0,0,10,10);
		
		iTween.ValueTo(this.gameObject, new Hashtable { { "from", 0f }, { "to", 1f }, { "onupdate", "startAnimUpdate" }, { "time", 1 }, { "delay", 0 }, { "easetype", "easeOutCubic" } });	
		// Skip fades in over one second after a four second delay, while the bar and upgrade
		// button start at once.
		iTween.ValueTo(this.gameObject, new Hashtable { { "from", 0f }, { "to", 1f }, { "onupdate", "startSkipUpdate" }, { "time", 1 }, { "delay", 4 }, { "easetype", "easeOutCubic" } });	
				
		back_button = "main_menu";

		
		// A non-empty message gets a line break so the heading drawn in CustomGUI begins on its
		// own line.
		if (GlobalData.interstitialMsg != string.Empty)
		GlobalData.interstitialMsg += "\n";
	
		mobileIntegration.showInterstitial();
	}
	
	public override void startAnimUpdate(float size)
	{
		bar.animAlpha(size);
		bot_buy.animAlpha(size);
		
		bar.animAppearLeft(size);
	}
	
	public virtual void startSkipUpdate(float size)
	{
		bot_skip.animAlpha(size);
	}
	
	public override void CustomUpdate()
	{
	}

	
	public override void CustomGUI()
	{
		bg.draw();
		logo.drawShrink(110);
		
		rik.alpha = 0.8f;
		rik.draw();
		
		
		bar.draw();
		


		// Skip acts only once its alpha passes 0.8, so it does nothing until its delayed fade-in
		// is well under way.
		if (bot_skip.button() && bot_skip.alpha > 0.8f)
		{
			fireButtonAnim("skip", bot_skip.rect);
			jumpScene(GlobalData.nextScene);
		}
		
		if (bot_buy.button())
		{
			fireButtonAnim("buy", bot_buy.rect);
			GlobalData.goToAppStore();
		}
		
		drawText (bg.rect.xMin+60*xp, bg.rect.yMin+40*yp, 700*xp, 300*yp, GlobalData.interstitialMsg + "UPGRADE THIS GAME AND YOU WILL GET:", Color.red, TextAnchor.UpperLeft);

		drawText(bg.rect.xMin+60*xp, bg.rect.yMin+100*yp, 700*xp, 300*yp, 
			"- infinite games\n" + 
			"- all the ads removed\n"+
			"- team editor unlocked\n" + 
			"- unlimited download of team sets\n" + 
			"- this screen removed\n\n", Color.black, TextAnchor.UpperLeft);
		
	}
	
	/// <summary>
	/// Each call overwrites the shared r and gs, so no extra Rect or GUIStyle is made per label.
	/// </summary>
	public virtual void drawText(float x,float y, float w, float h, string t, Color c, TextAnchor a)
	{
		r.xMin = x;
		r.yMin = y;
		r.xMax = x+w;
		r.yMax = y+h;
		
		gs.normal.textColor = c;
		gs.alignment = a;
		
		GUI.Label(r, t, gs);
	}
	public override void buttonUpdate(Rect r)
	{
		base.buttonUpdate(r);
		
		// The names checked here match those passed to fireButtonAnim in CustomGUI, so the pressed
		// button gets the animated rect.
		if (anim_button_name == "skip")
			bot_skip.rect=r;
		else if (anim_button_name == "buy")
			bot_buy.rect=r;
		
	}
}
