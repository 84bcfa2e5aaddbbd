/*
 * Shows the match options screen: a difficulty selector and a match-length selector, plus a
 * competition-type selector only when a new league is being created. CustomStart reads the saved
 * choices from PlayerPrefs and lays the selectors out below the bar. CustomGUI draws them each
 * frame and, on Next, routes by GlobalData.state; goBack does the same for Prev. Outside league
 * creation the choices are written back through saveState. For a new league they go to
 * GlobalData.currenteurocup and the random-competition flag instead, and are not written to
 * PlayerPrefs.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class MatchOptions : DefaultGUI
{
    public GUIObject bar;
    public Rect rtitle;
    public GUISelect dificultat;
    public GUISelect duracion;
    public GUISelect tipo;
    public override void CustomStart()
    {
        has_bg = true;
        title = "Options";
        title_anim = true;
        bar = new GUIObject("newGUI/fondo_box", TextAnchor.MiddleCenter, 0, 0, null);
        // The title row sits 350 reference units below the bar's top edge, with every size scaled
        // by xp and yp like the selectors.
        rtitle = new Rect(160 * xp, 350 * yp + bar.rect.yMin, 600 * xp, 40 * yp);
        // Saved values are indices into the option arrays below; with nothing saved, difficulty
        // starts at 0 ("easy") and length at 1 ("5 min").
        int difficulty = PlayerPrefs.GetInt("DifficultyLevel", 0);
        int duration = PlayerPrefs.GetInt("Duration", 1);
        // Layout offsets in reference units, scaled by yp below the bar top. A new league lifts
        // difficulty and length and adds a third row at 530 for competition type; otherwise
        // tipoy stays 0 and tipo is never drawn.
        float dificultaty = 430, duraciony = 500, tipoy = 0;
        if (GlobalData.state == GameState.CREATENEWLEAGUE)
        {
            dificultaty = 410; duraciony = 470; tipoy = 530;
        }
        dificultat = new GUISelect(new Rect(220 * xp, bar.rect.yMin + dificultaty * yp, 500 * xp, 220 * yp), new string[] { "easy", "medium", "hard" }, difficulty, "Difficulty");
        duracion = new GUISelect(new Rect(220 * xp, bar.rect.yMin + duraciony * yp, 500 * xp, 220 * yp), new string[] { "3 min", "5 min", "10 min", "15 min" }, duration, "Match length");
        // tipo always starts at index 0, "Official", rather than a saved value.
        tipo = new GUISelect(new Rect(220 * xp, bar.rect.yMin + tipoy * yp, 500 * xp, 220 * yp), new string[] { "Official", "Random" }, 0, "Competition type");
        // Tweens a value from 0 to 1 over one second with an ease-out curve, calling
        // startAnimUpdate on each step so the bar fades in.
        iTween.ValueTo(gameObject, new Hash { { "from", 0f }, { "to", 1f }, { "onupdate", "startAnimUpdate" }, { "time", 1 }, { "easetype", "easeOutCubic" } });
        back_button = "main_menu";
        // tipo's arrows are registered only when it is drawn, for a new league.
        buttons.Add(botNext); buttons.Add(dificultat.bnext); buttons.Add(dificultat.bprev); buttons.Add(duracion.bnext); buttons.Add(duracion.bprev); buttons.Add(botPrev);
        if (GlobalData.state == GameState.CREATENEWLEAGUE) { buttons.Add(tipo.bnext); buttons.Add(tipo.bprev); }
    }
    public override void startAnimUpdate(float size)
    {
        bar.animAlpha(size);
    }
    public override void CustomUpdate()
    {

    }
    public override void CustomGUI()
    {
        bar.draw();


        GUI.Label(rtitle, "Options", "centeredlabelwhite");

        dificultat.draw();
        duracion.draw();
        if (GlobalData.state == GameState.CREATENEWLEAGUE)
            tipo.draw();
        if (botPrev.button()) goBack();
        // Next leads on by state: select_tactic from match data, main_menu from an in-game visit,
        // and group_list for a new league. Any other state only plays the button animation.
        if (botNext.button())
        {
            fireButtonAnim("next", botNext.rect);
            if (GlobalData.state == GameState.SELECTMATCHDATA)
            {
                jumpScene("select_tactic");
                saveState();
                GlobalData.state = GameState.SELECTTACTIC;
            }
            else if (GlobalData.state == GameState.GAME)
            {
                jumpScene("main_menu");
                saveState();
                GlobalData.state = GameState.MAINMENU;
            }
            else if (GlobalData.state == GameState.CREATENEWLEAGUE)
            {
                jumpScene("group_list");
                GlobalData.currenteurocup.dificultad = dificultat.selectval;
                GlobalData.currenteurocup.tiempo_partidos = duracion.selectval;
                // Index 1 of tipo is "Random", so only that choice makes the competition random.
                GlobalData.setCompetitionRandom(tipo.selectval == 1);
                GlobalData.state = GameState.GROUPLIST;
            }
        }
    }
    public override void goBack()
    {
        fireButtonAnim("prev", botPrev.rect);
        // Prev returns to team selection for a single match or a league; league creation goes to
        // the league's own team-selection state. From in-game the choices are saved before going
        // to the main menu.
        if (GlobalData.state == GameState.SELECTMATCHDATA)
        {
            jumpScene("select_team");
            GlobalData.state = GameState.SELECTTEAM;
        }
        else if (GlobalData.state == GameState.GAME)
        {
            jumpScene("main_menu");
            saveState();
            GlobalData.state = GameState.MAINMENU;
        }
        else if (GlobalData.state == GameState.CREATENEWLEAGUE)
        {
            jumpScene("select_team");
            GlobalData.state = GameState.SELECTTEAMEUROCUP;
        }
    }

    /// <summary>
    /// Stores both indices in PlayerPrefs, so the next CustomStart preselects them, and passes them
    /// to GlobalData.
    /// </summary>
    public virtual void saveState()
    {
        PlayerPrefs.SetInt("DifficultyLevel", dificultat.selectval);
        PlayerPrefs.SetInt("Duration", duracion.selectval);
        PlayerPrefs.Save();
        GlobalData.setDifficult(dificultat.selectval);
        GlobalData.setDuration(duracion.selectval);
    }
}
