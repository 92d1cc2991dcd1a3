// Stand-in for iTween, a Unity asset that no registry serves: MoveTo and RotateTo tween a game
// object's position or rotation over the given time, then send the oncomplete message.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private Hashtable args;

	private bool rotate;

	private Vector3 from;

	private float elapsed;

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Add(target, args, false);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Add(target, args, true);
	}

	private static void Add(GameObject target, Hashtable args, bool rotate)
	{
		iTween tween = (iTween)target.AddComponent(typeof(iTween));
		tween.args = args;
		tween.rotate = rotate;
		tween.from = rotate ? target.transform.eulerAngles : target.transform.position;
	}

	private void Update()
	{
		elapsed += Time.deltaTime;
		float time = Convert.ToSingle(args["time"]);
		double part = Math.Min(elapsed / time, 1f);
		if ((string)args["easeType"] == "easeInOutSine")
		{
			part = (1 - Math.Cos(Math.PI * part)) / 2;
		}
		Vector3 value = from * (float)(1 - part) + (Vector3)args[rotate ? "rotation" : "position"] * (float)part;
		if (rotate)
		{
			transform.eulerAngles = value;
		}
		else
		{
			transform.position = value;
		}
		if (elapsed >= time)
		{
			if (args["oncomplete"] != null)
			{
				((GameObject)(args["oncompletetarget"] ?? gameObject)).SendMessage((string)args["oncomplete"]);
			}
			Destroy(this);
		}
	}
}
