/*
 * Menu screen that links to downloading team sets, editing your own set and sharing it online. The
 * share flow is a small state machine in start_upload: 0 shows the menu, 1 shows a popup asking
 * for a username and a set name, and 2 shows a wait screen while the uploadTeams coroutine posts
 * the saved teams file. Sharing is offered only when every team loaded at start is marked edited.
 * The username is remembered in PlayerPrefs so the popup is prefilled on the next visit.
 */
using System.Collections;
using System;
using System.Text.RegularExpressions;
using UnityEngine;

[Serializable]
public class CustomizeTeams : DefaultGUI
{
	public GUIObject bg;
	//remote teams
	public GUIObject bot_download;
	public GUIObject bot_share;
	public GUIObject bot_edit;

	/// <summary>
	/// Share flow state: 0 idle, 1 popup open, 2 upload running. Any nonzero value greys out the
	/// menu buttons.
	/// </summary>
	public int start_upload;

	public GUIObject popup_bg;
	public GUIObject popup_ok;
	public GUIObject popup_cancel;

	public Rect input_rect;
	public Rect input_rect2;//nombre team [editable]

	public Rect alias;
	public Rect teamset;

	public Rect rq;

	public string input_name;

	public string input_name2;

	public Rect fulls;
	public Texture tex;

	public Team[] teams;

	/// <summary>
	/// True only if every team from XMLParser.loadTeams has its edited flag set. When false, the
	/// share button stays disabled.
	/// </summary>
	public bool edited;


	public CustomizeTeams()
	{
		edited = true;
	}

	public override void CustomStart()
	{
		edited = true;
		teams = XMLParser.loadTeams();

		// The first unedited team clears the flag and ends the scan. An empty team array leaves it
		// true.
		for (int i = 0; i < teams.Length; i++) {
			if (!teams [i].edited) {
				edited = false;
				break;
			}
		}

	 	input_name = string.Empty;
		start_upload = 0;

		title = "Customize teams";
		has_bg = true;
		title_anim = true;


		//bandas
		bg = new GUIObject("newGUI/fons_tutorial", TextAnchor.MiddleCenter, 0, 0, null);//background

		popup_bg = new GUIObject("newGUI/fondo_box", TextAnchor.MiddleCenter, 0, 0, null);//background

		bot_download = new GUIObject("DOWNLOAD TEAM SETS", TextAnchor.MiddleCenter , 0, -110, default_skin.GetStyle("homebutton"));
		bot_edit = new GUIObject("EDIT YOUR TEAM SET", TextAnchor.MiddleCenter, 0, 0, default_skin.GetStyle("homebutton"));
		bot_share = new GUIObject("SHARE YOUR TEAM SET", TextAnchor.MiddleCenter, 0, 110, default_skin.GetStyle("homebutton"));

		// popup_bg.rect is in screen pixels, so it is divided by xp and yp to get back to the
		// unscaled offsets the other GUIObject constructors take.
		popup_cancel = new GUIObject("Cancel", TextAnchor.UpperLeft, (popup_bg.rect.x/xp)+420, (popup_bg.rect.y/yp)+535, default_skin.GetStyle("buttontactic"));
		popup_ok = new GUIObject("OK", TextAnchor.UpperLeft, (popup_bg.rect.x/xp)+605, (popup_bg.rect.y/yp)+535, default_skin.GetStyle("buttontactic"));

		// These rects are already scaled: each offset from the popup corner is multiplied by xp or
		// yp.
		input_rect = new Rect (popup_bg.rect.x + 380 * xp, popup_bg.rect.y + 410 * yp, 450 * xp, 50 * yp);
		input_rect2 = new Rect (popup_bg.rect.x + 380 * xp, popup_bg.rect.y + 470 * yp, 450 * xp, 50 * yp);

		alias = new Rect (input_rect.x - 180 * xp, input_rect.y, 450 * xp, 50 * yp);
		teamset = new Rect (input_rect2.x - 180 * xp, input_rect2.y, 450 * xp, 50 * yp);

		rq = new Rect(popup_bg.rect.xMin + 170 * xp, popup_bg.rect.yMin + 348 * yp, 510 * xp, 40 * yp);

		fulls = new Rect(0, 0, Screen.width, Screen.height); //pantalla completa
		
		// Prefills the field with the name saved by the last upload. If none is stored, it is
		// empty.
		input_name = PlayerPrefs.GetString("UserName", string.Empty);	//Si no existe es el string default
		
	}


	public override void CustomUpdate()
	{

	}

	public override void CustomGUI()
	{
		bg.draw();

		// While the popup or upload screen is up, download and edit cannot be pressed underneath
		// it.
		if (start_upload > 0) GUI.enabled = false;

		if (bot_download.button()) {
			CustomTeamsList.page = 0;
			CustomTeamsList.order = 0;

			jumpScene("custom_teams_list");
		}


		if (bot_edit.button()) {
			// Without the editor unlocked, the button starts the in-app purchase instead of
			// opening the editor.
			if (GlobalData.isEditorOpen) {
				jumpScene("select_team");
				GlobalData.state = GameState.TEAM_CUSTOMIZE;
			} else {
				InAppPayments.requestPurchase(InAppPayments.team_editor);
			}
		}

		// Share is disabled both during the share flow and when some team is not yet edited.
		if (start_upload > 0 || !edited) GUI.enabled = false;

		// NO ANDROID - MARKETAPPS
		if (bot_share.button()) {
			start_upload = 1;
		}
		// FIN NO ANDROID-MARKETAPPS
		
		GUI.enabled = true;
		// Dims the whole screen with tex at 0.7 alpha, then restores full alpha so the popup draws
		// opaque.
		if (start_upload == 1) {
			Color col = GUI.color;
			col.a = 0.7f;
			GUI.color = col;
			GUI.DrawTexture(fulls, tex, ScaleMode.StretchToFill);
			//popup
			col = GUI.color;
			col.a = 1;
			GUI.color = col;
			popup_bg.alpha = 1;
			popup_bg.draw();

			// Cleaning runs every frame on what is typed. For example, "Joe_Smith!!" becomes
			// "JoeSmith", cut to at most 10 characters (22 for the set name).
			input_name = cleanText(GUI.TextField(input_rect, input_name, "textfield"),10);//10 chars maxim
			input_name2 = cleanText(GUI.TextField(input_rect2, input_name2, "textfield"),22);

			GUI.Label(rq,"Share your current team set online?","leftlabelwhite");

			GUI.Label(alias, "Username", "leftlabelblack");
			GUI.Label(teamset, "Team set name", "leftlabelblack");

			// OK stays disabled until both fields are nonempty after cleaning.
			if (input_name.Length == 0 || input_name2.Length == 0) GUI.enabled = false;

			if (popup_ok.button()) {
				// The state moves to 2 before the coroutine starts, so the popup is not drawn on
				// the next frame and OK cannot start a second upload.
				start_upload = 2;
				StartCoroutine(uploadTeams());
			}	
			GUI.enabled = true;
			if (popup_cancel.button()) start_upload = 0;

		} else if (start_upload == 2) {
			Color col = GUI.color;
			col.a = 0.7f;
			GUI.color = col;
			GUI.DrawTexture(fulls, tex, ScaleMode.StretchToFill);
			//popup
			col = GUI.color;
			col.a = 1;
			GUI.color = col;
			bg.alpha = 1;
			bg.draw();
			GUI.Label(fulls,"Uploading, please wait...","centeredlabel");
		}

		// Back is drawn in every state, including during an upload.
		if (botPrev.button()) goBack();
	}

	//NO ANDROID - MARKETAPPS
	public virtual IEnumerator uploadTeams()
	{
		// Stops .NET from sending an Expect: 100-continue header and waiting for the server's
		// go-ahead before the body.
		System.Net.ServicePointManager.Expect100Continue = false;

		// Saved before sending, so the name is kept even if the upload does not succeed.
		PlayerPrefs.SetString("UserName", input_name);
		PlayerPrefs.Save();

		
		WWWForm form = new WWWForm ();
		form.AddField("id_user", "0");

		form.AddField("nickname", input_name);

		form.AddField("score", "0"); //no l'usem
		form.AddField("name", input_name2);

		// Sends the full text of the saved teams file as the data field.
		string data = System.IO.File.ReadAllText(Application.persistentDataPath + "/countries.xml");
		
		form.AddField("data", data);
		

		WWW upload = new WWW("http://www.teamsets.example/striker_soccer_euro/new_team_set.php", form);
		
		// Only completion is awaited; the response and any error are not inspected, and the state
		// returns to 0 either way.
		while (!upload.isDone) {	yield return upload; }

		start_upload = 0;
	}
	// FIN NO ANDROID-MARKETAPPS

	public virtual string cleanText(string str, int max)
	{
		// Keeps only ASCII letters, digits, spaces and hyphens. The trailing "-" in the class is a
		// literal.
		Regex rgx = new Regex("[^a-zA-Z0-9 -]");
		str = rgx.Replace(str, string.Empty);
		// Truncation happens after filtering, so max counts only the kept characters.
		if (str.Length > max) str = str.Substring(0, max);

		return str;
	}

	public override void buttonUpdate(Rect r)
	{
		base.buttonUpdate(r);
	}

	
	public override void goBack()
	{
		fireButtonAnim("prev", botPrev.rect);
		jumpScene("main_menu");
		GlobalData.state = GameState.MENU;
	}
}
