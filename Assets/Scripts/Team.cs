/*
 * A team as read from the XML list. Its crest and kit come from Resources, or from escut_id and
 * team_id PNG files once edited.
 */
using System;
using System.IO;
using UnityEngine;

[Serializable]
public class Team
{
	public int id;
	public string name;
	public bool edited;
	public int shirt_type;
	public string col_base;
	public string col_overlay;
	public string col_pants;
	public string col_dorsal;
	public string tactic;
	public int level;

	public virtual Texture getEscut()
	{
		return load("escut_" + id);
	}

	public virtual Texture getTexture()
	{
		return load("team_" + id);
	}

	// An edited team wears what TeamEdit saved; the others their art in Resources.
	private Texture load(string file)
	{
		if (!edited) return (Texture)Resources.Load("teams/" + file);
		// LoadImage resizes this 2x2 placeholder to the PNG's size.
		Texture2D t = new Texture2D(2, 2);
		t.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/" + file + ".png"));
		t.name = file;
		return t;
	}
}
