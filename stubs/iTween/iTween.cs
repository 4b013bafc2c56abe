// Stands in for the iTween tween plug-in: the members the game calls, written from its calls.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One tween: a component on the object that moves, turns or scales it over "time" seconds after
/// "delay" seconds, eased by "easetype", then sends "oncomplete" to "oncompletetarget" (or to its own
/// object) and removes itself. Destroying the component stops the tween.
/// Keys: "position" / "scale" (Vector3) or single axes "x", "y", "z" (numbers); only the axes given
/// are driven, so tweens on other axes of the same object can run at once. "islocal" picks the
/// local position / rotation instead of the world one. Rotations are in degrees, except the
/// amounts of RotateBy, which are in whole turns (the cards tip by 1/36 turn, 10 degrees).
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInOutSine,
		easeOutSine,
		easeOutBack,
		easeInOutExpo,
		easeOutQuart,
	}

	enum Kind { Move, Rotate, Scale }

	public string tweenName;
	Kind kind;
	bool by;
	bool isLocal;
	float time = 1f;
	float delay;
	EaseType easeType = EaseType.linear;
	string onComplete;
	GameObject onCompleteTarget;

	// The values the Hashtable gave, and which axes it gave.
	float[] values = new float[3];
	bool[] axes = new bool[3];

	bool running;
	float elapsed;
	float[] from;
	float[] to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }

	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, true); }

	/// <summary>Puts the object at the given place at once, then moves it back to where it was.</summary>
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args, Kind.Move, false);
		float[] here = tween.Read();
		float[] there = (float[])here.Clone();
		for (int i = 0; i < 3; i++)
		{
			if (tween.axes[i])
				there[i] = tween.values[i];
		}
		tween.Write(there);
		tween.values = here;
	}

	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, false); }

	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, true); }

	public static void RotateBy(GameObject target, Vector3 amount, float time)
	{
		RotateBy(target, Hash("x", amount.x, "y", amount.y, "z", amount.z, "time", time));
	}

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }

	static iTween Launch(GameObject target, Hashtable args, Kind kind, bool by)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.by = by;
		object vector = args[kind == Kind.Scale ? "scale" : "position"];
		if (vector is Vector3)
		{
			Vector3 v = (Vector3)vector;
			tween.Set(0, v.x);
			tween.Set(1, v.y);
			tween.Set(2, v.z);
		}
		string[] names = { "x", "y", "z" };
		for (int i = 0; i < 3; i++)
		{
			if (args.ContainsKey(names[i]))
				tween.Set(i, Convert.ToSingle(args[names[i]]));
		}
		if (args.ContainsKey("time")) tween.time = Convert.ToSingle(args["time"]);
		if (args.ContainsKey("delay")) tween.delay = Convert.ToSingle(args["delay"]);
		if (args.ContainsKey("islocal")) tween.isLocal = (bool)args["islocal"];
		if (args.ContainsKey("easetype")) tween.easeType = (EaseType)args["easetype"];
		tween.tweenName = args["name"] as string;
		tween.onComplete = args["oncomplete"] as string;
		tween.onCompleteTarget = args["oncompletetarget"] as GameObject;
		return tween;
	}

	void Set(int axis, float value)
	{
		values[axis] = value;
		axes[axis] = true;
	}

	void Update()
	{
		if (!running)
		{
			delay -= Time.deltaTime;
			if (delay > 0)
				return;
			running = true;
			elapsed = -delay;
			Begin();
		}
		else
		{
			elapsed += Time.deltaTime;
		}
		float t = time > 0 ? Math.Min(elapsed / time, 1f) : 1f;
		float e = Ease(easeType, t);
		// Moves and scales keep what other tweens do to the other axes; a rotation is written whole.
		float[] now = kind == Kind.Rotate ? (float[])from.Clone() : Read();
		for (int i = 0; i < 3; i++)
		{
			if (axes[i])
				now[i] = from[i] + (to[i] - from[i]) * e;
		}
		Write(now);
		if (t >= 1f)
			Complete();
	}

	void Begin()
	{
		from = Read();
		to = new float[3];
		for (int i = 0; i < 3; i++)
		{
			if (by)
				to[i] = from[i] + values[i] * (kind == Kind.Rotate ? 360f : 1f);
			else if (kind == Kind.Rotate)
				to[i] = from[i] + DeltaAngle(from[i], values[i]);
			else
				to[i] = values[i];
		}
	}

	void Complete()
	{
		if (!string.IsNullOrEmpty(onComplete))
			(onCompleteTarget != null ? onCompleteTarget : gameObject).SendMessage(onComplete, null);
		Destroy(this);
	}

	float[] Read()
	{
		Vector3 v;
		if (kind == Kind.Move)
			v = isLocal ? transform.localPosition : transform.position;
		else if (kind == Kind.Scale)
			v = transform.localScale;
		else
			v = (isLocal ? transform.localRotation : transform.rotation).eulerAngles;
		return new float[] { v.x, v.y, v.z };
	}

	void Write(float[] a)
	{
		Vector3 v = new Vector3(a[0], a[1], a[2]);
		if (kind == Kind.Move)
		{
			if (isLocal) transform.localPosition = v;
			else transform.position = v;
		}
		else if (kind == Kind.Scale)
		{
			transform.localScale = v;
		}
		else
		{
			Quaternion q = Quaternion.Euler(a[0], a[1], a[2]);
			if (isLocal) transform.localRotation = q;
			else transform.rotation = q;
		}
	}

	// The signed turn from one angle to another, the short way round: -180 to 180 degrees.
	static float DeltaAngle(float current, float target)
	{
		float d = (target - current) % 360f;
		if (d > 180f) d -= 360f;
		if (d < -180f) d += 360f;
		return d;
	}

	// t runs 0 to 1; the curves are the usual sine, back, exponential and quartic ones.
	static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.easeInOutSine:
				return (float)(-(Math.Cos(Math.PI * t) - 1) / 2);
			case EaseType.easeOutSine:
				return (float)Math.Sin(t * Math.PI / 2);
			case EaseType.easeOutBack:
				{
					const double c1 = 1.70158, c3 = c1 + 1;
					double u = t - 1;
					return (float)(1 + c3 * u * u * u + c1 * u * u);
				}
			case EaseType.easeInOutExpo:
				if (t <= 0f) return 0f;
				if (t >= 1f) return 1f;
				return (float)(t < 0.5f ? Math.Pow(2, 20 * t - 10) / 2 : (2 - Math.Pow(2, -20 * t + 10)) / 2);
			case EaseType.easeOutQuart:
				return (float)(1 - Math.Pow(1 - t, 4));
			default:
				return t;
		}
	}
}
