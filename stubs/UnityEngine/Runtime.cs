// Stand-in for Unity's runtime statics: Time, Input (set by the host), Screen, Application, Debug.
// Not Unity's code: written from the calls the game and the other stand-ins make, with Unity's public names.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double s_Time;
		internal static float s_Delta, s_UnscaledDelta;
		static float s_TimeScale = 1f;
		public static float time { get { return (float)s_Time; } }
		public static float deltaTime { get { return s_Delta; } }
		public static float unscaledDeltaTime { get { return s_UnscaledDelta; } }
		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = Math.Max(0f, value); } }
		internal static void Advance(float dt)
		{
			s_UnscaledDelta = dt;
			s_Delta = dt * s_TimeScale;
			s_Time += s_Delta;
		}
	}

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public float deltaTime { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Escape = 27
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
		/// <summary>
		/// Only button 0 is tracked here, so the right and middle buttons always read false, unlike
		/// Unity.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && s_MouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_Up; }
		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return s_KeyDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_KeyUp.Contains(key); }
	}

	public static class Screen
	{
		internal static int s_Width = 640, s_Height = 960;
		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }
	}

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
		public static SystemLanguage systemLanguage { get { return UnityHost.Language; } }
		public static bool isPlaying { get { return true; } }
		/// <summary>
		/// A fixed string here; Unity returns the version set in the project's player settings.
		/// </summary>
		public static string version { get { return "1.0"; } }
		public static void OpenURL(string url)
		{
			UnityHost.OpenedUrls.Add(url);
			UnityHost.Print("[OpenURL] " + url);
		}
		public static void LoadLevelAdditive(string name) { UnityHost.RunScene(name, false); }
		public static void Quit()
		{
			UnityHost.QuitRequested = true;
			UnityHost.Print("[Application] Quit");
		}
	}

	public static class Debug
	{
		public static void Log(object message) { UnityHost.Print(Str(message)); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { UnityHost.Print("[Warning] " + Str(message)); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { UnityHost.Print("[Error] " + Str(message)); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { UnityHost.Print("[Exception] " + e); }
		public static void LogException(Exception e, Object context) { LogException(e); }
		/// <summary>
		/// The Draw calls do nothing here, while Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		static string Str(object o) { return o == null ? "Null" : o.ToString(); }
	}
}
