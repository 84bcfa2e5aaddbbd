// Stand-in for the Unity engine's application, saved preferences and shipped resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public class Application
	{
		public static string loadedLevelName = string.Empty;

		// Follows XDG_DATA_HOME, so a run or a test can be given its own.
		public static string persistentDataPath
		{
			get { return Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "football-menus")).FullName; }
		}

		// The scene is left: all but what was kept with DontDestroyOnLoad is unloaded.
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Console.WriteLine("level " + name);
			GameObject.all.RemoveAll(g => !g.keep);
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("url " + url);
		}
	}

	public class PlayerPrefs
	{
		private static string file;
		private static Dictionary<string, string> prefs;

		private static Dictionary<string, string> Prefs()
		{
			string path = Path.Combine(Application.persistentDataPath, "prefs.json");
			if (path != file) prefs = File.Exists(file = path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
			return prefs;
		}

		public static bool HasKey(string key) { return Prefs().ContainsKey(key); }

		public static string GetString(string key, string value) { return Prefs().GetValueOrDefault(key, value); }

		public static int GetInt(string key, int value) { return HasKey(key) ? int.Parse(prefs[key]) : value; }

		public static void SetString(string key, string value) { Prefs()[key] = value; }

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

		public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(Prefs())); }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Resources
	{
		// From the Resources folder of the build: a .png gives a Texture2D, a .xml or .txt a TextAsset.
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".png"))
			{
				Texture2D t = new Texture2D(2, 2);
				t.LoadImage(File.ReadAllBytes(file + ".png"));
				t.name = path;
				return t;
			}
			foreach (string ext in new[] { ".xml", ".txt" })
				if (File.Exists(file + ext)) return new TextAsset { name = path, text = File.ReadAllText(file + ext) };
			return null;
		}
	}
}
