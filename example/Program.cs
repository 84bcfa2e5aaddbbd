// The start: does the engine's part for one screen. It sets up what the screen's scene holds, then reads
// commands from standard input, one a line, running frames between them (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Program
{
	public static GameObject screen;
	private static bool ran;

	public static void Main(string[] args)
	{
		Load(args[0]);
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
		Console.WriteLine("state " + GlobalData.state);
	}

	// The screen's scene: its object, the payments object that the first scene keeps alive, the two players'
	// meshes, the kit maker, and the fields that the scene sets in the editor.
	public static void Load(string name)
	{
		GameObject.all.RemoveAll(g => !g.keep);
		ran = false;
		new GameObject("InAppPayments").AddComponent<InAppPayments>();
		foreach (string player in new[] { "player 1", "player 2" })
		{
			GameObject mesh = new GameObject("player_normal_mesh");
			mesh.AddComponent<Renderer>();
			mesh.transform.parent = new GameObject(player).transform;
		}
		GameObject textgen = new GameObject("TextureGen");
		textgen.AddComponent<TextureGen>();
		screen = new GameObject(name);
		Component c = screen.AddComponent(typeof(DefaultGUI).Assembly.GetType(name));
		if (c is DefaultGUI gui) gui.default_skin = GUI.skin;
		if (c is TeamEdit edit) edit.textgenobj = textgen;
		if (c is CustomizeTeams customize) customize.tex = (Texture)Resources.Load("newGUI/overlay");
		if (c is CameraPreview) screen.AddComponent<Animation>();
	}

	public static void Frame()
	{
		Engine.Frame();
		ran = true;
	}

	public static void Run(string line)
	{
		string[] a = line.StartsWith("type ") ? line.Split(' ', 2) : line.Split(' ');
		int[] n = a.Skip(1).Select(s => int.TryParse(s, out int i) ? i : 0).ToArray();
		switch (a[0])
		{
			case "state": GlobalData.state = Enum.Parse<GameState>(a[1]); break;
			case "teams": Team[] teams = XMLParser.loadTeams(); GlobalData.team1 = teams[n[0]]; GlobalData.team2 = teams[n[1]]; break;
			case "edit": TeamEdit.teamedit = XMLParser.loadTeams()[n[0]]; break;
			case "cup":
				GlobalData.currenteurocup = new Eurocup { equipo = n[0], fase = n[1] };
				if (n.Length > 3) { GlobalData.currenteurocup.dificultad = n[2]; GlobalData.currenteurocup.tiempo_partidos = n[3]; }
				break;
			case "match":
				Partido p = GlobalData.currenteurocup.fases[n[0]].partidos[n[1]];
				p.equipo1 = n[2];
				p.equipo2 = n[3];
				if (n.Length > 5) { p.jugado = 1; p.goles1 = n[4]; p.goles2 = n[5]; }
				if (n.Length > 6) p.ganador_penaltis = n[6];
				break;
			case "click": Input.click = true; Input.clickX = n[0]; Input.clickY = n[1]; Frame(); break;
			case "type": Input.typed = a.Length > 1 ? a[1] : string.Empty; Frame(); break;
			case "press":
				if (Enum.TryParse(a[1], out KeyCode key)) Input.keys.Add(key);
				else Input.buttons.Add(a[1] + "_" + (a.Length > 2 ? a[2] : "1"));
				Frame();
				break;
			case "axis": Input.axes[a[1]] = float.Parse(a[2], CultureInfo.InvariantCulture); Frame(); break;
			case "joystick": Input.joysticks.Add("controller"); Frame(); break;
			case "wait": for (float t = 0; t < float.Parse(a[1], CultureInfo.InvariantCulture); t += Time.deltaTime) Frame(); break;
			case "show":
				if (!ran) Frame();
				foreach (string item in GUI.drawn) Console.WriteLine(item);
				break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
	}
}
