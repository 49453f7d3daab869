// Stand-in for Unity's runtime statics: Time, Input (set by the host), Screen, Application, Debug.
// Not Unity's code: written from the calls the game and the other stand-ins make, with Unity's public names.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double s_Time, s_Unscaled;
		internal static float s_Delta, s_UnscaledDelta;
		static float s_TimeScale = 1f;
		public static float time { get { return (float)s_Time; } }
		public static float deltaTime { get { return s_Delta; } }
		public static float unscaledTime { get { return (float)s_Unscaled; } }
		public static float unscaledDeltaTime { get { return s_UnscaledDelta; } }
		public static float realtimeSinceStartup { get { return (float)s_Unscaled; } }
		public static float timeSinceLevelLoad { get { return (float)s_Time; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get { return UnityHost.Frame; } }
		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = Math.Max(0f, value); } }
		internal static void Advance(float dt)
		{
			s_UnscaledDelta = dt;
			s_Unscaled += dt;
			s_Delta = dt * s_TimeScale;
			s_Time += s_Delta;
		}
	}

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}

	public static class Input
	{
		internal static Vector3 s_Mouse;
		internal static bool s_MouseHeld, s_MousePrev;
		internal static Touch[] s_Touches = new Touch[0];
		internal static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>(), s_KeysPrev = new HashSet<KeyCode>();
		// frame edges are taken at the start of each step, against the state of the step before
		internal static bool s_Down, s_Up;
		internal static readonly HashSet<KeyCode> s_KeyDown = new HashSet<KeyCode>(), s_KeyUp = new HashSet<KeyCode>();
		internal static void BeginFrame()
		{
			s_Down = s_MouseHeld && !s_MousePrev;
			s_Up = !s_MouseHeld && s_MousePrev;
			s_MousePrev = s_MouseHeld;
			s_KeyDown.Clear(); s_KeyUp.Clear();
			foreach (var k in s_Keys) if (!s_KeysPrev.Contains(k)) s_KeyDown.Add(k);
			foreach (var k in s_KeysPrev) if (!s_Keys.Contains(k)) s_KeyUp.Add(k);
			s_KeysPrev.Clear(); s_KeysPrev.UnionWith(s_Keys);
		}

		public static Vector3 mousePosition { get { return s_Mouse; } }
		public static bool GetMouseButton(int button) { return button == 0 && s_MouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_Up; }
		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }
		public static bool multiTouchEnabled { get; set; }
		public static bool GetKey(KeyCode key) { return s_Keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_KeyDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_KeyUp.Contains(key); }
		public static bool anyKeyDown { get { return s_KeyDown.Count > 0 || s_Down; } }
		public static float GetAxis(string axisName) { return 0f; }
	}

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }

	public static class Screen
	{
		internal static int s_Width = 640, s_Height = 960;
		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }
		public static float dpi { get { return 160f; } }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		public static int sleepTimeout { get; set; }
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
		Hungarian = 18
	}

	public static class Application
	{
		internal static string s_LoadedLevelName = "";
		public static string loadedLevelName { get { return s_LoadedLevelName; } }
		public static string dataPath { get { return UnityHost.DataPath; } }
		public static string persistentDataPath { get { return UnityHost.PrefsFolder; } }
		public static string temporaryCachePath { get { return System.IO.Path.GetTempPath(); } }
		public static SystemLanguage systemLanguage { get { return UnityHost.Language; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return false; } }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static string version { get { return "1.0"; } }
		public static void OpenURL(string url)
		{
			UnityHost.OpenedUrls.Add(url);
			UnityHost.Print("[OpenURL] " + url);
		}
		public static void LoadLevelAdditive(string name) { UnityHost.RunScene(name, false); }
		public static void LoadLevel(string name) { UnityHost.RunScene(name, true); }
		public static void Quit()
		{
			UnityHost.QuitRequested = true;
			UnityHost.Print("[Application] Quit");
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { UnityHost.Print(Str(message)); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { UnityHost.Print("[Warning] " + Str(message)); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { UnityHost.Print("[Error] " + Str(message)); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { UnityHost.Print("[Exception] " + e); }
		public static void LogException(Exception e, Object context) { LogException(e); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void Break() { }
		static string Str(object o) { return o == null ? "Null" : o.ToString(); }
	}
}
