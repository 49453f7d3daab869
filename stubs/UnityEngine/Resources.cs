// Stand-in for Unity's Resources (assets the host registered, JSON data assets and .wav clips from a folder)
// and PlayerPrefs (kept in <PrefsFolder>/prefs.json). Not Unity's code: written from the callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		static string Norm(string path) { return path.Replace('\\', '/').Trim('/'); }
		internal static void Register(string path, Object asset) { s_Assets[Norm(path)] = asset; }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			path = Norm(path);
			Object o;
			if (s_Assets.TryGetValue(path, out o) && o != null && systemTypeInstance.IsInstanceOfType(o)) return o;
			if (s_Loaded.TryGetValue(path, out o) && o != null && systemTypeInstance.IsInstanceOfType(o)) return o;
			o = LoadFile(path, systemTypeInstance);
			if (o != null) s_Loaded[path] = o;
			return o;
		}
		public static T[] LoadAll<T>(string path) where T : Object { return Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o); }
		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static Object[] LoadAll(string path, Type type)
		{
			string folder = Norm(path);
			string prefix = folder == "" ? "" : folder + "/";
			var list = new List<Object>();
			var names = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
			foreach (var p in s_Assets.Keys) if (p.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)) names.Add(p);
			string dir = Path.Combine(UnityHost.ResourcesFolder, folder);
			if (Directory.Exists(dir))
				foreach (var f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
				{
					string ext = Path.GetExtension(f).ToLowerInvariant();
					if (ext != ".json" && ext != ".wav") continue;
					string rel = Path.GetRelativePath(UnityHost.ResourcesFolder, f).Replace('\\', '/');
					names.Add(rel.Substring(0, rel.Length - ext.Length));
				}
			foreach (var n in names)
			{
				var o = Load(n, type);
				if (o != null && !list.Contains(o)) list.Add(o);
			}
			return list.ToArray();
		}
		public static void UnloadAsset(Object assetToUnload)
		{
			// Only the cached copy is dropped, so a later Load of that path parses the file again
			// and gives a new object; registered assets are not touched.
			foreach (var p in new List<string>(s_Loaded.Keys)) if (s_Loaded[p] == (object)assetToUnload) s_Loaded.Remove(p);
		}
		/// <summary>
		/// Does nothing here; Unity's version unloads assets that are no longer referenced and
		/// returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }

		static Object LoadFile(string path, Type type)
		{
			string basePath = Path.Combine(UnityHost.ResourcesFolder, path);
			if (File.Exists(basePath + ".json") && !typeof(AudioClip).IsAssignableFrom(type)) return LoadJson(basePath + ".json", type);
			if (File.Exists(basePath + ".wav") && type.IsAssignableFrom(typeof(AudioClip))) return LoadWav(basePath + ".wav");
			return null;
		}

		// A data asset: the class asked for, or the class the JSON names in "$script"; Unity's field rules.
		static Object LoadJson(string file, Type type)
		{
			JObject json;
			try { json = JObject.Parse(File.ReadAllText(file)); }
			catch (Exception e) { Debug.LogError("Resources: cannot read " + file + ": " + e.Message); return null; }
			Type t = type;
			JToken script;
			if (json.TryGetValue("$script", out script))
			{
				var named = Engine.FindType((string)script);
				if (named != null && type.IsAssignableFrom(named)) t = named;
				json.Remove("$script");
			}
			if (t == typeof(Object) || t.IsAbstract || t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) return null;
			var asset = (Object)Engine.CreateInstance(t);
			JsonConvert.PopulateObject(json.ToString(), asset, Settings);
			Engine.FillNulls(asset, 0);
			asset.m_Name = Path.GetFileNameWithoutExtension(file);
			if (asset is ScriptableObject) { Engine.CallIfExists(asset, "Awake"); Engine.CallIfExists(asset, "OnEnable"); }
			return asset;
		}

		static JsonSerializerSettings s_Settings;
		internal static JsonSerializerSettings Settings
		{
			get
			{
				return s_Settings ?? (s_Settings = new JsonSerializerSettings
				{
					ContractResolver = new UnityFieldResolver(),
					ObjectCreationHandling = ObjectCreationHandling.Replace,
					MissingMemberHandling = MissingMemberHandling.Ignore,
					Converters = { new AssetReferenceConverter() },
				});
			}
		}

		// public fields and [SerializeField] private fields (base classes too); no properties
		class UnityFieldResolver : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				var list = new List<MemberInfo>();
				for (Type t = objectType; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(ScriptableObject); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
						if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !list.Exists(m => m.Name == f.Name))
							list.Add(f);
				return list;
			}
			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				var p = base.CreateProperty(member, memberSerialization);
				p.Readable = true; p.Writable = true;
				return p;
			}
		}

		// a field holding an asset: the JSON gives its Resources path (or an inline object for a nested data asset)
		class AssetReferenceConverter : JsonConverter
		{
			public override bool CanConvert(Type t) { return typeof(Object).IsAssignableFrom(t); }
			public override bool CanWrite { get { return false; } }
			public override void WriteJson(JsonWriter w, object v, JsonSerializer s) { throw new NotSupportedException(); }
			public override object ReadJson(JsonReader r, Type t, object existing, JsonSerializer s)
			{
				var tok = JToken.Load(r);
				if (tok.Type == JTokenType.String) return Load((string)tok, t);
				if (tok.Type != JTokenType.Object || t.IsAbstract) return null;
				var o = (Object)Engine.CreateInstance(t);
				using (var sub = tok.CreateReader()) s.Populate(sub, o);
				return o;
			}
		}

		static AudioClip LoadWav(string file)
		{
			// The clip carries only its name and the channel count, frequency and length read from
			// the header, with no sample data; a file that fails to parse still yields a clip,
			// with only its name set and a warning logged.
			var clip = new AudioClip { name = Path.GetFileNameWithoutExtension(file) };
			try
			{
				byte[] d = File.ReadAllBytes(file);
				int channels = 1, rate = 44100, bits = 16, dataLen = 0;
				for (int i = 12; i + 8 <= d.Length;)
				{
					string id = System.Text.Encoding.ASCII.GetString(d, i, 4);
					int len = BitConverter.ToInt32(d, i + 4);
					if (id == "fmt ") { channels = BitConverter.ToInt16(d, i + 10); rate = BitConverter.ToInt32(d, i + 12); bits = BitConverter.ToInt16(d, i + 22); }
					else if (id == "data") { dataLen = Math.Min(len, d.Length - i - 8); break; }
					i += 8 + len + (len & 1);
				}
				clip.channels = channels; clip.frequency = rate;
				clip.length = rate > 0 && channels > 0 && bits > 0 ? dataLen / (float)(rate * channels * (bits / 8)) : 0f;
			}
			catch (Exception e) { Debug.LogWarning("Resources: bad wav " + file + ": " + e.Message); }
			return clip;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_Data;
		static string s_File;

		static Dictionary<string, object> Data
		{
			get
			{
				string file = Path.Combine(UnityHost.PrefsFolder, "prefs.json");
				if (s_Data != null && file == s_File) return s_Data;
				s_File = file;
				s_Data = new Dictionary<string, object>();
				if (File.Exists(file))
				{
					try
					{
						foreach (var p in JObject.Parse(File.ReadAllText(file)).Properties())
						{
							if (p.Value.Type == JTokenType.Integer) s_Data[p.Name] = (int)(long)p.Value;
							else if (p.Value.Type == JTokenType.Float) s_Data[p.Name] = (float)(double)p.Value;
							else s_Data[p.Name] = (string)p.Value;
						}
					}
					catch (Exception e) { Debug.LogError("PlayerPrefs: cannot read " + file + ": " + e.Message); }
				}
				return s_Data;
			}
		}
		/// <summary>
		/// Every write is saved to disk at once here, whereas Unity's PlayerPrefs keeps changes in
		/// memory until Save is called or the application quits.
		/// </summary>
		static void Set(string key, object v) { Data[key] = v; Save(); }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Data.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return Data.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return Data.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Data.Remove(key)) Save(); }
		public static void Save()
		{
			var d = Data;
			try
			{
				Directory.CreateDirectory(UnityHost.PrefsFolder);
				var o = new JObject();
				foreach (var p in d)
					o[p.Key] = p.Value is int ? new JValue((int)p.Value) : p.Value is float ? new JValue((double)(float)p.Value) : new JValue((string)p.Value);
				string tmp = s_File + ".tmp";
				File.WriteAllText(tmp, o.ToString(Formatting.Indented));
				File.Move(tmp, s_File, true);
			}
			catch (Exception e) { Debug.LogError("PlayerPrefs: cannot write " + s_File + ": " + e.Message); }
		}
	}
}
