using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

public class XMLParser
{
	// The list last loaded, in the file's order: matches index teams by it.
	public static Team[] teams;

	private static string path { get { return Application.persistentDataPath + "/countries.xml"; } }

	// The player's list is a copy of the default one, made on first use.
	public static Team[] loadTeams()
	{
		if (!File.Exists(path)) File.WriteAllText(path, ((TextAsset)Resources.Load("countries")).text);
		teams = XDocument.Load(path).Root.Elements("team").Select(e => new Team {
			id = (int)e.Attribute("id"), name = (string)e.Attribute("name"), edited = (bool)e.Attribute("edited"),
			shirt_type = (int)e.Attribute("shirt_type"), col_base = (string)e.Attribute("col_base"), col_overlay = (string)e.Attribute("col_overlay"),
			col_pants = (string)e.Attribute("col_pants"), col_dorsal = (string)e.Attribute("col_dorsal"), tactic = (string)e.Attribute("tactic"), level = (int)e.Attribute("level")
		}).ToArray();
		return teams;
	}

	// Every competition plays with the player's one list.
	public static Team[] loadTeams(string competition)
	{
		return loadTeams();
	}

	public static void saveTeams()
	{
		new XElement("teams", teams.Select(t => new XElement("team",
			new XAttribute("id", t.id), new XAttribute("name", t.name), new XAttribute("edited", t.edited),
			new XAttribute("shirt_type", t.shirt_type), new XAttribute("col_base", t.col_base), new XAttribute("col_overlay", t.col_overlay),
			new XAttribute("col_pants", t.col_pants), new XAttribute("col_dorsal", t.col_dorsal), new XAttribute("tactic", t.tactic), new XAttribute("level", t.level)
		))).Save(path);
	}
}
