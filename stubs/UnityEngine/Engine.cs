// Stand-in for the inside of the Unity player: object registry, lifecycle messages by reflection,
// SendMessage, coroutines, Invoke, deferred Destroy and Instantiate's deep clone. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<Component> s_Components = new List<Component>();
		static readonly List<Component> s_PendingAwake = new List<Component>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> s_DestroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static int s_BuildDepth, s_CloneDepth;
		static bool s_Flushing;
		const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		class InvokeEntry { public MonoBehaviour owner; public string name; public double due; public float repeat; }

		// ---------- registry ----------
		internal static void Register(GameObject go) { s_Objects.Add(go); }
		internal static List<GameObject> SceneObjects() { return s_Objects.FindAll(g => !g.m_Destroyed && !g.IsPrefab); }
		internal static List<Object> FindObjects(Type type)
		{
			var list = new List<Object>();
			if (type == typeof(GameObject) || type == typeof(Object))
				foreach (var g in SceneObjects()) if (g.activeInHierarchy) list.Add(g);
			if (typeof(Component).IsAssignableFrom(type) || type == typeof(Object) || type.IsInterface)
				foreach (var c in s_Components.ToArray())
					if (!c.m_Destroyed && type.IsInstanceOfType(c) && c.m_GameObject.activeInHierarchy && !c.m_GameObject.IsPrefab) list.Add(c);
			return list;
		}
		internal static Type FindType(string name)
		{
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				var t = asm.GetType(name, false);
				if (t != null) return t;
			}
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
				foreach (var t in types) if (t.Name == name) return t;
			}
			return null;
		}

		// ---------- reflection ----------
		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
		internal static MethodInfo FindMethod0(Type type, string name)
		{
			var key = (type, name);
			MethodInfo m;
			if (s_Methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				m = t.GetMethod(name, Declared, null, Type.EmptyTypes, null);
				if (m != null) break;
			}
			s_Methods[key] = m;
			return m;
		}
		// a method taking the argument, or none: SendMessage's and StartCoroutine(string, value)'s rule
		internal static MethodInfo FindMethod(Type type, string name, object arg)
		{
			MethodInfo none = null, one = null;
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (var m in t.GetMethods(Declared))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					var ps = m.GetParameters();
					if (ps.Length == 0) { if (none == null) none = m; }
					else if (ps.Length == 1 && one == null)
					{
						Type p = ps[0].ParameterType;
						if (arg == null ? !p.IsValueType || Nullable.GetUnderlyingType(p) != null : p.IsInstanceOfType(arg)) one = m;
					}
				}
				if (none != null || one != null) break;
			}
			if (arg != null) return one ?? none;
			return none ?? one;
		}
		internal static object Call(object target, string name)
		{
			var m = FindMethod0(target.GetType(), name);
			return m == null ? null : Invoke(m, target, null);
		}
		internal static void CallIfExists(object target, string name) { Call(target, name); }
		internal static object Invoke(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
			return null;
		}
		internal static bool SendMessage(GameObject go, string name, object value)
		{
			if (go == null || !go.activeInHierarchy) return false;
			bool found = false;
			foreach (var c in go.m_Components.ToArray())
			{
				if (c.m_Destroyed || !(c is MonoBehaviour)) continue;
				var m = FindMethod(c.GetType(), name, value);
				if (m == null) continue;
				found = true;
				Invoke(m, c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			return found;
		}

		// ---------- lifecycle ----------
		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == typeof(Transform)) return go.transform;
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var t in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (t != null && go.GetComponent(t) == null) AddComponent(go, t);
			var c = (Component)CreateInstance(type);
			Attach(go, c);
			if (s_CloneDepth > 0) return c;
			if (s_BuildDepth > 0) Queue(c);
			else if (go.activeInHierarchy && !go.IsPrefab) Wake(c);
			return c;
		}
		static void Attach(GameObject go, Component c)
		{
			c.m_GameObject = go;
			go.m_Components.Add(c);
			s_Components.Add(c);
		}
		static void Queue(Component c) { if (!c.m_Queued) { c.m_Queued = true; s_PendingAwake.Add(c); } }
		static bool IsEnabled(Component c) { var b = c as Behaviour; return b == null || b.m_Enabled; }
		static void Wake(Component c)
		{
			if (c.m_Awoken || c.m_Destroyed) return;
			c.m_Awoken = true;
			if (c is MonoBehaviour) Call(c, "Awake");
			if (!c.m_Destroyed && IsEnabled(c) && c.m_GameObject.activeInHierarchy) Enable(c);
		}
		static void Enable(Component c) { if (c is MonoBehaviour) Call(c, "OnEnable"); else c.EngineEnable(); }
		static void Disable(Component c) { if (c is MonoBehaviour) Call(c, "OnDisable"); }

		internal static void EnabledChanged(Behaviour b)
		{
			if (!b.m_Awoken || b.m_Destroyed || !b.m_GameObject.activeInHierarchy || b.m_GameObject.IsPrefab) return;
			if (b.m_Enabled) Enable(b); else Disable(b);
		}
		internal static void ActiveChanged(GameObject go, bool before)
		{
			bool after = go.activeInHierarchy;
			if (before == after || go.IsPrefab) return;
			if (after) ActivateTree(go, true); else DeactivateTree(go, true);
		}
		static void ActivateTree(GameObject go, bool root)
		{
			if (!root && !go.m_ActiveSelf) return;
			foreach (var c in go.m_Components.ToArray())
			{
				if (c.m_Destroyed || !go.activeInHierarchy) continue;
				if (!c.m_Awoken) { if (s_BuildDepth > 0) Queue(c); else Wake(c); }
				else if (IsEnabled(c)) Enable(c);
			}
			foreach (var ch in go.m_Transform.m_Children.ToArray()) ActivateTree(ch.m_GameObject, false);
		}
		static void DeactivateTree(GameObject go, bool root)
		{
			if (!root && !go.m_ActiveSelf) return;
			foreach (var c in go.m_Components.ToArray())
			{
				if (c.m_Destroyed || !c.m_Awoken) continue;
				if (IsEnabled(c)) Disable(c);
				if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, co => true);
			}
			foreach (var ch in go.m_Transform.m_Children.ToArray()) DeactivateTree(ch.m_GameObject, false);
		}

		internal static void Build(Action build)
		{
			s_BuildDepth++;
			try { build(); }
			finally { s_BuildDepth--; }
			if (s_BuildDepth == 0 && !s_Flushing) Flush();
		}
		static void Flush()
		{
			s_Flushing = true;
			try
			{
				for (int i = 0; i < s_PendingAwake.Count; i++)
				{
					var c = s_PendingAwake[i];
					c.m_Queued = false;
					if (c.m_Destroyed || c.m_Awoken || c.m_GameObject.IsPrefab || !c.m_GameObject.activeInHierarchy) continue;
					Wake(c);
				}
				s_PendingAwake.Clear();
			}
			finally { s_Flushing = false; }
		}
		internal static void MarkPrefab(GameObject go)
		{
			go.m_PrefabRoot = true;
			go.m_Transform.DetachSilently();
		}

		static bool Runnable(Component c)
		{
			return !c.m_Destroyed && c.m_Awoken && IsEnabled(c) && c.m_GameObject.activeInHierarchy && !c.m_GameObject.IsPrefab;
		}
		/// <summary>
		/// Unlike Unity, a frame here runs only Start, Update, invokes, coroutines, LateUpdate and
		/// pending destroys. There is no FixedUpdate, physics, rendering or OnGUI step.
		/// </summary>
		internal static void RunFrame()
		{
			// Start before the first Update (objects made during a Start get theirs too)
			for (bool any = true; any;)
			{
				any = false;
				foreach (var c in s_Components.ToArray())
				{
					var mb = c as MonoBehaviour;
					if (mb == null || mb.m_Started || !Runnable(mb)) continue;
					mb.m_Started = true; any = true;
					var r = Call(mb, "Start") as IEnumerator;
					if (r != null) StartCoroutine(mb, r, null);
				}
			}
			foreach (var c in s_Components.ToArray())
			{
				if (!Runnable(c)) continue;
				if (c is MonoBehaviour) { if (((MonoBehaviour)c).m_Started) Call(c, "Update"); }
				else c.EngineUpdate();
			}
			RunInvokes();
			RunCoroutines();
			foreach (var c in s_Components.ToArray())
				if (c is MonoBehaviour && ((MonoBehaviour)c).m_Started && Runnable(c)) Call(c, "LateUpdate");
			ProcessDestroys();
		}
		internal static void Broadcast(string name, object arg)
		{
			foreach (var c in s_Components.ToArray())
			{
				if (!(c is MonoBehaviour) || !c.m_Awoken || c.m_Destroyed || !c.m_GameObject.activeInHierarchy || c.m_GameObject.IsPrefab) continue;
				var m = FindMethod(c.GetType(), name, arg);
				if (m != null) Invoke(m, c, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
		}

		// ---------- coroutines ----------
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
			s_Coroutines.Add(co);
			Advance(co);
			return co;
		}
		static void Advance(Coroutine co)
		{
			bool more = false;
			try { more = co.m_Routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); }
			if (!more || co.m_Done) { Finish(co); return; }
			object y = co.m_Routine.Current;
			co.m_YieldFrame = UnityHost.Frame;
			if (y is IEnumerator) y = StartCoroutine(co.m_Owner, (IEnumerator)y, null);
			co.m_Wait = y;
			if (y is WaitForSeconds) co.m_WaitUntil = (float)(Time.s_Time + ((WaitForSeconds)y).m_Seconds);
		}
		static void Finish(Coroutine co) { co.m_Done = true; s_Coroutines.Remove(co); }
		static bool Ready(Coroutine co)
		{
			if (UnityHost.Frame <= co.m_YieldFrame) return false;
			object w = co.m_Wait;
			if (w is WaitForSeconds) return Time.s_Time + 1e-5 >= co.m_WaitUntil;
			if (w is Coroutine) return ((Coroutine)w).m_Done;
			if (w is WWW) { ((WWW)w).WaitDone(); return true; }
			// Any other yield value resumes on the next frame's pass, so WaitForEndOfFrame waits a
			// whole frame here. Unity instead resumes it at the end of the same frame.
			return true;
		}
		static void RunCoroutines()
		{
			foreach (var co in s_Coroutines.ToArray())
				if (!co.m_Done && Ready(co)) Advance(co);
			// those that waited on a coroutine that just finished go on in the same frame
			foreach (var co in s_Coroutines.ToArray())
				if (!co.m_Done && co.m_Wait is Coroutine && Ready(co)) Advance(co);
		}
		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (var co in s_Coroutines.ToArray())
				if (co.m_Owner == (object)owner && which(co)) Finish(co);
		}

		// ---------- Invoke ----------
		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeat)
		{
			s_Invokes.Add(new InvokeEntry { owner = mb, name = name, due = Time.s_Time + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string name) { s_Invokes.RemoveAll(i => i.owner == (object)mb && (name == null || i.name == name)); }
		internal static bool IsInvoking(MonoBehaviour mb, string name) { return s_Invokes.Exists(i => i.owner == (object)mb && i.name == name); }
		static void RunInvokes()
		{
			foreach (var i in s_Invokes.ToArray())
			{
				if (i.owner.m_Destroyed) { s_Invokes.Remove(i); continue; }
				if (Time.s_Time + 1e-5 < i.due || !i.owner.m_GameObject.activeInHierarchy) continue;
				if (i.repeat > 0) i.due += i.repeat; else s_Invokes.Remove(i);
				Call(i.owner, i.name);
			}
		}

		// ---------- Destroy ----------
		internal static void Destroy(Object obj, float t)
		{
			if ((object)obj == null || obj.m_Destroyed) return;
			s_DestroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + t));
		}
		static void ProcessDestroys()
		{
			for (int pass = 0; pass < 4 && s_DestroyQueue.Count > 0; pass++)
			{
				var due = s_DestroyQueue.FindAll(p => p.Value <= Time.s_Time + 1e-5);
				s_DestroyQueue.RemoveAll(p => p.Value <= Time.s_Time + 1e-5);
				foreach (var p in due) DestroyNow(p.Key);
			}
			s_Components.RemoveAll(c => c.m_Destroyed);
			s_Objects.RemoveAll(g => g.m_Destroyed);
		}
		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.m_Destroyed) return;
			var go = obj as GameObject;
			if (go != null)
			{
				if (go.activeInHierarchy && !go.IsPrefab) DeactivateTree(go, true);
				DestroyTree(go);
				go.m_Transform.DetachSilently();
				return;
			}
			var c = obj as Component;
			if (c != null)
			{
				if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
				if (c.m_Awoken && IsEnabled(c) && c.m_GameObject.activeInHierarchy && !c.m_GameObject.IsPrefab) Disable(c);
				DestroyComponent(c);
				c.m_GameObject.m_Components.Remove(c);
				return;
			}
			obj.m_Destroyed = true;
		}
		static void DestroyTree(GameObject go)
		{
			foreach (var c in go.m_Components.ToArray()) DestroyComponent(c);
			foreach (var ch in go.m_Transform.m_Children.ToArray()) DestroyTree(ch.m_GameObject);
			go.m_Destroyed = true;
		}
		static void DestroyComponent(Component c)
		{
			if (c.m_Destroyed) return;
			if (c.m_Awoken && c is MonoBehaviour)
			{
				StopCoroutines((MonoBehaviour)c, co => true);
				CancelInvoke((MonoBehaviour)c, null);
				Call(c, "OnDestroy");
			}
			c.m_Destroyed = true;
		}

		// ---------- Instantiate ----------
		internal static Object Instantiate(Object original, Vector3? pos, Quaternion? rot)
		{
			if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).m_GameObject : null);
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (src == null)
			{
				var copy = (Object)CreateInstance(original.GetType());
				CopyFields(original, copy, map, 0);
				copy.m_Name = original.name + "(Clone)";
				return copy;
			}
			GameObject root;
			s_CloneDepth++;
			try
			{
				root = CloneTree(src, map);
				foreach (var pair in map.ToArray())
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map, 0);
			}
			finally { s_CloneDepth--; }
			root.m_Name = src.name + "(Clone)";
			root.transform.localPosition = pos ?? src.transform.position;
			root.transform.localRotation = rot ?? src.transform.rotation;
			root.transform.localScale = src.transform.localScale;
			if (s_BuildDepth > 0) QueueTree(root);
			else if (root.activeInHierarchy) ActivateTree(root, true);
			return (Object)map[original];
		}
		static void QueueTree(GameObject go)
		{
			foreach (var c in go.m_Components) Queue(c);
			foreach (var ch in go.m_Transform.m_Children) QueueTree(ch.m_GameObject);
		}
		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name);
			go.m_ActiveSelf = src.m_ActiveSelf; go.layer = src.layer; go.tag = src.tag; go.isStatic = src.isStatic;
			map[src] = go;
			map[src.m_Transform] = go.m_Transform;
			go.m_Transform.localPosition = src.m_Transform.localPosition;
			go.m_Transform.localRotation = src.m_Transform.localRotation;
			go.m_Transform.localScale = src.m_Transform.localScale;
			foreach (var c in src.m_Components)
			{
				if (c.m_Destroyed || c is Transform) continue;
				var nc = (Component)CreateInstance(c.GetType());
				Attach(go, nc);
				if (c is Behaviour) ((Behaviour)nc).m_Enabled = ((Behaviour)c).m_Enabled;
				map[c] = nc;
			}
			foreach (var ch in src.m_Transform.m_Children)
			{
				if (ch.m_Destroyed) continue;
				var cg = CloneTree(ch.m_GameObject, map);
				cg.m_Transform.m_Parent = go.m_Transform;
				go.m_Transform.m_Children.Add(cg.m_Transform);
			}
			return go;
		}
		internal static object CreateInstance(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
		}

		// Unity's serialization rule decides what a clone gets: public or [SerializeField] fields of serializable
		// types (the stand-ins' own fields all count as serialized state).
		static readonly Assembly s_Stubs = typeof(Engine).Assembly;
		static bool IsEngineBase(Type t)
		{
			return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
				|| t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(Transform);
		}
		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			for (Type t = src.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
			{
				bool stub = t.Assembly == s_Stubs;
				foreach (var f in t.GetFields(Declared))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!stub && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					if (!IsSerializable(f.FieldType)) continue;
					f.SetValue(dst, CloneValue(f.GetValue(src), map, depth));
				}
			}
		}
		// as Unity's serializer leaves them: no null arrays, lists or serializable class instances
		internal static void FillNulls(object o, int depth)
		{
			if (o == null || depth > 7) return;
			for (Type t = o.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
				foreach (var f in t.GetFields(Declared))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false) || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))) continue;
					Type ft = f.FieldType;
					if (!IsSerializable(ft) || typeof(Object).IsAssignableFrom(ft) || ft.IsValueType || ft == typeof(string)) continue;
					object v = f.GetValue(o);
					if (v == null)
					{
						if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
						else if (depth < 7) v = CreateInstance(ft);
						f.SetValue(o, v);
					}
					if (v is IList) { foreach (var e in (IList)v) if (e != null && !(e is Object) && !e.GetType().IsValueType && !(e is string)) FillNulls(e, depth + 1); }
					else FillNulls(v, depth + 1);
				}
		}
		static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsPointer) return false;
			// Jagged arrays and lists of lists count as serializable here, though Unity's
			// serializer skips them.
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
			// Any struct passes here, while Unity serializes user-defined structs only when they
			// are marked [Serializable].
			if (t.IsValueType) return true;
			return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !IsFramework(t);
		}
		static bool IsFramework(Type t)
		{
			string n = t.Assembly.GetName().Name;
			return t.Assembly == typeof(object).Assembly || n.StartsWith("System") || n.StartsWith("Microsoft") || n.StartsWith("Newtonsoft");
		}
		static object CloneValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null) return null;
			var o = v as Object;
			if (o != null) { object r; return map.TryGetValue(o, out r) ? r : o; }
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			if (v is Array)
			{
				var a = (Array)v;
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
				return na;
			}
			if (v is IList && t.IsGenericType)
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (var e in (IList)v) nl.Add(CloneValue(e, map, depth + 1));
				return nl;
			}
			if (depth > 7) return null;
			object copy;
			if (map.TryGetValue(v, out copy)) return copy;
			copy = CreateInstance(t);
			map[v] = copy;
			CopyFields(v, copy, map, depth + 1);
			return copy;
		}
	}
}
