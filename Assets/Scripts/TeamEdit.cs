/*
 * Edits one team's kit and name on screen, working on the static Team in TeamEdit.teamedit, which
 * must be set before this scene starts. CustomStart builds a GUISelect for the shirt style and for
 * each of four colours, starting from the team's stored values. Whenever a selector changes,
 * CustomGUI writes the selections back to the team, has TextureGen build a crest texture and a kit
 * texture, puts the kit on the player mesh and saves all teams.
 */
using UnityEngine;

[System.Serializable]
public class TeamEdit : DefaultGUI {

	
	private GUIObject player;
	private GUIObject escudo;
	
	private GUIObject bg;
	private Rect input_rect;
	
	public GUISelect shirt_type;
	public GUISelect col_base;
	public GUISelect col_overlay;
	public GUISelect col_pants;
	public GUISelect col_dorsal;
	
	public GameObject textgenobj;
	public TextureGen textgen;
	
	public Transform mesh;
	
	[System.NonSerialized]
	public static Team teamedit;
	
	private bool redraw=true;
	
	/// <summary>
	/// Parallel to color_codes: the label at an index names the hex colour at the same index.
	/// </summary>
	private string[] color_types=new string[]{
		"White", "Black", "Red", "Dark Red", "Maroon", "Dark Green", "Light Green", "Spring bud", "Dark Blue", "Blue", "Light Blue", "Yellow", "Dark yellow", "Orange", "Pink", "Magenta", "Purple", "Cyan", "Brown"
	};
	private string[] color_codes=new string[]{
		"FFFFFF", "000000", "FF0000", "7d001b", "a00035", "007F00", "1e9d00", "00ff12", "002973", "005ba1", "5fb9ff", "fffc00", "ffd200", "ff9000", "f99799", "8c00cd", "49008f", "66FFFF", "993300"
	};
	
	
	/// <summary>
	/// Needs textgenobj to carry a TextureGen and a scene object "player 1" with a child
	/// "player_normal_mesh". The colour selectors sit 60*yp apart, from gui_back.yMin+410*yp
	/// downward.
	/// </summary>
	public override void CustomStart(){
		textgen=textgenobj.GetComponent<TextureGen>();
		
		GameObject player1=GameObject.Find("player 1");
		mesh=player1.transform.Find("player_normal_mesh");
		
		bg=new GUIObject("newGUI/fondo_grupos",TextAnchor.MiddleCenter,0,0,null);
		
		player=new GUIObject(TextAnchor.MiddleRight,90,0,300,600,false);
		
		Rect gui_back=new Rect(-64*xp/2,Screen.height/2-420*yp,1024*xp,840*yp);
		
		input_rect=new Rect(50*xp,gui_back.yMin+230*yp,500*xp,50*yp);
		
		shirt_type=new GUISelect(new Rect(50*xp,gui_back.yMin+350*yp,500*xp,220*yp),
			new string[]{"Plain", "Vert.Lines", "Horiz.Lines", "Wide Vert.", "Diag.Line", "Wide Horiz.", "Sleeves", "Half", "Diagonal", "Top Lines"},
			teamedit.shirt_type,
			"Shirt style");
		
		col_base=new GUISelect(new Rect(50*xp,gui_back.yMin+410*yp,500*xp,220*yp),
			color_types,
			findColorIndex(teamedit.col_base),
			"Base color");
		
		col_overlay=new GUISelect(new Rect(50*xp,gui_back.yMin+470*yp,500*xp,220*yp),
			color_types,
			findColorIndex(teamedit.col_overlay),
			"Overlay color");
		
		col_pants=new GUISelect(new Rect(50*xp,gui_back.yMin+530*yp,500*xp,220*yp),
			color_types,
			findColorIndex(teamedit.col_pants),
			"Pants color");
		
		col_dorsal=new GUISelect(new Rect(50*xp,gui_back.yMin+590*yp,500*xp,220*yp),
			color_types,
			findColorIndex(teamedit.col_dorsal),
			"Number color");
		
		
		escudo=new GUIObject(teamedit.getEscut(),TextAnchor.MiddleRight,90,0,null);
		
		title=teamedit.name;
		has_bg=true;
		title_anim=true;
	}
	
	public override void CustomUpdate(){
		
	}
	
	/// <summary>
	/// Left-pads the code with zeros to six characters and matches it case-insensitively, so "ff"
	/// becomes "0000ff" and matches index 9. Null, empty or unknown codes give 0.
	/// </summary>
	public virtual int findColorIndex(string col){
		if(col==null || col==string.Empty) return 0;
		int i=0;
		int max=6-col.Length;
		for(i=0;i<max;i++)
			col="0"+col;
		for(i=0;i<color_codes.Length && color_codes[i].ToUpper()!=col.ToUpper();i++);
		return (i>=color_codes.Length)?0:i;
	}
	
	
	
	public override void CustomGUI(){
		bg.draw();
		
		// redraw starts true, so the first frame writes the initial selections back and builds the
		// textures before anything is drawn.
		if(redraw){
			teamedit.shirt_type=shirt_type.selectval;
			teamedit.col_base=color_codes[col_base.selectval];
			teamedit.col_overlay=color_codes[col_overlay.selectval];
			teamedit.col_pants=color_codes[col_pants.selectval];
			teamedit.col_dorsal=color_codes[col_dorsal.selectval];
			
			textgen.setColors(
				teamedit.shirt_type,
				teamedit.col_base,
				teamedit.col_overlay,
				teamedit.col_pants,
				teamedit.col_dorsal);
			// The crest is built and passed to setEscut before the kit texture is saved and put on
			// the mesh.
			Texture2D escut=textgen.saveTexture("escut_"+teamedit.id,true);
			escudo.tx=escut;
			textgen.setEscut(escut);
			
			teamedit.edited=true;
			XMLParser.saveTeams();
			
			mesh.renderer.material.mainTexture=textgen.saveTexture("team_"+teamedit.id,false);
			
			redraw=false;
		}
		escudo.drawShrink(-40);
		player.draw();
		
		// The name is edited on teamedit directly; it is saved only by a later redraw or by the
		// next button.
		teamedit.name=GUI.TextField(input_rect,teamedit.name,"textfield");
		
		// A selector that reports a change sets redraw, so the textures are rebuilt on the next
		// GUI pass.
		if(shirt_type.draw()) redraw=true;
		if(col_base.draw()) redraw=true;
		if(col_overlay.draw()) redraw=true;
		if(col_pants.draw()) redraw=true;
		if(col_dorsal.draw()) redraw=true;
		
		if(botNext.button()){
			saveTeamChanges();
			goBack();
		}
		if(botPrev.button()){ goBack(); }
		
	}
	
	public virtual void saveTeamChanges(){
		XMLParser.saveTeams();
	}
	
	public override void goBack(){
		fireButtonAnim("prev",botPrev.rect);
		jumpScene("select_team");
	}
	
	public override void buttonUpdate(Rect r){
		base.buttonUpdate(r);
	}
	
}
