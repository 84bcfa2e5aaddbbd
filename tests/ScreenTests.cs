/*
 * Drives single game screens and checks where each one sends the player and what it stores. Before
 * each test, Play.NewGame gives it a new temporary data folder and a fresh console capture, and
 * resets several globals. A test then loads a screen with Play.Start, clicks drawn items or runs
 * Program.Run commands, and reads Application.loadedLevelName, GlobalData, PlayerPrefs and the
 * lines the store and ad stubs print. Store replies are faked by setting mobileIntegration.state
 * and sku between waits, and a local HttpListener set as the proxy catches the share upload.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using UnityEngine;
using Xunit;

public class ScreenTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this reset runs before every one; the tests
	/// share static state and run one at a time.
	/// </summary>
	public ScreenTests()
	{
		Play.NewGame();
	}

	[Fact]
	public void CustomizeTeams_downloads_asks_for_the_editor_and_shares_an_edited_set()
	{
		// Set away from 0 so that the check below shows the download button resetting the page.
		CustomTeamsList.page = 3;
		Play.Start("CustomizeTeams");
		Play.Click("button \"DOWNLOAD TEAM SETS\"");
		Assert.Equal("custom_teams_list", Application.loadedLevelName);
		Assert.Equal(0, CustomTeamsList.page);

		Play.Start("CustomizeTeams");
		Play.Click("button \"EDIT YOUR TEAM SET\"");
		Assert.Contains("store: team_editor asked for", Play.output.ToString());
		// This is the same level as after the first click, so the unpaid editor purchase loaded no
		// other screen.
		Assert.Equal("custom_teams_list", Application.loadedLevelName);
		// Sharing is disabled at this point; the next lines mark every saved team edited before
		// sharing is tried.
		Assert.EndsWith("disabled", Play.Drawn("button \"SHARE YOUR TEAM SET\""));

		foreach (Team t in XMLParser.loadTeams()) t.edited = true;
		XMLParser.saveTeams();
		Play.Start("CustomizeTeams");
		Play.Click("button \"SHARE YOUR TEAM SET\"");
		Play.Click("field");
		// Traced through the check at the end: the underscore, é and ! are dropped, which leaves
		// AnaPrezLopez, and that is cut to ten characters, AnaPrezLop.
		Program.Run("type Ana_Pérez!Lopez");
		Assert.EndsWith("disabled", Play.Drawn("button \"OK\""));
		Play.Click("field", 1);
		Program.Run("type My set!");

		HttpListener server = new HttpListener();
		server.Prefixes.Add("http://*:18765/");
		server.Start();
		// Routes the WWW stub's HttpClient through the listener above, so the share POST arrives
		// on port 18765 whatever URL the game posts to.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:18765");
		var request = server.GetContextAsync();
		Play.Click("button \"OK\"");
		Assert.True(request.Wait(10000));
		var form = HttpUtility.ParseQueryString(new StreamReader(request.Result.Request.InputStream).ReadToEnd());
		// Closing the response completes the stub's request task, so isDone turns true and the
		// following wait lets the screen finish the upload.
		request.Result.Response.Close();
		server.Stop();
		Program.Run("wait 1");
		Assert.Equal("AnaPrezLop", form["nickname"]);
		Assert.Equal("My set", form["name"]);
		Assert.Equal(File.ReadAllText(Application.persistentDataPath + "/countries.xml"), form["data"]);
		Assert.DoesNotContain(GUI.drawn, d => d.Contains("Uploading"));
		Assert.Equal("AnaPrezLop", PlayerPrefs.GetString("UserName", string.Empty));
	}

	[Fact]
	public void FinalsGames_plays_the_players_match_with_the_first_team()
	{
		Play.Start("FinalsGames", "cup 0 2 2 1", "match 1 0 4 0");
		float y1 = float.Parse(Play.Drawn("label \"Netherlands\"").Split(' ')[3]);
		float y2 = float.Parse(Play.Drawn("label \"Poland\"").Split(' ')[3]);
		// Field 3 of a drawn label is its y, after the kind, the quoted name and the x; rows 40
		// apart scale by 720/640 to 45, compared to whole units.
		Assert.Equal(40 * 720 / 640f, y2 - y1, 0);
		Play.Click("button \"newGUI/bot_next\"");
		Assert.Equal("select_tactic", Application.loadedLevelName);
		Assert.Equal("Poland", GlobalData.team1.name);
		Assert.Equal("Netherlands", GlobalData.team2.name);
		Assert.Equal("newTactics/433", GlobalData.TacticTeam1);
		Assert.Equal(2, GlobalData.difficulty);
		Assert.Equal(5, GlobalData.duration);
	}

	[Fact]
	public void FinalsGames_keeps_an_easy_match_at_the_lowest_difficulty()
	{
		Play.Start("FinalsGames", "cup 0 4 0 0", "match 3 0 0 10");
		Play.Click("button \"newGUI/bot_next\"");
		Assert.Equal(0, GlobalData.difficulty);
	}

	[Theory]
	[InlineData("match 3 0 0 4 2 1", "youwinLevel")]
	[InlineData("match 3 0 4 0 1 1 2", "youwinLevel")]
	[InlineData("match 3 0 0 4 1 1 2", "main_menu")]
	[InlineData("match 3 0 4 0 2 1", "main_menu")]
	public void FinalsGames_past_the_final_goes_by_goals_then_penalties(string final, string level)
	{
		Play.Start("FinalsGames", "cup 0 5", final);
		Play.Click("button \"newGUI/bot_next\"");
		Assert.Equal(level, Application.loadedLevelName);
	}

	[Theory]
	[InlineData("KIDS MODE", "", "select_team")]
	[InlineData("FRIENDLY MATCH", "", "select_team")]
	[InlineData("FRIENDLY MATCH", "joystick", "select_controler")]
	public void FriendlySelect_goes_to_the_team_or_controller_choice(string button, string setup, string level)
	{
		Play.Start("FriendlySelect");
		// Only the row with a setup command runs one; NewGame cleared Input.joysticks, so the
		// other rows start with no controller names.
		if (setup != string.Empty) Program.Run(setup);
		Play.Click("button \"" + button + "\"");
		Assert.Equal(level, Application.loadedLevelName);
		Assert.Equal(GameState.CHOOSE_TEAM, GlobalData.state);
	}

	[Fact]
	public void InAppPayments_awards_only_what_the_store_says_is_paid()
	{
		Play.Start("CustomizeTeams");
		Play.Click("button \"EDIT YOUR TEAM SET\"");
		// The store stub has answered cancelled, so after the wait the editor is still shut.
		Program.Run("wait 1.5");
		Assert.False(GlobalData.isEditorOpen);

		// A paid answer can come only from the test setting the stub's state and sku.
		mobileIntegration.state = InAppPayments.STATE_COMPLETE_OK;
		mobileIntegration.sku = "team_editor";
		Program.Run("wait 1.5");
		Assert.True(GlobalData.isEditorOpen);

		mobileIntegration.state = InAppPayments.STATE_COMPLETE_RESTORE;
		// A restore reports its products as a JSON array in the sku, as the stub's own restore
		// does with an empty one.
		mobileIntegration.sku = "[\"5_extra_games\"]";
		Program.Run("wait 1.5");
		Assert.True(InAppPayments.extra_games_awarded);
	}

	[Fact]
	public void Interstitial_skips_only_after_its_fade_and_upgrades_in_the_store()
	{
		GlobalData.nextScene = "tutorial";
		Play.Start("Interstitial");
		// Clicked before the fade ends, so no level loads and the name stays the empty one that
		// NewGame set.
		Play.Click("button \"SKIP\"");
		Assert.Equal(string.Empty, Application.loadedLevelName);
		Play.Click("button \"UPGRADE\"");
		Assert.Contains("url market://", Play.output.ToString());
		Program.Run("wait 5");
		Play.Click("button \"SKIP\"");
		Assert.Equal("tutorial", Application.loadedLevelName);
	}

	[Fact]
	public void MatchOptions_saves_a_match_and_sets_a_new_league_with_a_controller()
	{
		Play.Start("MatchOptions", "state SELECTMATCHDATA");
		Play.Click("button \"newGUI/arrow_right\"");
		Play.Click("button \"newGUI/bot_next\"");
		Assert.Equal("select_tactic", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("DifficultyLevel", 0));
		Assert.Equal(5, GlobalData.duration);

		Play.Start("MatchOptions", "state CREATENEWLEAGUE", "cup 0 1", "joystick", "axis X 1", "axis X -1", "press O");
		Assert.True(Play.Shows("label \"Random\""));
		Play.Click("button \"newGUI/arrow_right\"");
		Play.Click("button \"newGUI/bot_next\"");
		Assert.Equal("group_list", Application.loadedLevelName);
		Assert.Equal(2, GlobalData.currenteurocup.dificultad);
		Assert.True(GlobalData.competitionRandom);
	}

	/// <summary>
	/// Writes the games count and a last-refill stamp minutes_ago in the past, then saves;
	/// GamesLeft(0, 10) stamps ten minutes before now.
	/// </summary>
	private static void GamesLeft(int games, double minutes_ago)
	{
		PlayerPrefs.SetInt("GamesLeftNum", games);
		PlayerPrefs.SetString("GamesLeftLastTime", DateTime.Now.AddMinutes(-minutes_ago).ToString("yyyy-MM-dd H:mm:ss"));
		PlayerPrefs.Save();
	}

	[Fact]
	public void MatchPreview_plays_while_games_are_left()
	{
		Play.Start("MatchPreview", "state MATCHPREVIEW", "teams 0 1");
		Play.Click("button \"newGUI/bot_next\"");
		Assert.Equal("interstitial", Application.loadedLevelName);
		Assert.Equal("tutorial", GlobalData.nextScene);
		Assert.Equal(GameState.PLAYMATCH, GlobalData.state);
	}

	// The popup of a player with no games left, the next one due in 20 minutes.
	private static void NoGamesLeft()
	{
		GamesLeft(0, 10);
		Play.Start("MatchPreview", "state MATCHPREVIEW", "teams 0 1");
		Play.Click("button \"newGUI/bot_next\"");
	}

	[Fact]
	public void MatchPreview_without_games_shows_the_countdown_and_still_goes_back()
	{
		NoGamesLeft();
		// A few seconds into the 20 minutes left, the countdown shows 19:50 to 19:59, which is
		// matched by its first digits.
		Assert.True(Play.Shows("label \"Time to next game:  19:5"));
		Program.Run("wait 1.5");
		Play.Click("button \"Cancel\"");
		Play.Click("button \"newGUI/bot_prev\"");
		Assert.Equal("select_tactic", Application.loadedLevelName);
		Assert.Equal(GameState.SELECTTACTIC, GlobalData.state);
	}

	[Fact]
	public void MatchPreview_refills_a_game_every_30_minutes()
	{
		// Stamped 31 minutes ago with no games, which refills exactly one game and rewrites the
		// stamp to about now.
		GamesLeft(0, 31);
		Play.Start("MatchPreview", "state MATCHPREVIEW", "teams 0 1");
		Assert.StartsWith("label \"1\"", Play.Drawn("label \"1\""));
		Assert.Equal(1, PlayerPrefs.GetInt("GamesLeftNum", 0));
		Assert.True(DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("GamesLeftLastTime", string.Empty)) < TimeSpan.FromMinutes(1));
	}

	[Fact]
	public void MatchPreview_completes_a_purchase_of_games()
	{
		NoGamesLeft();
		Program.Run("wait 1.5");
		Play.Click("button \"Get more\"");
		Assert.Contains("store: 5_extra_games asked for", Play.output.ToString());
		mobileIntegration.state = InAppPayments.STATE_COMPLETE_OK;
		mobileIntegration.sku = "5_extra_games";
		Program.Run("wait 1.5");
		Assert.True(Play.Shows("label \"Purchase complete!\""));
		Assert.Equal(4, GlobalData.getCurrentGamesLeft());
	}

	[Fact]
	public void TeamEdit_saves_a_changed_colour_and_name_and_paints_the_kit()
	{
		Play.Start("TeamEdit", "edit 2");
		Play.Click("field");
		Program.Run("type Rusia");
		// The second right arrow is the one that changes the base colour, here to a00035.
		Play.Click("button \"newGUI/arrow_right\"", 1);
		Play.Click("button \"newGUI/bot_next\"");
		Assert.Equal("select_team", Application.loadedLevelName);
		Team team = XMLParser.loadTeams()[2];
		Assert.True(team.edited);
		Assert.Equal("Rusia", team.name);
		Assert.Equal("a00035", team.col_base);
		Texture2D kit = (Texture2D)team.getTexture();
		// a00035 traced to the kit: r is 0xa0, that is 160/255, g is 0, b is 0x35, that is 53/255,
		// and alpha is 1 from the Color default; (2, 30) counts rows from the bottom.
		Assert.Equal(new Color(0xa0 / 255f, 0, 0x35 / 255f), kit.GetPixel(2, 30));
	}

	[Theory]
	[InlineData("7d001b", 3)]
	[InlineData("7F00", 5)]
	[InlineData("123456", 0)]
	public void TeamEdit_finds_a_colour_by_its_code(string code, int index)
	{
		// Runs on a bare TeamEdit with no screen loaded; the codes come in either case and in four
		// or six digits.
		Assert.Equal(index, new TeamEdit().findColorIndex(code));
	}

	[Fact]
	public void Tutorial_starts_a_stadium_only_after_half_a_second()
	{
		// Loaded without Play.Start, so no wait has passed when the first click lands, and nothing
		// starts.
		Program.Load("Tutorial");
		Program.Run("click 5 5");
		Assert.Equal(string.Empty, Application.loadedLevelName);
		Program.Run("wait 1");
		Program.Run("click 5 5");
		Assert.EndsWith("StadiumLevel", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("press O")]
	[InlineData("wait 9")]
	public void CameraPreview_stops_on_input_or_after_8_seconds(string command)
	{
		Play.Start("CameraPreview");
		Program.Run("wait 1");
		Assert.True(Program.screen.animation.isPlaying);
		Program.Run(command);
		Assert.False(Program.screen.animation.isPlaying || Program.screen.active);
	}

	[Fact]
	public void FlurryInterstitial_asks_for_one_video_ad()
	{
		Play.Start("FlurryInterstitial");
		Program.Run("wait 1");
		// Exactly one captured line may start with this, so a second ad request fails the test.
		Assert.Single(Play.output.ToString().Split('\n'), l => l.StartsWith("ad: video ad"));
	}
}
