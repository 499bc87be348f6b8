// Replacement for the iTween library: a small working version of the calls the game makes.
// Each tween is a component on its target that interpolates once a frame.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeOutQuad, easeInOutQuad }

	string type;
	Hashtable args;
	float delay, time, elapsed;
	bool running, stopped;
	Vector3 from, to;
	EaseType ease = EaseType.easeOutQuad;

	/// <summary>Keys are read without regard to case.</summary>
	public static Hashtable Hash (params object[] args) {
		Hashtable table = new Hashtable (StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) table [args [i]] = args [i + 1];
		return table;
	}
	public static void MoveTo (GameObject target, Hashtable args) { Launch (target, "move", args); }
	public static void ScaleTo (GameObject target, Hashtable args) { Launch (target, "scale", args); }
	public static void RotateTo (GameObject target, Hashtable args) { Launch (target, "rotate", args); }
	/// <summary>Sends the colour from "from" to "to" to onupdatetarget's onupdate method each frame.</summary>
	public static void ValueTo (GameObject target, Hashtable args) { Launch (target, "value", args); }

	public static void Stop (GameObject target, string type) {
		foreach (iTween tween in target.GetComponents<iTween> ()) {
			if (tween.type == type) tween.End ();
		}
	}

	/// <summary>A new tween replaces the running one of its type; with no delay and time 0 it applies at once.</summary>
	static void Launch (GameObject target, string type, Hashtable args) {
		Stop (target, type);
		iTween tween = target.AddComponent<iTween> ();
		tween.type = type;
		tween.args = args;
		tween.delay = Number (args, "delay", 0f);
		tween.time = Number (args, "time", 1f);
		if (args.Contains ("easetype")) tween.ease = (EaseType)args ["easetype"];
		tween.Step (0f);
	}
	static float Number (Hashtable args, string key, float fallback) {
		return args.Contains (key) ? Convert.ToSingle (args [key]) : fallback;
	}

	void Update () { Step (Time.deltaTime); }

	void Step (float deltaTime) {
		if (stopped) return;
		elapsed += deltaTime;
		if (!running) {
			if (elapsed < delay) return;
			elapsed -= delay;
			Begin ();
		}
		float progress = time <= 0f ? 1f : Mathf.Clamp01 (elapsed / time);
		Apply (Ease (progress));
		if (progress >= 1f) End ();
	}

	void Begin () {
		running = true;
		from = type == "move" ? transform.localPosition : type == "scale" ? transform.localScale : transform.localEulerAngles;
		to = from;
		to.x = Number (args, "x", to.x);
		to.y = Number (args, "y", to.y);
		to.z = Number (args, "z", to.z);
	}

	void Apply (float t) {
		Vector3 value = from + (to - from) * t;
		switch (type) {
		case "move": transform.localPosition = value; break;
		case "scale": transform.localScale = value; break;
		case "rotate": transform.localEulerAngles = value; break;
		case "value":
			Color color = Color.Lerp ((Color)args ["from"], (Color)args ["to"], t);
			((GameObject)args ["onupdatetarget"]).SendMessage ((string)args ["onupdate"], color);
			break;
		}
	}

	float Ease (float t) {
		switch (ease) {
		case EaseType.linear: return t;
		case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
		default: return 1f - (1f - t) * (1f - t);
		}
	}

	void End () {
		stopped = true;
		Destroy (this);
	}
}
