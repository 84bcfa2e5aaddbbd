using System;
using UnityEngine;

public class GlobalData
{
	// This build's flags: the lite version, not for OUYA nor for the Chinese stores.
	public const bool isLite = true;
	public const bool isOUYA = false;
	public const bool isChinos = false;

	public static GameState state = GameState.MENU;
	public static bool isEditorOpen = false;
	public static bool is_eurocup = false;
	public static Eurocup currenteurocup;
	public static Team team1;
	public static Team team2;
	public static string TacticTeam1 = string.Empty;
	public static string controller_team1 = string.Empty;
	public static string controller_team2 = string.Empty;
	public static string Control = string.Empty;
	public static string interstitialMsg = string.Empty;
	public static string nextScene = string.Empty;

	public static int difficulty;
	public static int duration;
	public static bool competitionRandom;

	// The options' indexes: easy, medium, hard; 3, 5, 10 and 15 minutes.
	public static void setDifficult(int index)
	{
		difficulty = index;
	}

	public static void setDuration(int index)
	{
		duration = new int[] { 3, 5, 10, 15 }[index];
	}

	public static void setCompetitionRandom(bool random)
	{
		competitionRandom = random;
	}

	public static void EndMatch()
	{
		is_eurocup = false;
		Application.LoadLevel("main_menu");
	}

	// The lite build's games: the limit to start with, and the time from which the next one is counted.
	public static int getCurrentGamesLeft()
	{
		if (!PlayerPrefs.HasKey("GamesLeftNum"))
		{
			PlayerPrefs.SetInt("GamesLeftNum", PlayerPrefs.GetInt("GamesLeftLimit", 4));
			PlayerPrefs.SetString("GamesLeftLastTime", DateTime.Now.ToString("yyyy-MM-dd H:mm:ss"));
			PlayerPrefs.Save();
		}
		return PlayerPrefs.GetInt("GamesLeftNum", 0);
	}

	// The extra games purchase: "Get 4 extra games!".
	public static void addGamesLeft()
	{
		PlayerPrefs.SetInt("GamesLeftNum", getCurrentGamesLeft() + 4);
		PlayerPrefs.Save();
	}

	public static void goToInterstital(string scene, string msg)
	{
		if (isLite)
		{
			nextScene = scene;
			interstitialMsg = msg;
			Application.LoadLevel("interstitial");
		}
		else Application.LoadLevel(scene);
	}

	public static void goToAppStore()
	{
		Application.OpenURL("market://details?id=full_version");
	}
}
