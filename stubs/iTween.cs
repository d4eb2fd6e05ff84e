// Stand-in for the iTween animation plug-in: a small working replacement. MoveTo moves an object's position
// to the given "x"/"y"/"z" over "time" seconds (default 1) after "delay" (default 0), frame by frame, in a
// straight line; the ease types are named but not applied.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInBounce, easeOutBack, easeOutSine }

	Hashtable args;
	float begin;
	Vector3 from;
	bool moving;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		var tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.begin = Time.time;
	}

	float Arg(string key, float fallback) => args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;

	void Update()
	{
		float elapsed = Time.time - begin - Arg("delay", 0);
		if (elapsed < 0)
			return;
		if (!moving)
		{
			from = transform.position;
			moving = true;
		}
		float k = Math.Min(1, elapsed / Arg("time", 1));
		var p = transform.position;
		p.x = from.x + (Arg("x", from.x) - from.x) * k;
		p.y = from.y + (Arg("y", from.y) - from.y) * k;
		p.z = from.z + (Arg("z", from.z) - from.z) * k;
		transform.position = p;
		if (k >= 1)
			Destroy(this);
	}
}
