using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts a screen the way the example does, each test with a data folder and a game state of its own.
public static class Play
{
	public static StringWriter output;

	public static void NewGame()
	{
		Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
		Console.SetOut(output = new StringWriter());
		Application.loadedLevelName = string.Empty;
		GlobalData.isEditorOpen = false;
		InAppPayments.extra_games_awarded = false;
		Input.joysticks.Clear();
		mobileIntegration.state = InAppPayments.STATE_PENDING;
	}

	public static void Start(string screen, params string[] before)
	{
		Program.Load(screen);
		foreach (string line in before) Program.Run(line);
		Program.Run("wait 1");
	}

	public static bool Shows(string item)
	{
		return GUI.drawn.Any(d => d.StartsWith(item));
	}

	public static string Drawn(string item, int nth = 0)
	{
		return GUI.drawn.Where(d => d.StartsWith(item)).ElementAt(nth);
	}

	// Clicks the middle of the nth item drawn that starts so.
	public static void Click(string item, int nth = 0)
	{
		float[] r = Drawn(item, nth).Replace(" disabled", string.Empty).Split(' ').TakeLast(4).Select(float.Parse).ToArray();
		Program.Run("click " + (int)(r[0] + r[2] / 2) + " " + (int)(r[1] + r[3] / 2));
	}
}
