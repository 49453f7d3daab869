// Stands in for the Unity player's outside: what a host program calls to build scenes, run frames and feed input.
// Not part of Unity's API; see /work/notes/DESIGN.md ("Engine stand-in: the host-facing API").
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class UnityHost
	{
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static string s_PrefsFolder;

		public static Action<string> Output = Console.WriteLine;
		public static readonly List<string> OpenedUrls = new List<string>();
		public static int Frame { get; private set; }
		// WWW requests still waiting for their answer
		public static int PendingRequests { get { return System.Threading.Volatile.Read(ref s_PendingRequests); } }
		internal static int s_PendingRequests;
		public static bool QuitRequested { get; set; }
		public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static string PrefsFolder
		{
			get { return s_PrefsFolder ?? (s_PrefsFolder = Environment.GetEnvironmentVariable("CHROMA_SAVE_DIR") is string s && s != "" ? s : Path.GetFullPath("save")); }
			set { s_PrefsFolder = value; }
		}
		public static string DataPath = AppContext.BaseDirectory;
		public static SystemLanguage Language = SystemLanguage.English;
		// TraceAudio prints "[Audio] Play <clip name>" / "[Audio] PlayOneShot <clip name>" when an AudioSource starts a clip.
		public static bool TraceAudio;
		internal static void AudioStarted(AudioClip clip, bool oneShot)
		{
			if (TraceAudio) Print("[Audio] " + (oneShot ? "PlayOneShot " : "Play ") + clip.name);
		}

		internal static void Print(string s) { if (Output != null) Output(s); }

		public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }
		public static void LoadScene(string name)
		{
			Application.s_LoadedLevelName = name;
			RunScene(name, false);
		}
		internal static void RunScene(string name, bool single)
		{
			Action build;
			if (!s_Scenes.TryGetValue(name, out build)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			if (single)
			{
				foreach (var go in Roots) Object.Destroy(go);
				Application.s_LoadedLevelName = name;
			}
			Build(build);
		}
		public static void Build(Action build) { Engine.Build(build); }
		public static void MarkPrefab(GameObject go) { Engine.MarkPrefab(go); }
		public static void RegisterResource(string path, Object asset) { Resources.Register(path, asset); }
		public static void SetLayerName(int layer, string name) { LayerMask.s_Names[layer] = name; }
		public static void SetScreen(int w, int h) { Screen.s_Width = w; Screen.s_Height = h; }

		public static void Step(float dt)
		{
			Frame++;
			Time.Advance(dt);
			Input.BeginFrame();
			Engine.RunFrame();
		}
		public static void ApplicationPause(bool paused) { Engine.Broadcast("OnApplicationPause", paused); }
		public static void ApplicationQuit() { Engine.Broadcast("OnApplicationQuit", null); PlayerPrefs.Save(); }

		public static IEnumerable<GameObject> Roots
		{
			get { return Engine.SceneObjects().FindAll(g => g.transform.parent == null); }
		}

		public static void SetMouse(Vector3 screenPos, bool held) { Input.s_Mouse = screenPos; Input.s_MouseHeld = held; }
		public static void SetTouches(params Touch[] touches) { Input.s_Touches = touches ?? new Touch[0]; }
		public static void SetKey(KeyCode key, bool held) { if (held) Input.s_Keys.Add(key); else Input.s_Keys.Remove(key); }
	}
}
