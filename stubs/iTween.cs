// Stand-in for the iTween plug-in: ValueTo, MoveTo, RotateTo, ScaleTo and Stop, run in scaled time with linear easing, sending onupdate/oncomplete by SendMessage.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }
	public enum LoopType { none, loop }

	private enum Kind { Value, Move, Rotate, Scale }

	private Kind kind;
	private Hashtable args;
	private float time = 1f;
	private float delay;
	private LoopType loopType = LoopType.none;
	private bool isLocal;

	private float fromValue, toValue;
	private Vector3 fromVector, toVector;

	private bool started;
	private bool disposed;
	private float elapsed;

	// Keys and values in pairs: Hash("time", 1f, "oncomplete", "Done").
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }

	// Stops and removes every tween on the object, without callbacks.
	public static void Stop(GameObject target)
	{
		if (target == null) return;
		foreach (iTween tween in target.GetComponents<iTween>())
			tween.Dispose();
	}

	private static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		// Keys are case-insensitive ("easeType" and "easetype" both occur).
		Hashtable lower = new Hashtable();
		foreach (DictionaryEntry e in args)
			lower[e.Key.ToString().ToLowerInvariant()] = e.Value;

		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = lower;
		if (lower.Contains("time")) tween.time = Convert.ToSingle(lower["time"]);
		if (lower.Contains("delay")) tween.delay = Convert.ToSingle(lower["delay"]);
		if (lower.Contains("looptype")) tween.loopType = (LoopType)lower["looptype"];
		if (lower.Contains("islocal")) tween.isLocal = (bool)lower["islocal"];
	}

	void Update()
	{
		if (disposed) return;
		elapsed += Time.deltaTime;
		if (!started)
		{
			if (elapsed < delay) return;
			elapsed -= delay;
			TweenStart();
		}

		float percentage = time > 0f ? elapsed / time : 1f;
		if (percentage < 1f)
		{
			Apply(percentage);
			return;
		}

		Apply(1f);
		if (loopType == LoopType.loop)
		{
			// Jumps back to the start and runs again.
			elapsed = 0f;
			Apply(0f);
		}
		else
		{
			Dispose();
		}
		Callback("oncomplete", args.Contains("oncompleteparams") ? args["oncompleteparams"] : null);
	}

	// Reads the start and end values when the tween begins (after its delay).
	private void TweenStart()
	{
		started = true;
		if (kind == Kind.Value)
		{
			fromValue = Convert.ToSingle(args["from"]);
			toValue = Convert.ToSingle(args["to"]);
			return;
		}
		fromVector = Current();
		toVector = new Vector3(
			args.Contains("x") ? Convert.ToSingle(args["x"]) : fromVector.x,
			args.Contains("y") ? Convert.ToSingle(args["y"]) : fromVector.y,
			args.Contains("z") ? Convert.ToSingle(args["z"]) : fromVector.z);
	}

	private Vector3 Current()
	{
		Transform t = transform;
		switch (kind)
		{
			case Kind.Move: return isLocal ? t.localPosition : t.position;
			case Kind.Rotate: return t.localEulerAngles;
			default: return t.localScale;
		}
	}

	private void Apply(float percentage)
	{
		if (kind == Kind.Value)
		{
			float value = fromValue + (toValue - fromValue) * percentage;
			Callback("onupdate", value);
			return;
		}
		Vector3 v = fromVector + (toVector - fromVector) * percentage;
		Transform t = transform;
		switch (kind)
		{
			case Kind.Move:
				if (isLocal) t.localPosition = v; else t.position = v;
				break;
			case Kind.Rotate:
				t.localEulerAngles = v;
				break;
			default:
				t.localScale = v;
				break;
		}
	}

	// Sends args[name] as a message to args[name + "target"], or to the tweened object.
	private void Callback(string name, object value)
	{
		string method = args[name] as string;
		if (string.IsNullOrEmpty(method)) return;
		GameObject receiver = args.Contains(name + "target") ? args[name + "target"] as GameObject : gameObject;
		if (receiver != null) receiver.SendMessage(method, value);
	}

	private void Dispose()
	{
		if (disposed) return;
		disposed = true;
		Destroy(this);
	}
}
