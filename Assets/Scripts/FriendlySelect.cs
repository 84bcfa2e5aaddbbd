/*
 * Menu screen choosing between kids mode and a normal friendly match. Both lead to team selection
 * and set the game state to CHOOSE_TEAM. A normal match goes first to controller selection when
 * joysticks are available.
 */
using System;

using UnityEngine;

[Serializable]
public class FriendlySelect : DefaultGUI {
	public GUIObject bg;

	public GUIObject bot_kids;
	public GUIObject bot_friendly;

	public override void CustomStart()
	{
		title = "Friendly match";
		has_bg = true;
		title_anim=true;

		//bandas
		bg = new GUIObject("newGUI/fons_tutorial",TextAnchor.MiddleCenter,0,0,null);//background
			
		bot_kids = new GUIObject("KIDS MODE",TextAnchor.MiddleCenter,0,-70, default_skin.GetStyle("homebutton"));
		bot_friendly = new GUIObject("FRIENDLY MATCH",TextAnchor.MiddleCenter,0,70, default_skin.GetStyle("homebutton"));
		
	}

	public override void CustomUpdate()
	{
	}

	public override void CustomGUI()
	{
		bg.draw();
		
		// Kids mode always uses touch for team 1, leaves team 2 without a controller, and sets the
		// KIDS control mode.
		if (bot_kids.button()) {
			GlobalData.controller_team1 = "touch";
			GlobalData.controller_team2 = string.Empty;
			GlobalData.Control = "KIDS";
			fireButtonAnim("kids", bot_kids.rect);
			jumpScene("select_team");
			GlobalData.state = GameState.CHOOSE_TEAM;
		}
		
		if (bot_friendly.button()) {
			fireButtonAnim("friendly", bot_friendly.rect);
			// Without joysticks, touch is assigned to team 1 and controller selection is skipped.
			if (joysticks_available) jumpScene("select_controler");
			else {
				GlobalData.controller_team1 = "touch";
				GlobalData.controller_team2 = string.Empty;
				jumpScene("select_team");
			}
			GlobalData.state = GameState.CHOOSE_TEAM;
		}

		if (botPrev.button()) goBack();
	}

	public override void goBack()
	{
		fireButtonAnim("prev", botPrev.rect);
		jumpScene("main_menu");
		GlobalData.state = GameState.MENU;
	}
}
