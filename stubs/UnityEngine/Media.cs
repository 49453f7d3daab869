// Stand-in for Unity's sound, animation, particle and rendering components and assets.
// Not Unity's code: written from the calls the game and the other stand-ins make, with Unity's public names.
// Things "play" for their length in game time; nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	// ---------- sound ----------
	public class AudioClip : Object
	{
		public float length { get; set; }
		public int frequency { get; set; } = 44100;
		public int channels { get; set; } = 1;
	}

	public static class AudioListener
	{
		public static bool pause { get; set; }
		public static float volume { get; set; } = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool ignoreListenerPause { get; set; }
		public float time { get { return m_Time; } set { m_Time = value; } }
		[NonSerialized] float m_Time;
		[NonSerialized] bool m_Playing, m_Paused;
		readonly List<float> m_OneShots = new List<float>();   // time left of each one-shot

		public bool isPlaying { get { return (m_Playing && !m_Paused) || m_OneShots.Count > 0; } }
		public void Play()
		{
			if (clip == null) return;
			m_Playing = true; m_Paused = false; m_Time = 0f;
			UnityHost.AudioStarted(clip, false);
		}
		/// <summary>
		/// The delay argument is ignored here and playback starts at once, unlike Unity, which
		/// holds off playback by that many samples at the clip's rate.
		/// </summary>
		public void Play(ulong delay) { Play(); }
		public void Stop() { m_Playing = false; m_Paused = false; m_Time = 0f; }
		public void Pause() { if (m_Playing) m_Paused = true; }
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
		public void PlayOneShot(AudioClip c, float volumeScale)
		{
			if (c == null) return;
			m_OneShots.Add(c.length);
			UnityHost.AudioStarted(c, true);
		}
		internal override void EngineEnable() { if (playOnAwake && clip != null && !m_Playing) Play(); }
		internal override void EngineUpdate()
		{
			if (AudioListener.pause && !ignoreListenerPause) return;
			float dt = Time.unscaledDeltaTime * Math.Abs(pitch);
			for (int i = m_OneShots.Count - 1; i >= 0; i--) { m_OneShots[i] -= dt; if (m_OneShots[i] <= 0f) m_OneShots.RemoveAt(i); }
			if (!m_Playing || m_Paused || clip == null) return;
			m_Time += dt;
			if (m_Time >= clip.length)
			{
				if (loop && clip.length > 0f) m_Time %= clip.length;
				else { m_Playing = false; m_Time = 0f; }
			}
		}
	}

	// ---------- animation ----------
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	[Serializable]
	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
		public int length { get { return keys.Length; } }
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float tan = timeEnd != timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0f;
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tan), new Keyframe(timeEnd, valueEnd, tan, 0f));
		}
		// Hermite between the keys, clamped outside
		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0f;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				Keyframe a = keys[i - 1], b = keys[i];
				if (t > b.time) continue;
				float dt = b.time - a.time;
				if (dt <= 0f) return b.value;
				float u = (t - a.time) / dt, u2 = u * u, u3 = u2 * u;
				return (2 * u3 - 3 * u2 + 1) * a.value + (u3 - 2 * u2 + u) * dt * a.outTangent + (-2 * u3 + 3 * u2) * b.value + (u3 - u2) * dt * b.inTangent;
			}
			return keys[keys.Length - 1].value;
		}
	}

	public class AnimationClip : Object
	{
		internal readonly List<KeyValuePair<string[], AnimationCurve>> m_Curves = new List<KeyValuePair<string[], AnimationCurve>>();
		float m_Length = -1f;
		// the clip's length: as set, else the time of its last key
		public float length
		{
			get
			{
				if (m_Length >= 0f) return m_Length;
				float l = 0f;
				foreach (var c in m_Curves) foreach (var k in c.Value.keys) l = Math.Max(l, k.time);
				return l;
			}
			set { m_Length = value; }
		}
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; } = true;
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			m_Curves.RemoveAll(c => c.Key[0] == relativePath && c.Key[1] == type.FullName && c.Key[2] == propertyName);
			if (curve != null) m_Curves.Add(new KeyValuePair<string[], AnimationCurve>(new[] { relativePath, type.FullName, propertyName }, curve));
		}

		// sets each curve's float field/property (a "a.b" path into a struct too) on the component it names
		internal void Apply(GameObject root, float time)
		{
			foreach (var c in m_Curves)
			{
				Transform t = string.IsNullOrEmpty(c.Key[0]) ? root.transform : root.transform.Find(c.Key[0]);
				if (t == null) continue;
				Type type = Engine.FindType(c.Key[1]);
				object target = type == typeof(GameObject) ? (object)t.gameObject : type == null ? null : t.GetComponent(type);
				if (target != null) SetPath(target, c.Key[2].Split('.'), 0, c.Value.Evaluate(time));
			}
		}
		static object SetPath(object target, string[] path, int i, float value)
		{
			const System.Reflection.BindingFlags F = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.IgnoreCase;
			Type t = target.GetType();
			var f = t.GetField(path[i], F);
			var p = f == null ? t.GetProperty(path[i], F) : null;
			if (f == null && (p == null || !p.CanRead || !p.CanWrite)) return target;
			object v = f != null ? f.GetValue(target) : p.GetValue(target);
			object nv;
			if (i == path.Length - 1) nv = v is float ? value : v is double ? (double)value : v is int ? (object)(int)value : v is bool ? (object)(value != 0f) : v;
			else nv = v == null ? null : SetPath(v, path, i + 1, value);
			if (f != null) f.SetValue(target, nv); else p.SetValue(target, nv);
			return target;
		}
	}

	[Serializable]
	public class AnimationState
	{
		internal Animation m_Owner;
		internal bool m_WrapSet;
		WrapMode m_WrapMode;
		public AnimationClip clip;
		public string name;
		public float speed = 1f;
		[NonSerialized] public float time;
		[NonSerialized] public bool enabled;
		public int layer;
		public float length { get { return clip == null ? 0f : clip.length; } }
		public float normalizedTime { get { return length > 0 ? time / length : 1f; } set { time = value * length; } }
		public WrapMode wrapMode
		{
			get
			{
				if (m_WrapSet) return m_WrapMode;
				if (clip != null && clip.wrapMode != WrapMode.Default) return clip.wrapMode;
				return m_Owner != null ? m_Owner.wrapMode : WrapMode.Default;
			}
			set { m_WrapMode = value; m_WrapSet = true; }
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		[SerializeField] List<AnimationState> m_States = new List<AnimationState>();

		AnimationState State(string name)
		{
			foreach (var s in m_States) if (s.name == name) { s.m_Owner = this; return s; }
			return null;
		}
		public AnimationState this[string name] { get { return State(name); } }
		public void AddClip(AnimationClip c, string newName)
		{
			var s = State(newName);
			if (s == null) { s = new AnimationState { name = newName }; m_States.Add(s); }
			s.clip = c; s.m_Owner = this;
		}
		public AnimationClip GetClip(string name) { var s = State(name); return s == null ? null : s.clip; }
		public bool isPlaying { get { return m_States.Exists(s => s.enabled); } }
		public bool Play() { return clip != null && Play(NameOf(clip), PlayMode.StopSameLayer); }
		/// <summary>
		/// The play mode is ignored here and Play() always stops only the same layer, unlike Unity,
		/// which uses the mode to choose which other animations to stop.
		/// </summary>
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			var s = State(animation);
			if (s == null) return false;
			foreach (var o in m_States) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.enabled = false;
			s.enabled = true;
			s.time = s.speed < 0 ? s.length : 0f;
			return true;
		}
		/// <summary>
		/// No blending happens in this stub: the fade length is ignored and the named state starts
		/// at once while the others stop, unlike Unity, which weights them in and out over the fade
		/// time.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
		public void Stop() { foreach (var s in m_States) { s.enabled = false; s.time = 0f; } }
		public void Stop(string name) { var s = State(name); if (s != null) { s.enabled = false; s.time = 0f; } }
		public void Rewind() { foreach (var s in m_States) s.time = 0f; }
		public void Rewind(string name) { var s = State(name); if (s != null) s.time = 0f; }
		/// <summary>
		/// This stub does nothing here, unlike Unity, which applies every enabled state's pose at
		/// its current time right away.
		/// </summary>
		public void Sample() { }
		public IEnumerator GetEnumerator() { foreach (var s in m_States) s.m_Owner = this; return m_States.ToArray().GetEnumerator(); }
		string NameOf(AnimationClip c) { foreach (var s in m_States) if (s.clip == c) return s.name; AddClip(c, c.name); return c.name; }

		internal override void EngineEnable() { if (playAutomatically && clip != null && !isPlaying) Play(); }
		internal override void EngineUpdate()
		{
			float dt = Time.deltaTime;
			foreach (var s in m_States)
			{
				if (!s.enabled) continue;
				s.m_Owner = this;
				s.time += dt * s.speed;
				float len = s.length, at = s.time;
				switch (s.wrapMode)
				{
					case WrapMode.Loop:
						at = len > 0 ? Mathf.Repeat(s.time, len) : 0f;
						break;
					case WrapMode.PingPong:
						at = len > 0 ? Mathf.PingPong(s.time, len) : 0f;
						break;
					case WrapMode.ClampForever:
						at = s.time = Mathf.Clamp(s.time, 0f, len);
						break;
					default:
						at = Mathf.Clamp(s.time, 0f, len);
						if (s.time >= len || s.time < 0f) { s.enabled = false; s.time = 0f; }
						break;
				}
				if (s.clip != null) s.clip.Apply(gameObject, at);
			}
		}
	}

	// ---------- particles ----------
	public class ParticleSystem : Component
	{
		public float duration { get; set; } = 5f;
		public bool loop { get; set; } = true;
		public bool playOnAwake { get; set; } = true;
		public float startLifetime { get; set; } = 5f;
		public float startDelay { get; set; }
		public float playbackSpeed { get; set; } = 1f;
		public float time { get { return m_Time; } set { m_Time = value; } }
		[NonSerialized] float m_Time;
		[NonSerialized] bool m_Playing, m_Paused, m_Emitting;
		public int particleCount { get; private set; }

		public bool isPlaying { get { return m_Playing && !m_Paused; } }
		public bool isPaused { get { return m_Paused; } }
		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			m_Playing = true; m_Paused = false; m_Emitting = true;
			if (withChildren) foreach (var c in Children()) c.Play(false);
		}
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			m_Emitting = false; m_Playing = false; m_Time = 0f;
			if (withChildren) foreach (var c in Children()) c.Stop(false);
		}
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) { if (m_Playing) m_Paused = true; if (withChildren) foreach (var c in Children()) c.Pause(false); }
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren) { particleCount = 0; if (withChildren) foreach (var c in Children()) c.Clear(false); }
		public void Emit(int count) { particleCount += count; }
		public bool IsAlive() { return IsAlive(true); }
		/// <summary>
		/// The withChildren flag is ignored here and only this system's own playing flag and count
		/// are checked, unlike Unity, which also reports alive while any child system is.
		/// </summary>
		public bool IsAlive(bool withChildren) { return m_Playing || particleCount > 0; }
		IEnumerable<ParticleSystem> Children()
		{
			foreach (var ps in GetComponentsInChildren<ParticleSystem>(true)) if (ps != this) yield return ps;
		}
		internal override void EngineEnable() { if (playOnAwake && !m_Playing) Play(false); }
		internal override void EngineUpdate()
		{
			if (!m_Playing || m_Paused) return;
			m_Time += Time.deltaTime * playbackSpeed;
			if (m_Emitting) particleCount = Math.Max(1, particleCount);
			if (!loop && m_Time >= startDelay + duration) m_Emitting = false;
			if (!m_Emitting && m_Time >= startDelay + duration + startLifetime) { m_Playing = false; particleCount = 0; m_Time = 0f; }
		}
	}

	// the legacy particle emitter
	public class ParticleEmitter : Component
	{
		bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public int particleCount { get; private set; }
		public void Emit() { particleCount++; }
		public void Emit(int count) { particleCount += count; }
	}

	// ---------- rendering ----------
	public class Renderer : Component
	{
		bool m_Enabled = true;
		Material m_Material;
		[NonSerialized] bool m_Instanced;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public Material sharedMaterial { get { return m_Material; } set { m_Material = value; m_Instanced = false; } }
		// like Unity: the first use of .material gives this renderer its own copy
		public Material material
		{
			get
			{
				if (m_Material != null && !m_Instanced)
				{
					m_Material = new Material(m_Material) { name = m_Material.name + " (Instance)" };
					m_Instanced = true;
				}
				return m_Material;
			}
			set { m_Material = value; m_Instanced = true; }
		}
		/// <summary>
		/// This stub builds the box from the transform's position and world scale, unlike Unity,
		/// which gives the world-space box around the mesh actually rendered.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		Mesh m_Mesh;
		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
		public Mesh mesh { get { return m_Mesh ?? (m_Mesh = new Mesh()); } set { m_Mesh = value; } }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Color[] colors { get; set; } = new Color[0];
		public Bounds bounds { get; set; }
		public void MarkDynamic() { }
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; normals = new Vector3[0]; colors = new Color[0]; }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
		public static Shader Find(string name)
		{
			Shader s;
			// This stub never fails: any name, even an unknown one, makes and caches a new shader
			// of that name, unlike Unity, which returns null when no shader of that name is found.
			if (!s_Shaders.TryGetValue(name, out s)) s_Shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		[SerializeField] List<string> m_Keys = new List<string>();
		[SerializeField] List<Color> m_Colors = new List<Color>();
		[SerializeField] List<Texture> m_Textures = new List<Texture>();
		public Shader shader { get; set; }
		public int renderQueue { get; set; } = -1;
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = Vector2.one;
		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		public Material(Material source)
		{
			shader = source.shader; name = source.name; renderQueue = source.renderQueue;
			mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale;
			m_Keys.AddRange(source.m_Keys); m_Colors.AddRange(source.m_Colors); m_Textures.AddRange(source.m_Textures);
		}
		Material() { }
		int Slot(string key)
		{
			int i = m_Keys.IndexOf(key);
			if (i < 0) { m_Keys.Add(key); m_Colors.Add(Color.white); m_Textures.Add(null); i = m_Keys.Count - 1; }
			return i;
		}
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetColor(string propertyName, Color c) { m_Colors[Slot(propertyName)] = c; }
		public Color GetColor(string propertyName) { int i = m_Keys.IndexOf(propertyName); return i < 0 ? Color.white : m_Colors[i]; }
		public void SetTexture(string propertyName, Texture t) { m_Textures[Slot(propertyName)] = t; }
		public Texture GetTexture(string propertyName) { int i = m_Keys.IndexOf(propertyName); return i < 0 ? null : m_Textures[i]; }
		/// <summary>
		/// In this stub floats share one slot list with colours, so a float is kept as a grey
		/// colour and GetColor on the same name returns it, unlike Unity, which keeps float and
		/// colour properties apart.
		/// </summary>
		public void SetFloat(string propertyName, float v) { m_Colors[Slot(propertyName)] = new Color(v, v, v, v); }
		public float GetFloat(string propertyName) { int i = m_Keys.IndexOf(propertyName); return i < 0 ? 0f : m_Colors[i].r; }
	}

	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public TextureWrapMode wrapMode { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		Texture2D() { }
		/// <summary>
		/// This stub does nothing here, unlike Unity, which uploads pixel changes to the graphics
		/// card.
		/// </summary>
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		// reads the size from a PNG's IHDR or a JPEG's SOF marker, as the decoded image would have
		public bool LoadImage(byte[] data)
		{
			int w, h;
			if (!ImageSize(data, out w, out h)) return false;
			width = w; height = h;
			return true;
		}
		internal static bool ImageSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d == null) return false;
			// Only the signature bytes and the fixed IHDR offsets are checked here, unlike Unity,
			// which decodes the whole image and rejects corrupt data.
			if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
			{
				w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
				h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
				return true;
			}
			if (d.Length > 4 && d[0] == 0xFF && d[1] == 0xD8)
			{
				int i = 2;
				while (i + 9 < d.Length)
				{
					if (d[i] != 0xFF) { i++; continue; }
					byte m = d[i + 1];
					int len = (d[i + 2] << 8) | d[i + 3];
					// Width and height are taken from the first start-of-frame marker found while
					// walking segment lengths, without decoding the rest of the image.
					if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
					{
						h = (d[i + 5] << 8) | d[i + 6];
						w = (d[i + 7] << 8) | d[i + 8];
						return true;
					}
					i += 2 + len;
				}
			}
			return false;
		}
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public TextAnchor anchor { get; set; }
	}

	// ---------- immediate-mode GUI and gizmos: nothing is drawn, no button is ever pressed ----------
	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static int depth { get; set; }
		public static bool Button(Rect position, string text) { return false; }
		public static bool Button(Rect position, Texture image) { return false; }
		public static void Label(Rect position, string text) { }
		public static void Box(Rect position, string text) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
