using System;
using UnityEngine;

[Serializable]
public class GUISelect
{
	public Rect rect;
	public string[] options;
	public int selectval;
	public string title;
	public GUIObject bprev;
	public GUIObject bnext;

	// The title on the left, then the arrows with the selected option between them.
	public GUISelect(Rect r, string[] options, int selected, string title)
	{
		rect = r;
		this.options = options;
		selectval = selected;
		this.title = title;
		bprev = new GUIObject("newGUI/arrow_left", TextAnchor.UpperLeft, 0, 0, null);
		bnext = new GUIObject("newGUI/arrow_right", TextAnchor.UpperLeft, 0, 0, null);
		bprev.moveToTop(r.x + r.width * 0.4f, r.y);
		bnext.moveToTop(r.xMax - bnext.rect.width, r.y);
	}

	// True on the frame the selection changed; it wraps around the options.
	public virtual bool draw()
	{
		int old = selectval;
		GUI.Label(new Rect(rect.x, rect.y, bprev.rect.x - rect.x, bprev.rect.height), title, "leftlabelwhite");
		GUI.Label(new Rect(bprev.rect.xMax, rect.y, bnext.rect.x - bprev.rect.xMax, bprev.rect.height), options[selectval], "centeredlabelwhite");
		if (bprev.button()) selectval = (selectval + options.Length - 1) % options.Length;
		if (bnext.button()) selectval = (selectval + 1) % options.Length;
		return selectval != old;
	}
}
