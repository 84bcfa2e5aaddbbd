/*
 * Shows the pre-match screen with both teams' crests, kits and names. In Lite or OUYA builds it
 * gates the start of a match on a count of games left that refills by one every 1800 seconds.
 * CustomStart builds the layout, puts each team's texture on the two player meshes, and loads the
 * count, limit and last refill time from GlobalData and PlayerPrefs. CustomGUI draws the screen
 * and runs the refill countdown; when no games remain it opens an "out of games" popup, or on OUYA
 * asks InAppPayments for a purchase directly. CustomUpdate polls for an awarded purchase, adds the
 * games and opens a confirmation popup.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class MatchPreview : DefaultGUI
{
	public GUIObject logo;
	public GUIObject banda;
	public GUIObject bandera1;
	public GUIObject bandera2;
	public GUIObject player1;
	public Rect labelr;
	
	public GUIObject popup_bg;
	private bool popup_enabled = false;
	public Rect popup_title,popup_text;
	
	public GUIObject popup_cancel, popup_buy;
	
	private bool popup_purchase_enabled = false;
	private bool waiting_purchase = false;
	
	/// <summary>
	/// Local copy of the count shown on the badge; the countdown raises it and stores it under
	/// "GamesLeftNum", while the Next button reads the count from GlobalData instead.
	/// </summary>
	private int games_left_num;
	/// <summary>
	/// Once the count reaches this limit the badge shows "Full" and its countdown stops;
	/// CustomStart replaces it from PlayerPrefs, default 4.
	/// </summary>
	private int games_left_limit = 4;
	private string games_left_last_time = string.Empty;
	/// <summary>
	/// Time of the last refill, parsed from the saved "GamesLeftLastTime" text; the countdown
	/// measures 1800 seconds from it.
	/// </summary>
	private DateTime last_time;
	
	/// <summary>
	/// Time.time when a popup opened, used to ignore popup input during its first second.
	/// </summary>
	private float popup_time;
	public GUIObject popup_ok;
    public GUIObject games_left;

    public Rect games_left_num_rect;
    public Rect games_left_tit_rect;
    public Rect games_left_time_rect;
	
	public override void CustomStart()
    {
		// A rematch belongs to the cup flow: the cup flag is set here, Next leads to EUROCUP and
		// Prev to the cup tactics screen.
		if(GlobalData.state == GameState.REMATCH)
			GlobalData.is_eurocup = true;
		
        logo = new GUIObject("newGUI/logo_striker_soccer", TextAnchor.UpperCenter, 0, 12, null);
		banda = new GUIObject("newGUI/pastilla_tria_camisetas", TextAnchor.UpperCenter, 0, 250, null);
        bandera1 = new GUIObject(GlobalData.team1.getEscut(), TextAnchor.UpperLeft, 220, 280, null);
		bandera2 = new GUIObject(GlobalData.team2.getEscut(), TextAnchor.UpperRight, 220, 280, null);
		
		player1 = new GUIObject(TextAnchor.UpperLeft, -140, 40, 1200, 600, true);
		 
		// The scene's two player meshes take each team's kit texture.
		GameObject go = GameObject.Find("player 1/player_normal_mesh");
		go.renderer.material.mainTexture = GlobalData.team1.getTexture();
		
		go = GameObject.Find("player 2/player_normal_mesh");
		go.renderer.material.mainTexture = GlobalData.team2.getTexture();
		
		labelr = new Rect(0,banda.rect.yMin,Screen.width,banda.rect.height);
        has_bg = true;
        iTween.ValueTo(gameObject, new Hash { { "from", 0f }, { "to", 1f }, { "onupdate", "startAnimUpdate" }, { "time", 1 }, { "easetype", "easeOutCubic" } });
        back_button = "main_menu";
        buttons.Add(botNext);
        buttons.Add(botPrev);
		
		// --------------------------------------------------
		
		popup_bg = new GUIObject("newGUI/fondo_box", TextAnchor.MiddleCenter, 0, 0, null);
		popup_title = new Rect(160 * xp, 350 * yp + popup_bg.rect.yMin, 600 * xp, 40 * yp);
		popup_text = new Rect(160 * xp, 430 * yp + popup_bg.rect.yMin, 450 * xp, 40 * yp);
		
		// Popup buttons are placed in reference units: the popup's screen position is divided by
		// xp and yp and offset, so Cancel, OK and Get more sit in one row at the same height.
		popup_cancel = new GUIObject("Cancel", TextAnchor.UpperLeft, popup_bg.rect.x/xp + 320, popup_bg.rect.y/yp + 500, default_skin.GetStyle("buttontactic"));
		popup_buy = new GUIObject("Get more", TextAnchor.UpperLeft, popup_bg.rect.x/xp + 510, popup_bg.rect.y/yp + 500, default_skin.GetStyle("buttontactic"));
		
		popup_ok = new GUIObject("OK", TextAnchor.UpperLeft, popup_bg.rect.x/xp + 405, popup_bg.rect.y/yp + 500, default_skin.GetStyle("buttontactic"));
		
		games_left_num = GlobalData.getCurrentGamesLeft();
		games_left_limit = PlayerPrefs.GetInt("GamesLeftLimit", 4);
		games_left_last_time = PlayerPrefs.GetString("GamesLeftLastTime", string.Empty);
		last_time = DateTime.Parse(games_left_last_time);
		popup_enabled = false;
		popup_purchase_enabled = false;
		
		botPrev.alpha = 1; 
		botNext.alpha = 1;

        //Games left display
        games_left = new GUIObject("newGUI/games_left", TextAnchor.LowerRight, 20, 18, null);
        // Positions are fractions of the badge's width (over 287) and height (over 83), so the
        // number, title and timer areas scale with the badge.
        games_left_num_rect = new Rect(games_left.rect.x + (games_left.rect.width * 15 / 287), games_left.rect.y + (games_left.rect.height * 16 / 83), games_left.rect.width * 57 / 287, games_left.rect.height * 57 / 83);
        games_left_tit_rect = new Rect(games_left.rect.x + (games_left.rect.width * 86 / 287), games_left.rect.y + (games_left.rect.height * 20 / 83), games_left.rect.width * 138 / 287, games_left.rect.height * 24 / 83);
        games_left_time_rect = new Rect(games_left.rect.x + (games_left.rect.width * 86 / 287), games_left.rect.y + (games_left.rect.height * 47 / 83), games_left.rect.width * 138 / 287, games_left.rect.height * 24 / 83);
	}

    public override void startAnimUpdate(float size)
    {
        banda.animAppearLeft(size);
        bandera1.animAlpha(size);
        bandera2.animAlpha(size);
        banda.animAlpha(size);
    } 
	
    public override void CustomUpdate()
    {
		// A completed purchase arrives as a flag on InAppPayments. It is cleared after use so the
		// games are added once per award, and the refreshed count is read back from GlobalData.
		if (waiting_purchase && InAppPayments.extra_games_awarded){
			GlobalData.addGamesLeft();
			InAppPayments.extra_games_awarded = false;
			
			popup_time = Time.time;
			popup_purchase_enabled = true;
				
			games_left_num = GlobalData.getCurrentGamesLeft();
		}
    }
	
    public override void CustomGUI()
    {
		if (popup_enabled || popup_purchase_enabled) // is a popup enabled? then disable ALL GUI
			GUI.enabled = false;

		
		logo.draw();
        
		banda.draw();
        bandera1.draw();
        bandera2.draw();
        player1.draw ();
		
		GUI.Label(labelr, GlobalData.team1.name + "\nVS.\n" + GlobalData.team2.name, "centeredlabel");
		
        if (botPrev.button()) goBack();
		
		var minutes = 0;
		var seconds = 0.0;
		var nfloor = 0;
		
		if (GlobalData.isLite || GlobalData.isOUYA) {
			games_left.draw();
			
			GuiStaticFunctions.default_color = Color.black;
            GuiStaticFunctions.showLabel(games_left_num_rect.x, games_left_num_rect.y, games_left_num_rect.width, games_left_num_rect.height, 40, string.Empty + games_left_num, true);
            GuiStaticFunctions.showLabel(games_left_tit_rect.x, games_left_tit_rect.y, games_left_tit_rect.width, games_left_tit_rect.height, 20, "Games left", false);
			
			if (games_left_num >= games_left_limit)
                GuiStaticFunctions.showLabel(games_left_time_rect.x, games_left_time_rect.y, games_left_time_rect.width, games_left_time_rect.height, 20, "Full", true);
			else {
				// Worked countdown: 1000 seconds after last_time leaves 1800 − 1000 = 800, shown
				// as 13:20. When the wait has run out, one game is added, last_time restarts at
				// now and both are saved, so the display restarts at 30:00.
				seconds = DateTime.Now.Subtract(last_time).TotalSeconds;
					                
				seconds = 1800 - seconds;
				if(seconds <= 0){
					seconds = 1800;
					last_time = DateTime.Now;
					++games_left_num;
					games_left_last_time = last_time.ToString("yyyy-MM-dd H:mm:ss");
					
					// save it	
		            PlayerPrefs.SetInt("GamesLeftNum", games_left_num);
		            PlayerPrefs.SetString("GamesLeftLastTime", last_time.ToString("yyyy-MM-dd H:mm:ss"));
		            PlayerPrefs.Save();
				}
					
				minutes = (int)Mathf.Floor((float)(seconds / 60));
				seconds -= (minutes * 60);
				nfloor = (int)Mathf.Floor((float)seconds);
					
                // Minutes and seconds are zero-padded to two digits, so 5 minutes 7 seconds shows
                // "05:07".
                GuiStaticFunctions.showLabel(games_left_time_rect.x, games_left_time_rect.y, games_left_time_rect.width, games_left_time_rect.height, 20, (minutes >= 10 ? string.Empty : "0") + minutes + ":" + (nfloor >= 10 ? string.Empty : "0") + nfloor, true);
			}
		}
	
		// Next is ignored while a popup is open, in addition to being disabled through
		// GUI.enabled.
		if (botNext.button() && !popup_purchase_enabled && !popup_enabled) {
            fireButtonAnim("next", botNext.rect);
			
			// If gameisLite
            int games_left_val = GlobalData.getCurrentGamesLeft();
            // The gate uses GlobalData's count, not games_left_num, and applies only to Lite and
            // OUYA builds; other builds always go on.
            if (games_left_val <= 0 && (GlobalData.isLite || GlobalData.isOUYA))
            {
                // OUYA skips the popup and asks for the purchase at once; CustomUpdate picks up
                // the result through waiting_purchase.
                if (GlobalData.isOUYA)
                {
                    waiting_purchase = true;
                    InAppPayments.requestPurchase(InAppPayments.extra_games);
                }
                else
                {
                    popup_enabled = true;
                    popup_time = Time.time;
                }
            }
            else
            {
                // The state moves on only when the match starts, so Prev still works behind the popup.
                if (GlobalData.state == GameState.MATCHPREVIEW)
                {
                    GlobalData.state = GameState.PLAYMATCH;
                }
                else if(GlobalData.state == GameState.REMATCH)
                {
                    GlobalData.state = GameState.EUROCUP;
                }
                // Both paths start through the "tutorial" interstitial; from any other state the
                // state stays unchanged.
                GlobalData.goToInterstital("tutorial", string.Empty);
            }
        }
		
		// Re-enabled before the popups are drawn so their own buttons respond.
		GUI.enabled = true;
		// ---------- SHOW POPUP ----------
		if(popup_enabled){
			
			if(GlobalData.isLite || GlobalData.isOUYA){
				
				GUI.color = Color.white;
				Color t = GUI.color;
                t.a = .75f;
                GUI.color = t;
                GUI.DrawTexture(fullWindowRect, textoverlay);
		
                GUI.color = Color.white;
                popup_bg.draw();
                GUI.Label(popup_title,"No more games left","centeredlabelwhite");
			
				// Same countdown as on the badge, run here so the popup shows the time to the next
				// game.
				seconds = DateTime.Now.Subtract(last_time).TotalSeconds;
					                
				seconds = 1800 - seconds;
				if(seconds <= 0){
					seconds = 1800;
					last_time = DateTime.Now;
					++games_left_num;
					games_left_last_time = last_time.ToString("yyyy-MM-dd H:mm:ss");
					
					// save it	
		            PlayerPrefs.SetInt("GamesLeftNum", games_left_num);
		            PlayerPrefs.SetString("GamesLeftLastTime", last_time.ToString("yyyy-MM-dd H:mm:ss"));
		            PlayerPrefs.Save();
				}
					
				minutes = (int)Mathf.Floor((float)(seconds / 60));
				seconds -= (minutes * 60);
				nfloor = (int)Mathf.Floor((float)seconds);
					
				GUI.Label(popup_text,"Time to next game:  " + (minutes >= 10 ? string.Empty : "0") + minutes + ":" + (nfloor >= 10 ? string.Empty : "0") + nfloor, "centeredlabel");
                	
			    // The button or controller A for either of two players closes the popup; O starts
			    // a purchase.
			    if(popup_cancel.button() || CustomInputManager.GetButton("A",0) || CustomInputManager.GetButton("A",1))
					if(Time.time - popup_time > 1) // ignore input during the first second after the popup opens
						popup_enabled = false;
			
			    if(popup_buy.button() || CustomInputManager.GetButton("O",0) || CustomInputManager.GetButton("O",1))
					if(Time.time - popup_time > 1){
						popup_enabled = false;
						waiting_purchase = true;
						InAppPayments.requestPurchase(InAppPayments.extra_games);
					}
			}
		}		
		
		if(popup_purchase_enabled){
			
			if(GlobalData.isLite || GlobalData.isOUYA){
				
				GUI.color = Color.white;
				Color t2 = GUI.color;
                t2.a = .75f;
                GUI.color = t2;
                GUI.DrawTexture(fullWindowRect, textoverlay);
		
                GUI.color = Color.white;
                popup_bg.draw();
                GUI.Label(popup_title,"Purchase complete!","centeredlabelwhite");
			
				GUI.Label(popup_text,"Great! You can play now!", "centeredlabel");
			    // Any of the confirm inputs dismisses the confirmation once its first second has
			    // passed.
			    if(popup_ok.button() || CustomInputManager.GetButton("O",0) || CustomInputManager.GetButton("O",1) || CustomInputManager.GetButton("A",0) || CustomInputManager.GetButton("A",1))
					if(Time.time - popup_time > 1) // ignore input during the first second after the popup opens
						popup_purchase_enabled = false;
			}
		}
    } 
	

    public override void goBack()
    {
        fireButtonAnim("prev", botPrev.rect);
        // Prev leads back to tactics selection, the cup variant for a rematch; other states only
        // play the animation.
        if (GlobalData.state == GameState.MATCHPREVIEW)
        {
            jumpScene("select_tactic");
            GlobalData.state = GameState.SELECTTACTIC;
        }
		else if(GlobalData.state == GameState.REMATCH)
		{
			jumpScene("select_tactic");
			GlobalData.state = GameState.SELECTTACTICEUROCUP;
		}
        
    }

}
