// Stand-in for the iTween tweening library: MoveTo and ScaleTo tween a position or a scale over game time,
// linear or easeOutBounce, then send oncomplete to oncompletetarget.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutBounce }

	bool scale, local, bounce;
	Vector3 from, to;
	float duration, elapsed;
	string oncomplete;
	GameObject oncompleteTarget;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[((string)args[i]).ToLower()] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Tween(target, args, false); }
	public static void ScaleTo(GameObject target, Hashtable args) { Tween(target, args, true); }

	static void Tween(GameObject target, Hashtable args, bool scale)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.scale = scale;
		tween.local = args["islocal"] is bool && (bool)args["islocal"];
		tween.from = tween.value;
		tween.to = (Vector3)args[scale ? "scale" : "position"];
		tween.duration = args["time"] == null ? 1f : Convert.ToSingle(args["time"]);
		// Any ease other than easeOutBounce, including a missing easetype, runs linear in this
		// stub, while iTween itself eases a tween that has no easetype with easeOutExpo.
		tween.bounce = args["easetype"] is EaseType && (EaseType)args["easetype"] == EaseType.easeOutBounce;
		tween.oncomplete = args["oncomplete"] as string;
		tween.oncompleteTarget = args["oncompletetarget"] as GameObject ?? target;
	}

	Vector3 value
	{
		get { return scale ? transform.localScale : local ? transform.localPosition : transform.position; }
		set
		{
			if (scale)
				transform.localScale = value;
			else if (local)
				transform.localPosition = value;
			else
				transform.position = value;
		}
	}

	static float Bounce(float t)
	{
		const float n = 7.5625f, d = 2.75f;
		if (t < 1 / d)
			return n * t * t;
		if (t < 2 / d)
			return n * (t -= 1.5f / d) * t + 0.75f;
		if (t < 2.5f / d)
			return n * (t -= 2.25f / d) * t + 0.9375f;
		return n * (t -= 2.625f / d) * t + 0.984375f;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = Math.Min(1f, elapsed / duration);
		value = Vector3.Lerp(from, to, bounce ? Bounce(t) : t);
		if (t < 1f)
			return;
		Destroy(this);
		if (oncomplete != null)
			oncompleteTarget.SendMessage(oncomplete);
	}
}
