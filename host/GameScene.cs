// The "Game" scene, built in code as Unity would load it: the Game root with its cameras, GameController and
// every serialized field it and its states use, the managers (items, background, effects), the ex2D GameUI,
// and the prefabs they instantiate; plus the item prefabs Resources serves under ItemList/<assetName>.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class GameScene
{
	/// <summary>
	/// Layer of the full-screen TouchHitPanel; Program registers this number under the name
	/// "TouchHit" before any scene loads.
	/// </summary>
	public const int TouchHitLayer = 8;
	/// <summary>
	/// Layer of the ex2D GUI camera and its buttons; Program registers it as "GUI", and BuildGameUI
	/// turns it into the mask 1 &lt;&lt; 9 = 512.
	/// </summary>
	public const int GuiLayer = 9;

	/// <summary>
	/// Filled by Build before BuildItemPrefabs runs, because BuildItem hands it to every INK item;
	/// if the order were swapped, ink items would get a null EffectInkPrefab.
	/// </summary>
	static GameObject s_PaintEffect;
	/// <summary>
	/// The order here is the index order of Player.ColorTexture and EffectInk.m_Texture, and it
	/// names their textures, e.g. index 0 gives "player_red" and "paint_red".
	/// </summary>
	static readonly string[] ColorNames = { "red", "green", "blue", "yellow", "purple", "orange" };

	/// <summary>
	/// Registered as the "Game" scene builder. The GUI is built before the GameController, because
	/// the controller's HintControl is looked up under the finished GameUI.
	/// </summary>
	public static void Build()
	{
		// From HostSettings, portrait gives 480 x 800 and landscape gives 800 x 480.
		float w = HostSettings.ScreenWidth, h = HostSettings.ScreenHeight;
		GameObject root = new GameObject("Game");

		Camera main = Node("MainCamera", root, new Vector3(0, 0, -1000)).AddComponent<Camera>();
		main.orthographic = true;
		// Half the screen height as orthographic size makes one world unit one pixel: with h = 800
		// the size is 400 and the view spans 800 units.
		main.orthographicSize = h / 2f;
		main.depth = 0;
		main.backgroundColor = Color.white;

		// ex2D GUI: its own camera and layer, far off to the side so its rays meet only its buttons.
		GameObject uiCamObj = Node("GameUICamera", root, new Vector3(10000, 0, -100));
		// Set before any child is made, because Node copies the parent's layer, so UIRoot, GameUI
		// and its sprites all land on GuiLayer.
		uiCamObj.layer = GuiLayer;
		Camera uiCam = uiCamObj.AddComponent<Camera>();
		uiCam.orthographic = true;
		uiCam.orthographicSize = h / 2f;
		uiCam.depth = 1;
		// Depth 1 with depth-only clearing draws the GUI over the main camera's picture instead of
		// wiping it.
		uiCam.clearFlags = CameraClearFlags.Depth;
		// Local z 100 under a camera at z -100 puts the UI at world z 0, in front of the GUI
		// camera.
		GameObject uiRoot = Node("UIRoot", uiCamObj, new Vector3(0, 0, 100));
		GameUI gameUI = BuildGameUI(uiRoot, uiCam, w, h);

		GameObject stageRoot = Node("StageRoot", root, Vector3.zero);
		GameObject bgRoot = Node("BackGroundRoot", stageRoot, Vector3.zero);
		GameObject itemRoot = Node("ItemRoot", stageRoot, Vector3.zero);
		GameObject panelRoot = Node("PanelRoot", stageRoot, Vector3.zero);
		// With the main camera at z -1000, a larger z is farther away, so planets (z 10) sit
		// behind the floor (z 5), which sits behind items and panels (z 0).
		GameObject planetRoot = Node("PlanetRoot", stageRoot, new Vector3(0, 0, 10));

		// The board's floor: a Tile mesh (8 x 8 quads) under the blocks.
		GameObject floor = Node("Floor", stageRoot, new Vector3(0, 0, 5));
		floor.AddComponent<MeshFilter>();
		floor.AddComponent<MeshRenderer>();
		Tile tile = floor.AddComponent<Tile>();
		// Tile's fields are private, so Set writes them by reflection.
		Set(tile, "sprite", Sprite("FloorSprite", floor, "floor"));
		Set(tile, "size", new Vector2(288, 288));
		Set(tile, "x", 8);
		Set(tile, "y", 8);

		GameObject touch = Node("TouchHitPanel", root, Vector3.zero);
		touch.layer = TouchHitLayer;
		// The collider is twice the screen in each direction, centred on the origin, so a touch
		// anywhere in the view hits it.
		touch.AddComponent<BoxCollider>().size = new Vector3(w * 2, h * 2, 1);

		GameController gc = Node("GameController", root, Vector3.zero).AddComponent<GameController>();
		gc.LandscapeMode = HostSettings.Landscape;
		gc.HowToPanelNum = 4;
		gc.AddisUp = false;
		gc.UseStageSelect = true;
		gc.ScreenSize = new Vector2(w, h);
		gc.MainCamera = main;
		gc.UIRoot = uiRoot;
		gc.StageRoot = stageRoot;
		gc.PanelRoot = panelRoot;
		gc.PlanetRoot = planetRoot;
		gc.TouchHitPanel = touch;
		gc.PostEffect = Sprite("PostEffect", stageRoot, "post_effect");
		gc.EffectPanel = BuildResultEffect(root);
		gc.HintFingerObj = Sprite("HintFinger", root, "hint_finger").gameObject.AddComponent<HintFinger>();
		// Depends on BuildGameUI naming the hint button "PressHint" and giving it a
		// HintController; renaming either leaves this lookup failing.
		gc.HintControl = gameUI.transform.FindChild("PressHint").GetComponent<HintController>();
		// The as-cast yields null when the asset is missing or has another type.
		gc.StageListObj = Resources.Load("StageList", typeof(StageList)) as StageList;
		gc.SoundList = Resources.Load("SoundList", typeof(SoundList)) as SoundList;
		gc.PlayerPrefab = BuildPlayer();
		// One effect and one backdrop per planet, indexed by the PLANET value; the loop fills
		// every slot from 0 to NUM - 1.
		gc.PlanetEffectPrefab = new GameObject[(int)GameController.PLANET.NUM];
		gc.PlanetBackPrefab = new PlanetBase[(int)GameController.PLANET.NUM];
		for (int i = 0; i < (int)GameController.PLANET.NUM; i++)
		{
			gc.PlanetEffectPrefab[i] = BuildPlanetEffect((GameController.PLANET)i);
			gc.PlanetBackPrefab[i] = BuildPlanet((GameController.PLANET)i);
		}

		ItemManager items = Node("ItemManager", root, Vector3.zero).AddComponent<ItemManager>();
		items.ItemRoot = itemRoot;

		BackGroundManager bgm = Node("BackGroundManager", root, Vector3.zero).AddComponent<BackGroundManager>();
		bgm.BackGroundRoot = bgRoot;
		bgm.BackGroundPrefab = BuildBackGround();

		EffectManager effects = Node("EffectManager", root, Vector3.zero).AddComponent<EffectManager>();
		// Indexed by EffectBase.KIND; PAINT is the one slot this builder fills.
		effects.EffectBaseList = new GameObject[(int)EffectBase.KIND.NUM];
		s_PaintEffect = BuildPaintEffect();
		effects.EffectBaseList[(int)EffectBase.KIND.PAINT] = s_PaintEffect;

		// Must stay after s_PaintEffect is set, since ink items copy it.
		BuildItemPrefabs();
	}

	// ---------------------------------------------------------------- GUI

	static GameUI BuildGameUI(GameObject parent, Camera cam, float w, float h)
	{
		GameObject go = Node("GameUI", parent, Vector3.zero);
		GameUI ui = go.AddComponent<GameUI>();
		ui.GUICamera = cam;
		ui.GUILayerMask = 1 << GuiLayer;
		ui.ControllerEnabled = true;
		ui.BackKeyEnabled = true;
		ui.m_Atlas = Atlas("button_pause", "button_retry", "button_hint", "button_hint_num", "button_stageselect", "hint_cover");

		// The buttons sit 40 units inside the top corners: in portrait x = 200 and y = 360, so
		// pause is at (-200, 360), retry at (-120, 360), stage select at (120, 360) and hint at
		// (200, 360).
		float x = w / 2f - 40f, y = h / 2f - 40f;
		Button(go, "PressPause", new Vector3(-x, y, 0), "button_pause");
		Button(go, "PressRetry", new Vector3(-x + 80f, y, 0), "button_retry");
		Button(go, "PressStageSelect", new Vector3(x - 80f, y, 0), "button_stageselect");
		GameObject hint = Button(go, "PressHint", new Vector3(x, y, 0), "button_hint");
		hint.AddComponent<HintController>();
		ui.m_HintCollision = hint.GetComponent<BoxCollider>();
		ui.m_HintFrame = Sprite("HintFrame", hint, "button_hint_num");
		// z -1 brings the count nearer the GUI camera than the frame, so it is drawn on top of it.
		ui.m_HintFont = Node("HintCount", hint, new Vector3(16, -16, -1)).AddComponent<exSpriteFont>();
		ui.m_HintCover = Sprite("HintCover", hint, "hint_cover").gameObject;
		ui.m_Ad = Sprite("Ad", go, "ad_debug").gameObject;
		return ui;
	}

	/// <summary>
	/// The object's name doubles as the MethodToInvoke handed to EX2D_Button, with the GameUI
	/// object as the callback target. The 64 x 64 collider on GuiLayer is what the GUI camera's
	/// rays hit.
	/// </summary>
	static GameObject Button(GameObject ui, string name, Vector3 pos, string sprite)
	{
		exSprite s = Sprite(name, ui, sprite);
		s.transform.localPosition = pos;
		s.gameObject.layer = GuiLayer;
		s.gameObject.AddComponent<BoxCollider>().size = new Vector3(64, 64, 10);
		EX2D_Button b = s.gameObject.AddComponent<EX2D_Button>();
		b.CallBackClass = ui;
		b.MethodToInvoke = name;
		return s.gameObject;
	}

	// ---------------------------------------------------------------- objects in the scene

	static ResultEffect BuildResultEffect(GameObject parent)
	{
		// z -130 places the result effect nearer the main camera than the stage at z 0.
		GameObject go = Node("EffectPanel", parent, new Vector3(0, 0, -130));
		GameObject ring = Node("Effect_HeartRing", go, Vector3.zero);
		ring.AddComponent<ParticleSystem>();
		Node("Effect_HeartGlitter", ring, Vector3.zero).AddComponent<ParticleSystem>();
		Node("Effect_HeartGlitterColor", ring, Vector3.zero).AddComponent<ParticleSystem>();
		Sprite("Halo1", go, "halo");
		Sprite("Halo2", go, "halo");
		exSprite back = Sprite("Back", go, "white");
		// Alpha 0 starts the black backing fully transparent.
		back.color = new Color(0, 0, 0, 0);
		return go.AddComponent<ResultEffect>();
	}

	// ---------------------------------------------------------------- prefabs

	static GameObject BuildPlayer()
	{
		GameObject go = new GameObject("Player");
		Player p = go.AddComponent<Player>();
		SmoothMoves.BoneAnimation anim = go.AddComponent<SmoothMoves.BoneAnimation>();
		foreach (string d in new[] { "d_", "u_", "l_" })
		{
			foreach (string a in new[] { "walk", "idle", "convair", "jump_paint", "jump", "jump_trampoline", "jump_trampoline_start" })
			{
				Clip(anim.clips, d + a, 0.5f, a == "walk" || a == "idle" || a == "convair");
			}
		}
		Clip(anim.clips, "clear_start", 1.0f, false);
		Clip(anim.clips, "clear_loop", 1.0f, true);
		Clip(anim.clips, "vaccum", 0.5f, true);
		Clip(anim.clips, "title", 1.0f, true);
		p.BodySprite = Sprite("Body", go, "player_body");
		p.FaceSprite = Sprite("Face", go, "player_face");
		// A null parent makes the shadow a root object, marked as a prefab rather than parented to
		// the player.
		p.ShadowPrefab = Prefab(Sprite("PlayerShadow", null, "shadow").gameObject);
		p.PlayerMaterial = new Material(Shader.Find("Unlit/Transparent"));
		p.ColorTexture = new Texture2D[ColorNames.Length];
		for (int i = 0; i < ColorNames.Length; i++)
		{
			// One blank 256 x 256 texture per ColorNames entry, in the same order.
			p.ColorTexture[i] = new Texture2D(256, 256);
			p.ColorTexture[i].name = "player_" + ColorNames[i];
		}
		return Prefab(go);
	}

	static GameObject BuildBackGround()
	{
		GameObject go = new GameObject("BackGround");
		BackGroundBase bg = go.AddComponent<BackGroundBase>();
		Sprite("BackSprite", go, "base_background");
		Sprite("TileSprite", go, "base_background");
		Sprite("GlareSprite", go, "glare");
		bg.AtlasInfo = Atlas("base_background", "block_red", "block_green", "block_blue", "block_yellow", "block_purple", "block_orange", "glare");
		exSprite paint = Sprite("PaintAnim", null, "paint_00");
		paint.gameObject.AddComponent<exSpriteAnimation>().clips.Add(new exSpriteAnimation.Clip { name = "BlockDelete1Anim", length = 0.1f });
		bg.PaintAnimPrefab = Prefab(paint.gameObject);
		return Prefab(go);
	}

	static GameObject BuildPaintEffect()
	{
		GameObject go = new GameObject("EffectInk");
		EffectInk ink = go.AddComponent<EffectInk>();
		GameObject child = Node("PaintEffect", go, Vector3.zero);
		child.AddComponent<MeshFilter>();
		child.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Unlit/Transparent"));
		ink.m_Texture = new Texture2D[ColorNames.Length];
		for (int i = 0; i < ColorNames.Length; i++)
		{
			ink.m_Texture[i] = new Texture2D(128, 128);
			ink.m_Texture[i].name = "paint_" + ColorNames[i];
		}
		return Prefab(go);
	}

	static GameObject BuildPlanetEffect(GameController.PLANET planet)
	{
		GameObject go = new GameObject("PlanetEffect" + planet);
		TiledEXSprite tiled = go.AddComponent<TiledEXSprite>();
		// The star tile is built as its own prefab and laid out 2 x 2 over a screen-sized area,
		// with odd tiles flipped.
		Set(tiled, "spritePrefab", Prefab(Sprite("StarTile" + planet, null, "space_tile").gameObject).GetComponent<exSprite>());
		Set(tiled, "size", new Vector2(HostSettings.ScreenWidth, HostSettings.ScreenHeight));
		Set(tiled, "flipOdd", true);
		Set(tiled, "x", 2);
		Set(tiled, "y", 2);
		Set(Sprite("Twinkle", go, "twinkle").gameObject.AddComponent<TransformRotator>(), "speed", 10f);
		return Prefab(go);
	}

	// The four planets (GREEN, BLUE, YELLOW, RED) with the objects their scripts animate.
	static PlanetBase BuildPlanet(GameController.PLANET planet)
	{
		GameObject go = new GameObject("Planet" + planet);
		// The default branch catches RED and any other value, so p is assigned on every path.
		PlanetBase p = null;
		switch (planet)
		{
		case GameController.PLANET.GREEN:
			PlanetGreen g = go.AddComponent<PlanetGreen>();
			g.Wood1Obj = Child(go, "Wood1");
			g.Wood2Obj = Child(go, "Wood2");
			g.Cloud1Obj = Child(go, "Cloud1");
			g.Cloud2Obj = Child(go, "Cloud2");
			g.Cloud3Obj = Child(go, "Cloud3");
			g.UFOObj = Child(go, "UFO");
			g.UFOObjShadow = Child(go, "UFOShadow");
			p = g;
			break;
		case GameController.PLANET.BLUE:
			PlanetBlue b = go.AddComponent<PlanetBlue>();
			b.MoutainObj = Child(go, "Mountain");
			b.Gate = Child(go, "Gate");
			b.Doom = Child(go, "Doom");
			b.SnowMan = Child(go, "SnowMan");
			b.UZU1 = Child(go, "UZU1");
			b.UZU2 = Child(go, "UZU2");
			p = b;
			break;
		case GameController.PLANET.YELLOW:
			PlanetYellow y = go.AddComponent<PlanetYellow>();
			y.Saboten1Obj = Child(go, "Saboten1");
			y.Saboten2Obj = Child(go, "Saboten2");
			y.Saboten3Obj = Child(go, "Saboten3");
			y.RocketObj = Child(go, "Rocket");
			y.PyramidObj = Child(go, "Pyramid");
			y.ParmObj = Child(go, "Parm");
			y.SpaceShadowFlag = true;
			p = y;
			break;
		default:
			PlanetRed r = go.AddComponent<PlanetRed>();
			r.MoutainObj = Child(go, "Mountain");
			r.MachineObj = Child(go, "Machine");
			r.Stone = Child(go, "Stone");
			r.SpaceShadowFlag = true;
			p = r;
			break;
		}
		// Parts every planet has, added after the type-specific ones.
		p.PlanetObj = Child(go, "Planet");
		p.SpaceObj = Child(go, "Space");
		p.SpaceShadowObj = Child(go, "SpaceShadow");
		// Marks the object as a prefab; the caller gets the PlanetBase component, not the
		// GameObject.
		Prefab(go);
		return p;
	}

	// ---------------------------------------------------------------- items

	// Asset names the stage data uses besides the ItemBase.KIND names (each KIND is served under its own name).
	static readonly Dictionary<string, ItemBase.KIND> ItemNames = new Dictionary<string, ItemBase.KIND>
	{
		{ "A_STAR", ItemBase.KIND.ACHIVEMENT_STAR },
	};

	/// <summary>
	/// Registers one prefab per item asset name. Every KIND except NONE, NUM and ACHIVEMENT_STAR is
	/// served under its own name, and ACHIVEMENT_STAR only under "A_STAR", e.g. at
	/// "ItemList/A_STAR".
	/// </summary>
	static void BuildItemPrefabs()
	{
		// A single shadow prefab shared by every item.
		GameObject shadow = Prefab(Sprite("ItemShadow", null, "shadow").gameObject);
		// Copied so the static ItemNames table is never changed.
		var names = new Dictionary<string, ItemBase.KIND>(ItemNames);
		foreach (ItemBase.KIND kind in Enum.GetValues(typeof(ItemBase.KIND)))
		{
			if (kind != ItemBase.KIND.NONE && kind != ItemBase.KIND.NUM && kind != ItemBase.KIND.ACHIVEMENT_STAR) names[kind.ToString()] = kind;
		}
		foreach (KeyValuePair<string, ItemBase.KIND> kv in names)
		{
			UnityHost.RegisterResource("ItemList/" + kv.Key, BuildItem(kv.Key, kv.Value, shadow));
		}
	}

	static GameObject BuildItem(string name, ItemBase.KIND kind, GameObject shadow)
	{
		GameObject go = new GameObject(name);
		// The sprite name is the asset name in lower case, e.g. "A_STAR" becomes "a_star".
		Sprite(go, name.ToLowerInvariant());
		string k = kind.ToString();
		ItemBase item;
		// The branch is chosen by the KIND's name, checked by prefix in this order; a kind
		// matching none, such as ACHIVEMENT_STAR, becomes a star.
		if (k.StartsWith("INK_"))
		{
			ItemInk ink = go.AddComponent<ItemInk>();
			ink.ItemKind = ItemBase.ITEM_KIND.INK;
			ink.UseDeleteFlag = true;
			ink.SamePlayerColorFlag = true;
			// Adds this ink's own sprite name to the shared atlas.
			ink.AtlasInfo = Atlas(name.ToLowerInvariant());
			ink.EffectInkPrefab = s_PaintEffect;
			Sprite("Frame", go, "ink_frame");
			Sprite("Cover", go, "ink_cover");
			item = ink;
		}
		else if (k.StartsWith("GIMMICK_CONVAIR_"))
		{
			ItemConvair c = go.AddComponent<ItemConvair>();
			c.ItemKind = ItemBase.ITEM_KIND.CONVAIR;
			c.Direction = Dir(k);
			item = c;
		}
		else if (k == "GIMMICK_JUMP")
		{
			item = go.AddComponent<ItemJump>();
			item.ItemKind = ItemBase.ITEM_KIND.JUMP;
		}
		else if (k.StartsWith("GIMMICK_VACUUM_"))
		{
			ItemVacuum v = go.AddComponent<ItemVacuum>();
			v.ItemKind = ItemBase.ITEM_KIND.VACUUM;
			v.Direction = Dir(k);
			v.NoApproachFlag = true;
			exSprite fx = Sprite("VacuumEffect", null, "vacuum_effect");
			fx.gameObject.AddComponent<EffectVacuum>();
			v.VacuumEffectPrefab = Prefab(fx.gameObject);
			v.GuideEffectPrefab = Prefab(Sprite("VacuumGuide", null, "vacuum_guide").gameObject);
			item = v;
		}
		else if (k.StartsWith("GIMMICK_COLOR_BALL_"))
		{
			ItemColorBall b = go.AddComponent<ItemColorBall>();
			b.ItemKind = ItemBase.ITEM_KIND.COLOR_BALL;
			// Takes the text after the prefix as a BackGroundBase.KIND name, so
			// GIMMICK_COLOR_BALL_X gives KIND X; Enum.Parse throws if no such member exists.
			b.ItemColor = (BackGroundBase.KIND)Enum.Parse(typeof(BackGroundBase.KIND), k.Substring("GIMMICK_COLOR_BALL_".Length));
			item = b;
		}
		else if (k.StartsWith("GIMMICK_TUNNEL_"))
		{
			item = go.AddComponent<ItemTunnel>();
			item.ItemKind = ItemBase.ITEM_KIND.TUNNEL;
		}
		else
		{
			ItemStar s = go.AddComponent<ItemStar>();
			s.ItemKind = ItemBase.ITEM_KIND.STAR;
			s.ThroughFlag = true;
			GameObject body = Node("Body", go, Vector3.zero);
			Sprite("Star", body, "star");
			Sprite("Back", body, "star_back");
			GameObject loop = Node("StarParticle", null, Vector3.zero);
			loop.AddComponent<ParticleSystem>();
			s.ParticlePrefab = Prefab(loop);
			GameObject once = Node("StarParticleOneShot", null, Vector3.zero);
			ParticleSystem burst = once.AddComponent<ParticleSystem>();
			burst.loop = false;
			burst.duration = 0.5f;
			burst.startLifetime = 0.5f;
			once.AddComponent<AutoRemover>();
			s.ParticleOneShotPrefab = Prefab(once);
			item = s;
		}
		item.Kind = kind;
		item.ShadowFlag = true;
		item.ShadowPrefab = shadow;
		// The shadow sits 4 units below the item.
		item.ShadowPosition = new Vector2(0, -4);
		return Prefab(go);
	}

	/// <summary>
	/// Checks the suffix in the order LEFT, RIGHT, UP: GIMMICK_VACUUM_UP gives UP, and any other
	/// ending, DOWN included, gives DOWN.
	/// </summary>
	static Player.DIR Dir(string kind)
	{
		if (kind.EndsWith("LEFT")) return Player.DIR.LEFT;
		if (kind.EndsWith("RIGHT")) return Player.DIR.RIGHT;
		if (kind.EndsWith("UP")) return Player.DIR.UP;
		return Player.DIR.DOWN;
	}

	// ---------------------------------------------------------------- helpers

	static GameObject Node(string name, GameObject parent, Vector3 localPos)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.layer = parent.layer;
		}
		go.transform.localPosition = localPos;
		return go;
	}

	/// <summary>
	/// Makes a sprite child whose sprite is the lower-cased name, e.g. "Wood1" uses "wood1".
	/// </summary>
	static GameObject Child(GameObject parent, string name)
	{
		return Sprite(name, parent, name.ToLowerInvariant()).gameObject;
	}

	static exSprite Sprite(string name, GameObject parent, string spriteName)
	{
		return Sprite(Node(name, parent, Vector3.zero), spriteName);
	}

	static exSprite Sprite(GameObject go, string spriteName)
	{
		exSprite s = go.AddComponent<exSprite>();
		// Arguments are evaluated left to right, so Atlas runs first, creating s_Atlas and adding
		// the name before GetIndexByName reads it; on the very first call, reversing them would
		// dereference null.
		s.SetSprite(Atlas(spriteName), s_Atlas.GetIndexByName(spriteName));
		return s;
	}

	// One atlas for every sprite of the scene; the names are added as they are used.
	static exAtlas s_Atlas;
	static readonly List<string> s_SpriteNames = new List<string>();

	/// <summary>
	/// Loads the shared atlas on first use, then appends each unseen name. Names are only ever
	/// appended, so the index of a sprite already set never shifts. Called with no names, it just
	/// returns the atlas.
	/// </summary>
	static exAtlas Atlas(params string[] sprites)
	{
		if (s_Atlas == null)
		{
			// The game's atlas data (Resources/Atlas/Game), extended with the host's placeholder sprites.
			s_Atlas = Resources.Load("Atlas/Game", typeof(exAtlas)) as exAtlas ?? ScriptableObject.CreateInstance<exAtlas>();
			s_Atlas.name = "Game";
			if (s_Atlas.spriteNames != null) s_SpriteNames.AddRange(s_Atlas.spriteNames);
		}
		foreach (string name in sprites)
		{
			if (!s_SpriteNames.Contains(name)) s_SpriteNames.Add(name);
		}
		// Rebuilt after every call so the atlas always lists every name used so far.
		s_Atlas.spriteNames = s_SpriteNames.ToArray();
		return s_Atlas;
	}

	static void Clip(List<SmoothMoves.BoneAnimation.Clip> clips, string name, float length, bool loop)
	{
		clips.Add(new SmoothMoves.BoneAnimation.Clip { name = name, length = length, loop = loop });
	}

	/// <summary>
	/// Marks the object with UnityHost and returns it unchanged, so calls can be chained.
	/// </summary>
	static GameObject Prefab(GameObject go)
	{
		UnityHost.MarkPrefab(go);
		return go;
	}

	// Sets a [SerializeField] private field, as the scene file would.
	static void Set(object target, string field, object value)
	{
		// A misspelt name leaves f null, and the next line then throws NullReferenceException, so
		// names must match the component's field exactly.
		FieldInfo f = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		f.SetValue(target, value);
	}
}
