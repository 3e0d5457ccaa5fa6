// Stand-in for iTween (global iTween class): a small replacement. Each call adds an iTween component to the
// target that changes it over game time (punch scale, colour) and removes itself when done; Stop removes them.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
	enum Kind { PunchScale, ColorTo }

	Kind kind;
	float time = 1f;
	float elapsed;
	Vector3 amount;
	Vector3 startScale;
	Color startColor;
	Color endColor;
	Graphic graphic;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = Kind.PunchScale;
		tween.amount = amount;
		tween.time = time;
		tween.startScale = target.transform.localScale;
	}

	public static void PunchScale(GameObject target, Hashtable args)
	{
		PunchScale(target, new Vector3(Get(args, "x", 0f), Get(args, "y", 0f), Get(args, "z", 0f)), Get(args, "time", 1f));
	}

	public static void ColorTo(GameObject target, Hashtable args)
	{
		Graphic graphic = target.GetComponent<Graphic>();
		if (graphic == null)
			return;
		iTween tween = target.AddComponent<iTween>();
		tween.kind = Kind.ColorTo;
		tween.graphic = graphic;
		tween.time = Get(args, "time", 1f);
		tween.startColor = graphic.color;
		tween.endColor = new Color(Get(args, "r", graphic.color.r), Get(args, "g", graphic.color.g), Get(args, "b", graphic.color.b), Get(args, "a", graphic.color.a));
	}

	/// <summary>Stops every tween on the object where it stands (as iTween does: no reset).</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.enabled = false;
			Destroy(tween);
		}
	}

	static float Get(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float k = time <= 0 ? 1f : Math.Min(1f, elapsed / time);
		if (kind == Kind.PunchScale)
		{
			// A damped shake around the start scale that ends back on it.
			float p = k >= 1f ? 0f : (float)(Math.Pow(2, -10 * k) * Math.Sin(k * 2 * Math.PI / 0.3));
			transform.localScale = new Vector3(startScale.x + amount.x * p, startScale.y + amount.y * p, startScale.z + amount.z * p);
		}
		else if (graphic != null)
		{
			graphic.color = new Color(startColor.r + (endColor.r - startColor.r) * k, startColor.g + (endColor.g - startColor.g) * k,
				startColor.b + (endColor.b - startColor.b) * k, startColor.a + (endColor.a - startColor.a) * k);
		}
		if (k >= 1f)
		{
			enabled = false;
			Destroy(this);
		}
	}
}
