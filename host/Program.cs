// The start: plays Unity's part for the game. Reads the settings, starts the API stand-in, registers the
// scenes ("Common", "Game"), loads the first one, runs the frames at a fixed step and turns typed commands
// (stdin, or a file given as argument) into what a player does; after each command prints what a player sees.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>Settings from the environment (names in the README).</summary>
public static class HostSettings
{
	public static string ApiUrl;
	public static int ApiPort;
	public static string SaveDir;
	public static bool Network = true;
	public static SystemLanguage Language = SystemLanguage.English;
	public static bool Landscape;
	public static string DisplaySuffix { get { return Landscape ? " Landscape" : " Portrait"; } }
	public static int ScreenWidth { get { return Landscape ? 800 : 480; } }
	public static int ScreenHeight { get { return Landscape ? 480 : 800; } }

	public static void Load()
	{
		ApiUrl = Env("CHROMA_API_URL", null);
		if (ApiUrl != null && !ApiUrl.EndsWith("/")) ApiUrl += "/";
		int.TryParse(Env("CHROMA_API_PORT", "0"), out ApiPort);
		SaveDir = Env("CHROMA_SAVE_DIR", "save");
		Network = Env("CHROMA_NETWORK", "on").ToLowerInvariant() != "off";
		Language = Env("CHROMA_LANGUAGE", "English").ToLowerInvariant().StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English;
		Landscape = Env("CHROMA_DISPLAY", "portrait").ToLowerInvariant() == "landscape";
	}

	static string Env(string name, string def)
	{
		string v = Environment.GetEnvironmentVariable(name);
		return string.IsNullOrEmpty(v) ? def : v;
	}
}

public static class Program
{
	const float Step = 1f / 30f;
	const float ClickTime = 2f;	// game time a click, tap or key at least runs (fades, BGM cross-fades)
	static bool s_Background;
	static bool s_Quit;
	static Dictionary<string, string> s_Labels = new Dictionary<string, string>();
	static Dictionary<string, string> s_SoundKeys;

	static int Main(string[] args)
	{
		HostSettings.Load();
		ApiServer server = null;
		if (HostSettings.ApiUrl == null)
		{
			server = ApiServer.Start(HostSettings.ApiPort);
			HostSettings.ApiUrl = server.Url;
		}
		Property.ApiUrl = HostSettings.ApiUrl;
		Native.NetworkOn = HostSettings.Network;
		Native.AppPackage = Property.BundleIdentifier;

		UnityHost.Output = Print;
		UnityHost.PrefsFolder = HostSettings.SaveDir;
		UnityHost.Language = HostSettings.Language;
		UnityHost.SetScreen(HostSettings.ScreenWidth, HostSettings.ScreenHeight);
		UnityHost.SetLayerName(0, "Default");
		UnityHost.SetLayerName(5, "UI");
		UnityHost.SetLayerName(GameScene.TouchHitLayer, "TouchHit");
		UnityHost.SetLayerName(GameScene.GuiLayer, "GUI");
		UnityHost.TraceAudio = true;

		UnityHost.RegisterScene("Common", CommonScene.Build);
		UnityHost.RegisterScene("Game", GameScene.Build);
		Console.WriteLine("> boot");
		UnityHost.LoadScene("Common");
		Settle(1f, 1f, 30f);
		Report();

		foreach (string file in args)
		{
			foreach (string line in File.ReadAllLines(file))
			{
				if (!s_Quit) Run(line);
			}
		}
		string input;
		while (!s_Quit && (input = Console.ReadLine()) != null)
		{
			Run(input);
		}
		if (server != null) server.Stop();
		return 0;
	}

	// ---------------------------------------------------------------- commands

	static void Run(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) return;
		Console.WriteLine("> " + line);
		string[] w = line.Split(new[] { ' ' }, 2);
		string arg = w.Length > 1 ? w[1].Trim() : string.Empty;
		try
		{
			switch (w[0].ToLowerInvariant())
			{
			case "swipe": Swipe(arg); break;
			case "click": Click(arg); break;
			case "tap": Tap(arg); break;
			case "key": Key(arg); break;
			case "wait":
			case "sleep": Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
			case "background": s_Background = true; UnityHost.ApplicationPause(true); break;
			case "foreground": s_Background = false; UnityHost.ApplicationPause(false); Settle(ClickTime, 0.5f, 10f); break;
			case "type": TypeText(arg); break;
			case "link": Link(arg); break;
			case "tree": Tree(arg); break;
			case "quit": UnityHost.ApplicationQuit(); s_Quit = true; break;
			case "show": break;
			default: Console.WriteLine("error: unknown command " + w[0]); return;
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
		}
		Report();
		if (UnityHost.QuitRequested && !s_Quit)
		{
			Console.WriteLine("quit: the game quit");
			UnityHost.ApplicationQuit();
			s_Quit = true;
		}
	}

	// type <path> <text>: the player types text into an NGUI input field.
	static void TypeText(string arg)
	{
		// The text is the last word, or "quoted" (then it may hold spaces).
		int q = arg.IndexOf('"');
		int cut = q > 0 ? q : arg.LastIndexOf(' ');
		if (cut <= 0) throw new ArgumentException("type <input path> <text>");
		string path = arg.Substring(0, cut).Trim();
		string text = q > 0 ? arg.Substring(q).Trim('"') : arg.Substring(cut + 1);
		GameObject go = FindPath(path);
		UIInput input = go != null ? go.GetComponent<UIInput>() : null;
		if (input == null) throw new ArgumentException("no UIInput at " + path);
		input.text = text;
		Frame();
	}

	// link <url>: the player follows a link in the open web view (the page hands its URL to the game).
	static void Link(string url)
	{
		WebViewObject view = null;
		foreach (GameObject root in UnityHost.Roots)
		{
			Walk(root.transform, t => { WebViewObject w = t.GetComponent<WebViewObject>(); if (w != null && w.visible) view = w; });
		}
		if (view == null) throw new ArgumentException("no web view open");
		view.CallFromJS(url);
		Settle(ClickTime, 0.5f, 10f);
	}

	// tree <path>: the object's subtree, a line each: indent, name, (inactive), local position, z rotation,
	// and the components of the game's own types.
	static void Tree(string path)
	{
		GameObject go = FindPath(path);
		if (go == null) throw new ArgumentException("no object " + path);
		PrintTree(go.transform, 0);
	}

	static void PrintTree(Transform t, int depth)
	{
		var names = new List<string>();
		foreach (Component c in t.GetComponents<Component>())
		{
			if (c != null && c.GetType().Assembly == typeof(GameController).Assembly) names.Add(c.GetType().Name);
		}
		ClipTimer anim = t.GetComponent<ClipTimer>();
		if (anim != null && anim.isPlaying) names.Add("playing " + anim.playingClip);
		Vector3 p = t.localPosition;
		Console.WriteLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "tree: {0}{1}{2} pos={3:0.0},{4:0.0},{5:0.0} rot={6:0.0}{7}",
			new string(' ', depth * 2), t.name, t.gameObject.activeSelf ? "" : " (inactive)", p.x, p.y, p.z, t.localEulerAngles.z,
			names.Count > 0 ? " [" + string.Join(", ", names) + "]" : ""));
		for (int i = 0; i < t.childCount; i++) PrintTree(t.GetChild(i), depth + 1);
	}

	static void Swipe(string dir)
	{
		Vector2 d;
		switch (dir.ToLowerInvariant())
		{
		case "left": d = new Vector2(-1, 0); break;
		case "right": d = new Vector2(1, 0); break;
		case "up": d = new Vector2(0, 1); break;
		case "down": d = new Vector2(0, -1); break;
		default: throw new ArgumentException("swipe left|right|up|down");
		}
		GameController gc = GameController.I;
		Camera cam = gc != null ? gc.MainCamera : null;
		float power = gc != null && gc.CurrentObject != null ? gc.CurrentObject.TouchPower : 30f;
		float unitsPerPixel = cam != null ? cam.orthographicSize * 2f / Screen.height : 1f;
		float pixels = power * 2f / unitsPerPixel;
		Vector3 start = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		UnityHost.SetMouse(start, true);
		Frame();
		Frame();
		for (int i = 1; i <= 4; i++)
		{
			UnityHost.SetMouse(start + (Vector3)(d * pixels * i / 4f), true);
			Frame();
		}
		UnityHost.SetMouse(start + (Vector3)(d * pixels), false);
		Frame();
		Settle(0f, 0.3f, 30f);
	}

	static void Click(string path)
	{
		GameObject go = FindPath(path);
		if (go == null) throw new ArgumentException("no object " + path);
		// A tap reaches only a visible button whose collider is on, as NGUI's raycast would.
		Collider col = go.GetComponent<Collider>();
		if (!go.activeInHierarchy || (col != null && !col.enabled))
		{
			Console.WriteLine("click: " + path + " is not " + (go.activeInHierarchy ? "enabled" : "visible"));
			return;
		}
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Settle(ClickTime, 0.5f, 10f);
	}

	static void Tap(string path)
	{
		GameObject go = FindPath(path);
		if (go == null) throw new ArgumentException("no object " + path);
		if (!go.activeInHierarchy)
		{
			Console.WriteLine("tap: " + path + " is not visible");
			return;
		}
		EX2D_GUIController gui = go.GetComponentInParent<EX2D_GUIController>();
		Camera cam = gui != null && gui.GUICamera != null ? gui.GUICamera : Camera.main;
		Vector3 pos = cam.WorldToScreenPoint(go.transform.position);
		pos.z = 0;
		UnityHost.SetMouse(pos, true);
		Frame();
		Frame();
		UnityHost.SetMouse(pos, false);
		Frame();
		Settle(ClickTime, 0.5f, 10f);
	}

	static void Key(string name)
	{
		KeyCode key = name.ToLowerInvariant() == "escape" || name.ToLowerInvariant() == "back" ? KeyCode.Escape
			: (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
		UnityHost.SetKey(key, true);
		Frame();
		UnityHost.SetKey(key, false);
		Frame();
		Settle(ClickTime, 0.5f, 10f);
	}

	// Runs frames for the given game time; the wall clock passes too (the game reads DateTime.Now).
	static void Wait(float seconds)
	{
		var watch = System.Diagnostics.Stopwatch.StartNew();
		if (!s_Background)
		{
			for (float t = 0; t < seconds; t += Step) Frame();
		}
		int rest = (int)(seconds * 1000 - watch.ElapsedMilliseconds);
		if (rest > 0) System.Threading.Thread.Sleep(rest);
	}

	// ---------------------------------------------------------------- frames

	static void Frame()
	{
		if (s_Background || s_Quit) return;
		UnityHost.Step(Step);
		Trace(s_GamePath, GameState());
		Trace(s_PlayerPath, PlayerState());
	}

	// The states the game and the player went through during a command (printed as "passed:").
	static List<string> s_GamePath = new List<string>(), s_PlayerPath = new List<string>();

	static void Trace(List<string> path, string state)
	{
		if (state != "-" && (path.Count == 0 || path[path.Count - 1] != state)) path.Add(state);
	}

	// Runs frames until the game waits for input: no fade, no transient state, and nothing seen changed for
	// `quiet` seconds (after at least `min` seconds); at most `max` seconds.
	static void Settle(float min, float quiet, float max)
	{
		if (s_Background) return;
		string last = null;
		float stable = 0;
		for (float t = 0; t < max && !s_Quit; t += Step)
		{
			if (UnityHost.PendingRequests > 0)
			{
				// The server has not answered yet: let real time pass; the cap waits too (WWW times out by itself).
				System.Threading.Thread.Sleep(2);
				t -= Step;
			}
			Frame();
			string sig = Signature();
			stable = sig == last ? stable + Step : 0;
			last = sig;
			if (t >= min && stable >= quiet && !Busy()) return;
		}
	}

	static bool Busy()
	{
		if (App.UI != null && App.UI.CheckFade()) return true;
		if (UnityHost.PendingRequests > 0 || !UIManager.InterstitialStateComp) return true;	// waiting for the server
		GameController gc = GameController.I;
		if (gc == null) return false;
		switch (gc.GetCurrentStateNo())
		{
		case GameController.STATE.PLAYER_SWIPE:
		case GameController.STATE.PLAYER_ACTION_WAIT:
		case GameController.STATE.COLOR_CHANGE:
		case GameController.STATE.STAGE_INIT:
		case GameController.STATE.GAMEOVER:
			return true;
		case GameController.STATE.CLEAR:
			return gc.CurrentObject != null && gc.CurrentObject.IsState(Player.STATE.CLEAR_READY);
		}
		return false;
	}

	static string Signature()
	{
		return AppState() + "|" + GameState() + "|" + PlayerState() + "|" + string.Join(",", Screens()) + "|" + DialogText();
	}

	// ---------------------------------------------------------------- output

	static void Report()
	{
		var sb = new StringBuilder();
		sb.Append("state: app=").Append(AppState()).Append(" game=").Append(GameState()).Append(" player=").Append(PlayerState());
		if (Time.timeScale == 0f) sb.Append(" paused");
		Console.WriteLine(sb.ToString());
		Console.WriteLine("screens: " + string.Join(", ", Screens()));
		if (s_GamePath.Count > 1 || s_PlayerPath.Count > 1)
		{
			Console.WriteLine("passed: game " + string.Join(">", s_GamePath) + " player " + string.Join(">", s_PlayerPath));
		}
		s_GamePath.Clear();
		s_PlayerPath.Clear();
		Trace(s_GamePath, GameState());
		Trace(s_PlayerPath, PlayerState());

		GameController gc = GameController.I;
		if (gc != null && gc.stageData != null && gc.CurrentObject != null && gc.StageRoot != null && gc.StageRoot.activeInHierarchy)
		{
			Player p = gc.CurrentObject;
			StageDataList.StageSettingData s = gc.stageData.stageSettingData;
			Console.WriteLine(string.Format("stage: {0} world={1} size={2}x{3} moves={4} hint={5} color={6} pos={7},{8} lose={9}",
				gc.NowStageCount + 1, s.WorldIdex, s.Width, s.Height, gc.GetInputCount(), HintDir(gc),
				p.GetPlayerKind(), p.GetPositionX(), p.GetPositionY(), gc.ContiLoseCount));
			PrintBoard(gc, s.Width, s.Height);
			Console.WriteLine("stars: " + p.StarCount);
		}
		Console.WriteLine("hints: " + CustomSaveData.save_field.hintCount + HintButton(gc));
		foreach (GameObject root in UnityHost.Roots)
		{
			Walk(root.transform, t =>
			{
				WebViewObject w = t.GetComponent<WebViewObject>();
				if (w != null && w.visible) Console.WriteLine("webview: " + w.url);
			});
		}
		string dialog = DialogText();
		if (dialog.Length > 0) Console.WriteLine("dialog: " + dialog);
		PrintLabels();
	}

	// The game's hint button: covered (no hints left, refuses), pulsing (after 3 losses) or plain.
	static string HintButton(GameController gc)
	{
		if (gc == null || gc.HintControl == null || !gc.HintControl.gameObject.activeInHierarchy) return string.Empty;
		GameUI ui = gc.HintControl.GetComponentInParent<GameUI>();
		if (ui != null && ui.m_HintCover != null && ui.m_HintCover.activeSelf) return " button=covered";
		FieldInfo f = typeof(HintController).GetField("m_NowAnimFlag", BindingFlags.NonPublic | BindingFlags.Instance);
		return f != null && (bool)f.GetValue(gc.HintControl) ? " button=pulse" : " button=on";
	}

	static string HintDir(GameController gc)
	{
		if (!gc.GetHintMode()) return "off";
		try { return HintFinger.GetDir(gc.stageData, gc.GetInputCount()).ToString(); }
		catch (Exception) { return "?"; }
	}

	// Each row: the tiles' colours, then what stands on them (P player, item letters, '.' nothing); top row first.
	static void PrintBoard(GameController gc, int width, int height)
	{
		var items = new List<string>();
		Console.WriteLine("board:");
		for (int y = height - 1; y >= 0; y--)
		{
			var tiles = new StringBuilder("  ");
			var things = new StringBuilder("  ");
			for (int x = 0; x < width; x++)
			{
				BackGroundBase bg = BackGroundManager.GetInstance().GetObject(x, y);
				tiles.Append(bg != null ? ColorLetter(bg.GetBlockKind()) : '.');
				char c = '.';
				ItemBase item = ItemManager.GetInstance().GetObject(x, y);
				if (item != null)
				{
					c = ItemLetter(item);
					items.Add(item.GetKind() + "@" + x + "," + y);
				}
				if (gc.CurrentObject.GetPositionX() == x && gc.CurrentObject.GetPositionY() == y) c = 'P';
				things.Append(c);
			}
			Console.WriteLine(tiles.ToString() + things.ToString());
		}
		Console.WriteLine("items: " + string.Join(" ", items));
	}

	// Colours: R G B Y V(purple) O; '.' none.
	static char ColorLetter(BackGroundBase.KIND kind)
	{
		switch (kind)
		{
		case BackGroundBase.KIND.RED: return 'R';
		case BackGroundBase.KIND.GREEN: return 'G';
		case BackGroundBase.KIND.BLUE: return 'B';
		case BackGroundBase.KIND.YELLOW: return 'Y';
		case BackGroundBase.KIND.PURPLE: return 'V';
		case BackGroundBase.KIND.ORANGE: return 'O';
		}
		return '.';
	}

	// Items: ink = its colour in lower case, = conveyor, J trampoline, W vacuum, * colour ball, T tunnel, S star.
	static char ItemLetter(ItemBase item)
	{
		switch (item.GetItemKind())
		{
		case ItemBase.ITEM_KIND.INK: return char.ToLowerInvariant(ColorLetter(item.GetDeleteBlockKind()));
		case ItemBase.ITEM_KIND.CONVAIR: return '=';
		case ItemBase.ITEM_KIND.JUMP: return 'J';
		case ItemBase.ITEM_KIND.VACUUM: return 'W';
		case ItemBase.ITEM_KIND.COLOR_BALL: return '*';
		case ItemBase.ITEM_KIND.TUNNEL: return 'T';
		case ItemBase.ITEM_KIND.STAR: return 'S';
		}
		return '?';
	}

	// The app state is the screen ApplicationManager.Change opened (it keeps no state field of its own).
	static string AppState()
	{
		UIManager ui = App.UI;
		if (ui == null) return "-";
		var screens = new KeyValuePair<string, UIController>[]
		{
			new KeyValuePair<string, UIController>("MENU", ui.Menu),
			new KeyValuePair<string, UIController>("GAME", ui.Game),
			new KeyValuePair<string, UIController>("STAGESELECT", ui.StageSelect),
			new KeyValuePair<string, UIController>("RANKING", ui.Ranking),
			new KeyValuePair<string, UIController>("FORTUNETELLING", ui.FortuneTelling),
		};
		foreach (var kv in screens)
		{
			if (kv.Value != null && kv.Value.gameObject.activeSelf) return kv.Key;
		}
		return "-";
	}

	static string GameState()
	{
		return GameController.I != null ? GameController.I.GetCurrentStateNo().ToString() : "-";
	}

	static string PlayerState()
	{
		GameController gc = GameController.I;
		if (gc == null || gc.CurrentObject == null) return "-";
		foreach (Player.STATE s in Enum.GetValues(typeof(Player.STATE)))
		{
			if (gc.CurrentObject.IsState(s)) return s.ToString();
		}
		return "-";
	}

	// The open screens: active NGUI UIControllers and enabled ex2D GUI controllers, in scene order.
	static List<string> Screens()
	{
		var list = new List<string>();
		foreach (GameObject root in UnityHost.Roots)
		{
			Walk(root.transform, t =>
			{
				if (t.GetComponent<UIController>() != null) list.Add(t.name);
				EX2D_GUIController gui = t.GetComponent<EX2D_GUIController>();
				if (gui != null && gui.ControllerEnabled) list.Add(t.name);
			});
		}
		return list;
	}

	static string DialogText()
	{
		UIDialog dialog = App.UI != null ? App.UI.Dialog : null;
		if (dialog == null || !dialog.gameObject.activeInHierarchy) return string.Empty;
		FieldInfo f = typeof(UIDialog).GetField("m_CommonMessage", BindingFlags.NonPublic | BindingFlags.Instance);
		UILabel label = f != null ? f.GetValue(dialog) as UILabel : null;
		return label != null ? OneLine(label.text) : string.Empty;
	}

	// Prints the visible labels (NGUI UILabel, ex2D exSpriteFont) whose text changed since the last report.
	static void PrintLabels()
	{
		var now = new Dictionary<string, string>();
		foreach (GameObject root in UnityHost.Roots)
		{
			Walk(root.transform, t =>
			{
				UILabel l = t.GetComponent<UILabel>();
				if (l != null) now[PathOf(t)] = OneLine(l.text);
				exSpriteFont f = t.GetComponent<exSpriteFont>();
				if (f != null) now[PathOf(t)] = OneLine(f.text);
			});
		}
		foreach (var kv in now)
		{
			string old;
			if (!s_Labels.TryGetValue(kv.Key, out old) || old != kv.Value)
			{
				Console.WriteLine("label " + kv.Key + ": " + kv.Value);
			}
		}
		s_Labels = now;
	}

	// Everything the stand-ins print; their "[Audio] Play <clip>" lines become "[Sound] BGM|SE <key>" through the SoundList.
	static void Print(string line)
	{
		if (line.StartsWith("[Audio] "))
		{
			string clip = line.Substring(line.IndexOf(' ', 8) + 1);
			if (s_SoundKeys == null && GameController.I != null && GameController.I.SoundList != null)
			{
				s_SoundKeys = new Dictionary<string, string>();
				foreach (SoundList.InnerClass c in GameController.I.SoundList.Param)
				{
					s_SoundKeys[Path.GetFileNameWithoutExtension(c.AssetPath)] = (c.SoundType == SoundList.SOUND_TYPE.BGM ? "BGM " : "SE ") + c.SoundKey;
				}
			}
			string key;
			if (s_SoundKeys != null && s_SoundKeys.TryGetValue(Path.GetFileNameWithoutExtension(clip), out key)) line = "[Sound] " + key;
		}
		else if (!line.StartsWith("[") && !s_Log) return;	// the game's own Debug.Log lines: only with CHROMA_LOG=on
		Console.WriteLine(line);
	}

	static bool s_Log = Environment.GetEnvironmentVariable("CHROMA_LOG") == "on";

	// ---------------------------------------------------------------- scene helpers

	static void Walk(Transform t, Action<Transform> visit)
	{
		if (!t.gameObject.activeInHierarchy) return;
		visit(t);
		for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i), visit);
	}

	public static string PathOf(Transform t)
	{
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	// An object by path: its name last, with the other names as ancestors in order. A path whose names are
	// the object's direct parents ("Panel Dialog/Scale/Panel Common/Button OK", or a full path from a root)
	// wins over one that skips some ("Panel Dialog/Button OK"); but active objects first, then scene order.
	static GameObject FindPath(string path)
	{
		string[] names = path.Trim('/').Split('/');
		GameObject[] best = new GameObject[4];	// [direct, active], [skipping, active], [direct, inactive], [skipping, inactive]
		foreach (GameObject root in UnityHost.Roots)
		{
			FindIn(root.transform, names, best);
		}
		foreach (GameObject go in best)
		{
			if (go != null) return go;
		}
		return null;
	}

	static void FindIn(Transform t, string[] names, GameObject[] best)
	{
		if (t.name == names[names.Length - 1] && Matches(t.parent, names, names.Length - 2, false))
		{
			int i = (Matches(t.parent, names, names.Length - 2, true) ? 0 : 1) + (t.gameObject.activeInHierarchy ? 0 : 2);
			if (best[i] == null) best[i] = t.gameObject;
		}
		for (int c = 0; c < t.childCount; c++) FindIn(t.GetChild(c), names, best);
	}

	static bool Matches(Transform t, string[] names, int i, bool direct)
	{
		if (i < 0) return true;
		if (t == null) return false;
		if (t.name == names[i]) return Matches(t.parent, names, i - 1, direct);
		return !direct && Matches(t.parent, names, i, direct);
	}

	static string OneLine(string s)
	{
		return s == null ? string.Empty : s.Replace("\r", "").Replace("\n", "\\n");
	}
}
