/*
 * Draws the knockout bracket of the current cup: four matches from fases[1], two from fases[2] and
 * the final from fases[3], each shown inside its own box by showPartido. While drawing,
 * showPartido records any unplayed match involving the player's team in currentPartido. The Next
 * button reads it to set up that match, or ends the round when there is none. Once the cup phase
 * reaches 5, Next checks the final to choose between the win scene and the main menu.
 */
using UnityEngine;
using System;

[Serializable]
public class FinalsGames : DefaultGUI {
	public GUIObject bg;
	
	public GUIObject boxq1;
	public GUIObject boxq2;
	public GUIObject boxq3;
	public GUIObject boxq4;
	public GUIObject boxs1;
	public GUIObject boxs2;
	public GUIObject boxf;

	public Team[] teams;

	public Rect titq;
	public Rect tits;
	public Rect titf; //roundname

	public Rect rq;		//result1
	public Rect rs;		//result2
	public Rect rf;		//result3

	public GUIObject [] guiteamsgames;

	/// <summary>
	/// Size passed to drawShrink for the team crests; also used to offset each crest left of and
	/// above its row.
	/// </summary>
	private float shrink;

	public FinalsGames ()
	{
		shrink = 45;
	}

	public override void CustomStart()
	{
		GlobalData.is_eurocup = true;
		// Cleared on entry so Next only acts on a match that showPartido found while drawing this
		// screen.
		currentPartido = null;

		// Team slots in each match (equipo1, equipo2) index both this array and guiteamsgames.
		teams = XMLParser.loadTeams( "" + GlobalData.currenteurocup.id);

		//bandas
		bg = new GUIObject("newGUI/fondo_grupos",TextAnchor.MiddleCenter,0,0,null);//background

		boxq1 = new GUIObject("newGUI/pastilla_qualifying01",TextAnchor.MiddleCenter,-250,-150,null);//pastilla1
		boxq2 = new GUIObject("newGUI/pastilla_qualifying02",TextAnchor.MiddleCenter,-250,  -40,null);//pastilla2
		boxq3 = new GUIObject("newGUI/pastilla_qualifying02",TextAnchor.MiddleCenter,-250,  100,null);//pastilla2
		boxq4 = new GUIObject("newGUI/pastilla_qualifying02",TextAnchor.MiddleCenter,-250,  190,null);//pastilla2
		boxs1 = new GUIObject("newGUI/pastilla_qualifying01",TextAnchor.MiddleCenter, 70,-100,null);//pastilla1
		boxs2 = new GUIObject("newGUI/pastilla_qualifying02",TextAnchor.MiddleCenter, 70, 140,null);//pastilla2
		boxf = new GUIObject("newGUI/pastilla_qualifying01",TextAnchor.MiddleCenter, 220, 30,null);//pastilla1


		titq = new Rect(boxq1.rect.xMin + 20*xp, boxq1.rect.yMin + 1*yp, 310*xp, 40*yp);
		tits = new Rect(boxs1.rect.xMin + 20*xp, boxs1.rect.yMin + 1*yp, 310*xp, 40*yp);
		titf = new Rect(boxf.rect.xMin + 20*xp,  boxf.rect.yMin  + 1*yp, 310*xp, 40*yp);


		rq = new Rect(boxq1.rect.xMin + 60*xp, boxq1.rect.yMin + 48*yp, 310 * xp, 40 * yp);

		// One crest object per team, at the same index as teams.
		guiteamsgames = new GUIObject[teams.Length];
		for (int i = 0; i < teams.Length; i++) {
			guiteamsgames[i] = new GUIObject(teams[i].getEscut(), TextAnchor.UpperLeft,0,0,null);
		}


		title = "Qualifying games";
		has_bg = true;
		title_anim=true;
		back_button = "main_menu";

		buttons.Add(botPrev);
		buttons.Add(botNext);

	}


	public override void startAnimUpdate(float size)
	{
		bg.animAlpha(size);
		boxq1.animAlpha(size);
		boxq2.animAlpha(size);
		boxq3.animAlpha(size);
		boxq4.animAlpha(size);
		boxs1.animAlpha(size);
		boxs2.animAlpha(size);
		boxf.animAlpha(size);
	
		botPrev.animAppearLeft(size);
		botPrev.animAlpha(size);
		botNext.animAppearRight(size);
		botNext.animAlpha(size);
	
	}

	public override void CustomUpdate()
	{
	}
	
	private Partido currentPartido;

	public virtual void showPartido(Partido p, Rect r, float extra)
	{

		// A -1 in either slot means the pairing is not decided yet, so the box stays empty.
		if (p.equipo1 < 0 || p.equipo2 < 0) return;	//not completed

		// Several unplayed matches could involve the player's team; the last one drawn in
		// CustomGUI order (quarters, semis, final) is kept.
		if (p.jugado != 1) { //aun no jugado
			if (p.equipo1 == GlobalData.currenteurocup.equipo || p.equipo2 == GlobalData.currenteurocup.equipo) currentPartido = p;
		}
		// Row for the first team: 60 units right of the box edge and extra below its top. Boxes
		// with a title strip get 42*yp, the others 2*yp.
		Rect r2 = new Rect(r.xMin + 60*xp, r.yMin + extra, r.width, 40*yp);
		

		// Crest x is r.xMin - 35*xp with shrink at 45, and y is 45*yp above the row.
		guiteamsgames[p.equipo1].moveToTop (r.xMin - ( shrink - 10) * xp, r2.yMin - shrink * yp );
		guiteamsgames[p.equipo1].drawShrink (shrink);
		// The player's team is drawn in white, every other team in black.
		GUI.Label(r2, teams[p.equipo1].name, GlobalData.currenteurocup.equipo != p.equipo1 ? "leftlabelblack" : "leftlabelwhite");
		
		r2.xMin = r.xMin + 275*xp;
		// Shows "-" until the match is played, then the goal count.
		GUI.Label(r2, p.jugado != 1 ? "-" : ""+p.goles1, GlobalData.currenteurocup.equipo != p.equipo1 ? "leftlabelblack" : "leftlabelwhite");
		
		
		r2.xMin = r.xMin + 60*xp;
		r2.xMax = r.xMax;
		// The second team's row sits 40 units lower.
		r2.yMin = r2.yMin + 40*yp;
		// yMax moves with yMin so the row keeps its 40-unit height.
		r2.yMax = r2.yMax + 40*yp;

		guiteamsgames[p.equipo2].moveToTop (r.xMin - ( shrink - 10) * xp, r2.yMin - shrink * yp );
		guiteamsgames[p.equipo2].drawShrink (shrink);
		GUI.Label(r2, teams[p.equipo2].name, GlobalData.currenteurocup.equipo != p.equipo2 ? "leftlabelblack" : "leftlabelwhite");
		
		r2.xMin = r.xMin + 275*xp;
		GUI.Label(r2, p.jugado != 1 ? "-" : ""+p.goles2, GlobalData.currenteurocup.equipo != p.equipo2 ? "leftlabelblack" : "leftlabelwhite");
		
	}

	public override void CustomGUI()
	{
		bg.draw();
		
		boxq1.draw();
		boxq2.draw();
		boxq3.draw();
		boxq4.draw();
		boxs1.draw();
		boxs2.draw();
		boxf.draw();
		
		// Phase names are indexed one above the fases entries drawn below: names 2 to 4 label
		// fases 1 to 3.
		GUI.Label(titq, Eurocup.fase_names[2], "leftlabelwhite");
		GUI.Label(tits, Eurocup.fase_names[3], "leftlabelwhite");
		GUI.Label(titf, Eurocup.fase_names[4], "leftlabelwhite");
		
		showPartido(GlobalData.currenteurocup.fases[1].partidos[0], boxq1.rect, 42 * yp);
		showPartido(GlobalData.currenteurocup.fases[1].partidos[1], boxq2.rect, 2 * yp);
		showPartido(GlobalData.currenteurocup.fases[1].partidos[2], boxq3.rect, 2 * yp);
		showPartido(GlobalData.currenteurocup.fases[1].partidos[3], boxq4.rect, 2 * yp);
		showPartido(GlobalData.currenteurocup.fases[2].partidos[0], boxs1.rect, 42 * yp);
		showPartido(GlobalData.currenteurocup.fases[2].partidos[1], boxs2.rect, 2 * yp);
		showPartido(GlobalData.currenteurocup.fases[3].partidos[0], boxf.rect, 42 * yp);
		
		if (botPrev.button()) goBack();
		if (botNext.button()) {
			fireButtonAnim("next", botNext.rect);
			
			if (GlobalData.currenteurocup.fase < 5) { //estamos en fase acontinuar o jugar
				if (currentPartido != null) {
					// The player's team always becomes team1 and the opponent team2, whichever
					// slot each holds in the match.
					if (currentPartido.equipo1 == GlobalData.currenteurocup.equipo) {
						GlobalData.team1 = teams[currentPartido.equipo1];
						GlobalData.team2 = teams[currentPartido.equipo2];
					} else {
						GlobalData.team2 = teams[currentPartido.equipo1];
						GlobalData.team1 = teams[currentPartido.equipo2];
					}
					GlobalData.TacticTeam1 = "newTactics/" + GlobalData.team2.tactic;

					// Difficulty is the opponent's level plus the cup difficulty minus 1, clamped
					// to 0 to 2. For example, level 2 with difficulty 2 gives 3, clamped to 2;
					// level 0 with difficulty 0 gives -1, clamped to 0.
					int a = GlobalData.team2.level + GlobalData.currenteurocup.dificultad - 1;
					if (a > 2) a = 2;
					if (a < 0) a = 0;
					GlobalData.setDifficult(a);

					GlobalData.setDuration(GlobalData.currenteurocup.tiempo_partidos);

					//vamos a seleccionar tactica
					GlobalData.state = GameState.TACTIC_SELECT_TEAM;
					jumpScene("select_tactic");

				} else {
					// No unplayed match for the player's team was found, so the end-of-match
					// handling runs instead.
					GlobalData.state = GameState.END_MATCH;
					GlobalData.EndMatch(); //ir al final
				}
			} else { // hay que ir a youwin o al menu principal

				Partido final = GlobalData.currenteurocup.fases[3].partidos[0];
				// The player wins the final by scoring more goals, or on a draw when
				// ganador_penaltis names their slot (1 or 2).
				if ((final.equipo1 == GlobalData.currenteurocup.equipo && (final.goles1 > final.goles2 || (final.goles1 == final.goles2 && final.ganador_penaltis == 1))) 
				    || (final.equipo2 == GlobalData.currenteurocup.equipo && (final.goles2 > final.goles1 || (final.goles1 == final.goles2 && final.ganador_penaltis == 2)))) {
					GlobalData.state = GameState.MENU;
					jumpScene("youwinLevel");
				} else {
					GlobalData.state = GameState.MENU;
					jumpScene ("main_menu");
				}
			}
		}
		
			                                  
	}
	
	public override void goBack()
	{
		fireButtonAnim("prev", botPrev.rect);
		jumpScene("create_competition");
		GlobalData.state = GameState.EUROSELECT;
	}
}
