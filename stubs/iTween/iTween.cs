// Stand-in for iTween (Bob Berkebile's tweening library), written from the game's calls: Hash, Init, Stop, ValueTo
// (float, Color, Vector2/3), MoveTo, ScaleTo, RotateTo, ShakePosition, PunchRotation, with the keys time, delay,
// easetype, looptype, islocal, ignoretimescale and the callbacks onstart/onupdate/oncomplete (a delegate, or a
// method name sent to <name>target or the tweened object with <name>params). Each tween is an iTween component
// added to its object that changes the values every Update, as iTween does.
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

/// <summary>
/// Each static call adds an iTween component that reads its settings from the hashtable. On every
/// Update it counts down the delay and, on the first start only, captures the start and end values.
/// It then eases between them by the elapsed fraction of time and writes the result to the
/// transform, or for value tweens passes it to the onupdate callback. On completion it removes
/// itself, or for loop and pingPong waits out the delay again while keeping the captured values.
/// Starting a tween other than a value tween removes any running tween of the same kind on the
/// object.
/// </summary>
public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only eight of iTween's ease types exist here; an easetype string naming any other falls back
	/// to easeOutExpo.
	/// </summary>
	public enum EaseType { linear, easeOutQuad, easeInOutQuad, easeInOutCubic, easeOutQuart, easeOutExpo, easeOutBounce, easeOutElastic }
	public enum LoopType { none, loop, pingPong }

	public string type;        // value, move, scale, rotate, shake, punch
	public string method;
	public float time;
	public float delay;
	public EaseType easeType;
	public LoopType loopType;
	public bool isRunning;
	public float percentage;

	[NonSerialized] Hashtable m_Args;
	[NonSerialized] bool m_IsLocal, m_IgnoreTimeScale, m_Reverse, m_Loop, m_Disposed;
	[NonSerialized] float m_RunningTime, m_DelayLeft;
	[NonSerialized] Vector4 m_Start, m_End, m_Current;   // from/to (or origin/amount for shake and punch)
	[NonSerialized] Type m_ValueType;

	// ---------- the calls ----------
	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable(args.Length / 2);
		if (args.Length % 2 != 0)
		{
			Debug.LogError("Tween Error: Hash requires an even number of arguments!");
			return null;
		}
		for (int i = 0; i < args.Length; i += 2) table.Add(args[i], args[i + 1]);
		return table;
	}

	// iTween's warm-up (a zero MoveBy that makes the first tween smooth): nothing to prepare here
	public static void Init(GameObject target)
	{
	}

	public static void Stop(GameObject target)
	{
		if (target == null) return;
		foreach (iTween t in target.GetComponents<iTween>()) t.Dispose();
	}

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value", "to"); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", "to"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", "to"); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate", "to"); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "shake", "position"); }
	public static void PunchRotation(GameObject target, Hashtable args) { Launch(target, args, "punch", "rotation"); }

	static void Launch(GameObject target, Hashtable args, string type, string method)
	{
		if (target == null || args == null) return;
		iTween t = target.AddComponent<iTween>();
		t.m_Args = args;
		t.type = type;
		t.method = method;
		t.time = t.GetFloat("time", 1f);
		t.delay = t.GetFloat("delay", 0f);
		t.easeType = t.GetEnum("easetype", EaseType.easeOutExpo);
		t.loopType = t.GetEnum("looptype", LoopType.none);
		t.m_IsLocal = t.GetBool("islocal");
		t.m_IgnoreTimeScale = t.GetBool("ignoretimescale");
		t.m_DelayLeft = t.delay;
	}

	// ---------- the run ----------
	void Update()
	{
		if (m_Disposed) return;
		if (m_Args == null) { Dispose(); return; }   // a copy made by Instantiate has no arguments
		float dt = m_IgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!isRunning)
		{
			m_DelayLeft -= dt;
			if (m_DelayLeft > 0f) return;
			TweenStart();
			if (m_Disposed) return;
		}
		m_RunningTime += dt;
		float t = time > 0f ? Mathf.Clamp01(m_RunningTime / time) : 1f;
		percentage = m_Reverse ? 1f - t : t;
		Apply();
		CallBack("onupdate");
		if (!m_Disposed && t >= 1f) TweenComplete();
	}

	void TweenStart()
	{
		CallBack("onstart");
		if (m_Disposed) return;
		if (!m_Loop)
		{
			ConflictCheck();
			GenerateTargets();
		}
		isRunning = true;
	}

	void TweenComplete()
	{
		isRunning = false;
		if (loopType == LoopType.none) Dispose();
		else
		{
			if (loopType == LoopType.loop)
			{
				percentage = 0f;
				if (type != "shake") Apply();
			}
			else m_Reverse = !m_Reverse;
			m_RunningTime = 0f;
			m_DelayLeft = delay;
			m_Loop = true;
		}
		CallBack("oncomplete");
	}

	// a newer tween of the same kind on the object replaces the running one
	void ConflictCheck()
	{
		if (type == "value") return;
		foreach (iTween other in GetComponents<iTween>())
			if (other != this && !other.m_Disposed && other.isRunning && other.type == type && other.method == method) other.Dispose();
	}

	void Dispose()
	{
		m_Disposed = true;
		isRunning = false;
		Destroy(this);
	}

	void GenerateTargets()
	{
		Transform tr = transform;
		switch (type)
		{
			case "value":
				m_ValueType = m_Args["from"] != null ? m_Args["from"].GetType() : typeof(float);
				m_Start = ToVector(m_Args["from"]);
				m_End = ToVector(m_Args["to"]);
				break;
			case "move":
				m_Start = m_IsLocal ? tr.localPosition : tr.position;
				m_End = Target("position", m_Start, t => m_IsLocal ? t.localPosition : t.position);
				break;
			case "scale":
				m_Start = tr.localScale;
				m_End = Target("scale", m_Start, t => t.localScale);
				break;
			case "rotate":
				m_Start = m_IsLocal ? tr.localEulerAngles : tr.eulerAngles;
				Vector3 end = Target("rotation", m_Start, t => m_IsLocal ? t.localEulerAngles : t.eulerAngles);
				m_End = new Vector3(m_Start.x + DeltaAngle(m_Start.x, end.x), m_Start.y + DeltaAngle(m_Start.y, end.y), m_Start.z + DeltaAngle(m_Start.z, end.z));
				break;
			case "shake":
				m_Start = m_IsLocal ? tr.localPosition : tr.position;
				m_End = Target("amount", Vector3.zero, t => t.position);
				break;
			case "punch":
				m_Start = tr.localEulerAngles;
				m_End = Target("amount", Vector3.zero, t => t.localEulerAngles);
				break;
		}
	}

	// the vector (or transform) under key, then single x/y/z keys over it
	Vector3 Target(string key, Vector3 start, Func<Transform, Vector3> fromTransform)
	{
		Vector3 v = start;
		object o = m_Args[key];
		if (o is Vector3) v = (Vector3)o;
		else if (o is Vector2) v = (Vector2)o;
		else if (o is Transform) v = fromTransform((Transform)o);
		if (m_Args.Contains("x")) v.x = GetFloat("x", 0f);
		if (m_Args.Contains("y")) v.y = GetFloat("y", 0f);
		if (m_Args.Contains("z")) v.z = GetFloat("z", 0f);
		return v;
	}

	void Apply()
	{
		Transform tr = transform;
		Vector3 v;
		switch (type)
		{
			case "value":
				m_Current = Ease(m_Start, m_End, percentage);
				break;
			case "move":
				v = (Vector3)Ease(m_Start, m_End, percentage);
				if (m_IsLocal) tr.localPosition = v; else tr.position = v;
				break;
			case "scale":
				tr.localScale = (Vector3)Ease(m_Start, m_End, percentage);
				break;
			case "rotate":
				v = (Vector3)Ease(m_Start, m_End, percentage);
				if (m_IsLocal) tr.localEulerAngles = v; else tr.eulerAngles = v;
				break;
			case "shake":
				float k = 1f - percentage;
				v = (Vector3)m_Start + new Vector3(UnityEngine.Random.Range(-m_End.x * k, m_End.x * k), UnityEngine.Random.Range(-m_End.y * k, m_End.y * k), UnityEngine.Random.Range(-m_End.z * k, m_End.z * k));
				if (m_IsLocal) tr.localPosition = v; else tr.position = v;
				break;
			case "punch":
				tr.localEulerAngles = (Vector3)m_Start + new Vector3(Punch(m_End.x, percentage), Punch(m_End.y, percentage), Punch(m_End.z, percentage));
				break;
		}
	}

	// ---------- callbacks ----------
	void CallBack(string name)
	{
		object cb = m_Args[name];
		if (cb == null) return;
		object arg = m_Args[name + "params"];
		if (arg == null && type == "value") arg = CurrentValue();
		var d = cb as Delegate;
		if (d != null)
		{
			InvokeDelegate(d, arg);
			return;
		}
		var target = m_Args[name + "target"] as GameObject;
		if (target == null) target = gameObject;
		target.SendMessage(cb.ToString(), arg, SendMessageOptions.DontRequireReceiver);
	}

	static void InvokeDelegate(Delegate d, object arg)
	{
		ParameterInfo[] ps = d.GetType().GetMethod("Invoke").GetParameters();
		try
		{
			if (ps.Length == 0) { d.DynamicInvoke(); return; }
			Type pt = ps[0].ParameterType;
			if (arg != null && !pt.IsInstanceOfType(arg))
			{
				try { arg = System.Convert.ChangeType(arg, pt); }
				catch (Exception) { arg = null; }
			}
			if (arg == null && pt.IsValueType) arg = Activator.CreateInstance(pt);
			d.DynamicInvoke(arg);
		}
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
		}
	}

	object CurrentValue()
	{
		Vector4 v = m_Current;
		if (m_ValueType == typeof(Color)) return new Color(v.x, v.y, v.z, v.w);
		if (m_ValueType == typeof(Vector3)) return new Vector3(v.x, v.y, v.z);
		if (m_ValueType == typeof(Vector2)) return new Vector2(v.x, v.y);
		return v.x;
	}

	static Vector4 ToVector(object o)
	{
		if (o is Color) { var c = (Color)o; return new Vector4(c.r, c.g, c.b, c.a); }
		if (o is Vector3) return (Vector3)o;
		if (o is Vector2) return (Vector3)(Vector2)o;
		if (o is IConvertible) return new Vector4(System.Convert.ToSingle(o), 0f, 0f, 0f);
		return Vector4.zero;
	}

	// ---------- arguments ----------
	float GetFloat(string key, float def)
	{
		object o = m_Args[key];
		return o is IConvertible ? System.Convert.ToSingle(o) : def;
	}

	bool GetBool(string key)
	{
		object o = m_Args[key];
		return o is bool && (bool)o;
	}

	T GetEnum<T>(string key, T def) where T : struct
	{
		object o = m_Args[key];
		T v;
		if (o is T) return (T)o;
		if (o is string && Enum.TryParse((string)o, true, out v)) return v;
		return def;
	}

	// ---------- curves (iTween's) ----------
	Vector4 Ease(Vector4 a, Vector4 b, float t)
	{
		if (t >= 1f) return b;   // the ends exactly (iTween's easeOutExpo stops 0.1% short)
		if (t <= 0f) return a;
		return new Vector4(Ease(a.x, b.x, t), Ease(a.y, b.y, t), Ease(a.z, b.z, t), Ease(a.w, b.w, t));
	}

	float Ease(float start, float end, float value)
	{
		end -= start;
		switch (easeType)
		{
			case EaseType.easeOutQuad:
				return -end * value * (value - 2f) + start;
			case EaseType.easeInOutQuad:
				value /= 0.5f;
				if (value < 1f) return end * 0.5f * value * value + start;
				value--;
				return -end * 0.5f * (value * (value - 2f) - 1f) + start;
			case EaseType.easeInOutCubic:
				value /= 0.5f;
				if (value < 1f) return end * 0.5f * value * value * value + start;
				value -= 2f;
				return end * 0.5f * (value * value * value + 2f) + start;
			case EaseType.easeOutQuart:
				value--;
				return -end * (value * value * value * value - 1f) + start;
			case EaseType.easeOutExpo:
				return end * (-Mathf.Pow(2f, -10f * value) + 1f) + start;
			case EaseType.easeOutBounce:
				if (value < 1f / 2.75f) return end * (7.5625f * value * value) + start;
				if (value < 2f / 2.75f) { value -= 1.5f / 2.75f; return end * (7.5625f * value * value + 0.75f) + start; }
				if (value < 2.5f / 2.75f) { value -= 2.25f / 2.75f; return end * (7.5625f * value * value + 0.9375f) + start; }
				value -= 2.625f / 2.75f;
				return end * (7.5625f * value * value + 0.984375f) + start;
			case EaseType.easeOutElastic:
				if (value == 0f) return start;
				if (value == 1f) return start + end;
				const float p = 0.3f;
				return end * Mathf.Pow(2f, -10f * value) * Mathf.Sin((value - p * 0.25f) * (2f * Mathf.PI) / p) + end + start;
			default:
				return start + end * value;
		}
	}

	static float Punch(float amplitude, float value)
	{
		if (value == 0f || value == 1f) return 0f;
		const float period = 0.3f;
		return amplitude * Mathf.Pow(2f, -10f * value) * Mathf.Sin(value * (2f * Mathf.PI) / period);
	}

	static float DeltaAngle(float from, float to)
	{
		float d = ((to - from) % 360f + 540f) % 360f - 180f;
		return d;
	}
}
