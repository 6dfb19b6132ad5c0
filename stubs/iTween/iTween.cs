// Stand-in for iTween (the third-party tweening script, not available here): MoveTo, ScaleTo and
// RotateTo add an iTween component to the target that eases its position, scale or rotation over
// scaled time in the frame loop, after an optional delay, then sends "oncomplete" by method name
// to "oncompletetarget" or the target itself and removes itself.
// Keys are read without regard to case, as iTween does (Hash, through which every call passes
// its arguments, lowers them); only the keys the game passes are read;
// without "easetype" the ease is iTween's default, easeOutExpo.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInSine,
		easeOutCubic,
		easeOutBack,
		easeOutExpo,
		linear
	}

	private enum Kind
	{
		Move,
		Scale,
		Rotate
	}

	private Kind mKind;
	private Hashtable mArgs;
	private float mTime;
	private float mDelay;
	private float mElapsed;
	private bool mRunning;
	private bool mLocal;
	private EaseType mEase;
	private Vector3 mFrom;
	private Vector3 mTo;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Move);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Scale);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Rotate);
	}

	/// <summary>Stops every tween running on the object.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.enabled = false;
			Destroy(tween);
		}
	}

	private static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		// A new tween of a kind replaces the one of the same kind on the object, as iTween's
		// conflict check does.
		foreach (iTween old in target.GetComponents<iTween>())
		{
			if (old.mKind == kind)
			{
				old.enabled = false;
				Destroy(old);
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.mKind = kind;
		tween.mArgs = args;
		tween.mTime = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.mDelay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		tween.mLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		object ease = args["easetype"];
		tween.mEase = ease is EaseType e ? e : ease is string s ? (EaseType)Enum.Parse(typeof(EaseType), s) : EaseType.easeOutExpo;
	}

	private Vector3 Current
	{
		get
		{
			switch (mKind)
			{
				case Kind.Move: return mLocal ? transform.localPosition : transform.position;
				case Kind.Scale: return transform.localScale;
				default: return mLocal ? transform.localRotation.eulerAngles : transform.rotation.eulerAngles;
			}
		}
		set
		{
			switch (mKind)
			{
				case Kind.Move:
					if (mLocal) transform.localPosition = value; else transform.position = value;
					break;
				case Kind.Scale:
					transform.localScale = value;
					break;
				default:
					if (mLocal) transform.localRotation = Quaternion.Euler(value); else transform.rotation = Quaternion.Euler(value);
					break;
			}
		}
	}

	/// <summary>Reads the start and the target when the tween starts, after its delay.</summary>
	private void Begin()
	{
		mRunning = true;
		mFrom = Current;
		string whole = mKind == Kind.Move ? "position" : mKind == Kind.Scale ? "scale" : "rotation";
		mTo = mArgs.ContainsKey(whole) ? (Vector3)mArgs[whole] : mFrom;
		if (mArgs.ContainsKey("x")) mTo.x = Convert.ToSingle(mArgs["x"]);
		if (mArgs.ContainsKey("y")) mTo.y = Convert.ToSingle(mArgs["y"]);
		if (mArgs.ContainsKey("z")) mTo.z = Convert.ToSingle(mArgs["z"]);
		if (mKind == Kind.Rotate)
		{
			// The shortest way round, as iTween's RotateTo takes it.
			mTo = new Vector3(Clerp(mFrom.x, mTo.x, 1), Clerp(mFrom.y, mTo.y, 1), Clerp(mFrom.z, mTo.z, 1));
		}
	}

	void Update()
	{
		if (!mRunning)
		{
			mDelay -= Time.deltaTime;
			if (mDelay > 0f)
			{
				return;
			}
			Begin();
		}
		mElapsed += Time.deltaTime;
		float t = mTime <= 0f ? 1f : Mathf.Min(mElapsed / mTime, 1f);
		float k = Ease(t);
		Current = mFrom + (mTo - mFrom) * k;
		if (t < 1f)
		{
			return;
		}
		enabled = false;
		Destroy(this);
		if (mArgs.ContainsKey("oncomplete"))
		{
			GameObject receiver = mArgs.ContainsKey("oncompletetarget") ? (GameObject)mArgs["oncompletetarget"] : gameObject;
			receiver.SendMessage((string)mArgs["oncomplete"]);
		}
	}

	private float Ease(float t)
	{
		switch (mEase)
		{
			case EaseType.easeInSine:
				return 1f - (float)Math.Cos(t * Math.PI / 2);
			case EaseType.easeOutCubic:
				t -= 1f;
				return t * t * t + 1f;
			case EaseType.easeOutExpo:
				return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
			case EaseType.easeOutBack:
				const float s = 1.70158f;
				t -= 1f;
				return t * t * ((s + 1f) * t + s) + 1f;
			default:
				return t;
		}
	}

	private static float Clerp(float start, float end, float value)
	{
		const float half = 180f;
		if (end - start < -half)
		{
			return start + (360f - start + end) * value;
		}
		if (end - start > half)
		{
			return start - (360f - end + start) * value;
		}
		return start + (end - start) * value;
	}
}
