// Stand-in for the Unity engine's input, clock and small helpers; the example feeds Input a frame at a time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Escape }

	public class Input
	{
		public static bool click;
		public static float clickX, clickY;
		public static string typed;
		public static List<string> buttons = new List<string>();
		public static List<KeyCode> keys = new List<KeyCode>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static List<string> joysticks = new List<string>();

		public static int touchCount { get { return click ? 1 : 0; } }

		/// <summary>
		/// Any button number reads the same click here, where Unity tells the buttons apart.
		/// </summary>
		public static bool GetMouseButton(int button) { return click; }

		public static bool GetButton(string name) { return buttons.Contains(name); }

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		public static float GetAxis(string name) { return axes.GetValueOrDefault(name); }

		public static string[] GetJoystickNames() { return joysticks.ToArray(); }

		// What the player did lasts one frame; a plugged controller stays.
		public static void Clear()
		{
			click = false;
			typed = null;
			buttons.Clear();
			keys.Clear();
			axes.Clear();
		}
	}

	public class Time
	{
		/// <summary>
		/// Fixed unless set, where Unity measures each frame.
		/// </summary>
		public static float deltaTime = 0.1f;
		public static float time;
		public static float realtimeSinceStartup;
	}

	public class Mathf
	{
		public static float Floor(float f) { return MathF.Floor(f); }
	}

	public class Random
	{
		private static System.Random random = new System.Random();

		public static int RandomRange(int min, int max) { return random.Next(min, max); }
	}

	public class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
