// Small working replacement for the iTween library: ValueTo, easing a float or a Rect into the target's onupdate method.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public Hashtable args;
	public float start;

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.start = Time.time;
	}

	// After the delay, each frame for the time, the value eased out (cubic) from "from" to "to".
	public virtual void Update()
	{
		float t = (Time.time - start - Convert.ToSingle(args["delay"] ?? 0)) / Convert.ToSingle(args["time"]);
		if (t < 0) return;
		t = Math.Min(t, 1);
		float e = 1 - (1 - t) * (1 - t) * (1 - t);
		object value;
		if (args["from"] is Rect a)
		{
			Rect b = (Rect)args["to"];
			value = new Rect(a.x + (b.x - a.x) * e, a.y + (b.y - a.y) * e, a.width + (b.width - a.width) * e, a.height + (b.height - a.height) * e);
		}
		else value = Convert.ToSingle(args["from"]) + (Convert.ToSingle(args["to"]) - Convert.ToSingle(args["from"])) * e;
		gameObject.SendMessage((string)args["onupdate"], value);
		if (t == 1) Destroy(this);
	}
}
