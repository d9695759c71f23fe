// Stand-in for the iTween plugin: real linear tweens of position, scale and alpha over scaled game time, several
// at once on one object, each sending onComplete to onCompleteTarget (default: the tweened object) when it ends.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInCubic, easeOutElastic }
	enum Kind { Move, Scale, Fade }

	Kind kind;
	Hashtable args;
	float elapsed, time, delay, fromA, toA;
	Vector3 from, to;
	bool begun, done, fromSet;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}
	public static void MoveTo(GameObject target, Hashtable args) { Add(target, args, Kind.Move); }
	public static void ScaleTo(GameObject target, Hashtable args) { Add(target, args, Kind.Scale); }
	public static void FadeTo(GameObject target, Hashtable args) { Add(target, args, Kind.Fade); }
	/// <summary>Sets alpha "a" now and tweens back to the alpha the object had.</summary>
	public static void FadeFrom(GameObject target, Hashtable args)
	{
		iTween t = Add(target, args, Kind.Fade);
		t.toA = Alpha(target);
		t.fromA = F(args, "a", 0);
		SetAlpha(target, t.fromA);
		t.fromSet = true;
	}
	/// <summary>Sets the scale given now and tweens back to the scale the object had.</summary>
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		iTween t = Add(target, args, Kind.Scale);
		t.to = target.transform.localScale;
		t.from = Axes(args, t.to);
		target.transform.localScale = t.from;
		t.fromSet = true;
	}

	static iTween Add(GameObject target, Hashtable args, Kind kind)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.time = F(args, "time", 1);
		t.delay = F(args, "delay", 0);
		return t;
	}
	static float F(Hashtable args, string key, float otherwise) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise; }
	static Vector3 Axes(Hashtable args, Vector3 v) { return new Vector3(F(args, "x", v.x), F(args, "y", v.y), F(args, "z", v.z)); }
	bool Local { get { return args.ContainsKey("islocal") && (bool)args["islocal"]; } }

	static float Alpha(GameObject g)
	{
		if (g.guiTexture) return g.guiTexture.color.a;
		GUIText text = g.GetComponent<GUIText>();
		if (text) return text.color.a;
		return g.renderer ? g.renderer.material.color.a : 1;
	}
	static void SetAlpha(GameObject g, float a)
	{
		GUIText text = g.GetComponent<GUIText>();
		if (g.guiTexture) { Color c = g.guiTexture.color; c.a = a; g.guiTexture.color = c; }
		else if (text) { Color c = text.color; c.a = a; text.color = c; }
		else if (g.renderer) { Color c = g.renderer.material.color; c.a = a; g.renderer.material.color = c; }
	}

	void Begin()
	{
		if (fromSet) return;
		if (kind == Kind.Fade) { fromA = Alpha(gameObject); toA = F(args, "alpha", 0); }
		else if (kind == Kind.Scale) { from = transform.localScale; to = Axes(args, from); }
		else
		{
			from = Local ? transform.localPosition : transform.position;
			to = args.ContainsKey("position") ? (Vector3)args["position"] : Axes(args, from);
		}
	}

	void Update()
	{
		if (done) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun) { Begin(); begun = true; }
		// t runs straight from 0 to 1 over time after the delay, so every tween here is linear;
		// easetype is ignored, unlike iTween, which shapes the tween by it and uses easeOutExpo
		// when none is given.
		float t = time <= 0 ? 1 : Mathf.Clamp01((elapsed - delay) / time);
		if (kind == Kind.Fade) SetAlpha(gameObject, fromA + (toA - fromA) * t);
		else if (kind == Kind.Scale) transform.localScale = Vector3.Lerp(from, to, t);
		else if (Local) transform.localPosition = Vector3.Lerp(from, to, t);
		else transform.position = Vector3.Lerp(from, to, t);
		if (t < 1) return;
		done = true;
		Destroy(this);
		if (args.ContainsKey("onComplete"))
		{
			GameObject target = args.ContainsKey("onCompleteTarget") ? (GameObject)args["onCompleteTarget"] : gameObject;
			// The message goes with no argument; oncompleteparams is not read in this stub, while
			// iTween passes it to the onComplete method.
			target.SendMessage((string)args["onComplete"]);
		}
	}
}
