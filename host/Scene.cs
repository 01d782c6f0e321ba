/*
 * Builds the game's scene in code and can restart it. Start reads the assignable static fields of
 * the game and engine assemblies on its first call and writes those values back on every call. It
 * then applies an optional prefs path and setup, loads the scene through Engine.Load(Build) and
 * runs one frame. Build creates objects under the names the scripts look for and fills their
 * fields. The helper builders pass hierarchies to Engine.Prefab, so they leave the scene and
 * appear only as copies the game instantiates. Widgets fills the GUI managers' UIBase fields by
 * reflection, placing each one by its row in Screens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The scene that Unity would load, built in code: the game's objects named as the scripts expect,
/// their fields filled, and the prefabs they instantiate. Start also restarts the game as a new
/// process would: the static fields of the game and the stand-ins go back to their first values.
/// </summary>
public static class Scene
{
	// Widgets a screen draws, top to bottom; the rate window's buttons lie inside the window.
	static readonly string[] Screens = {
		"MainMenu_Background MainMenu_Title MainMenu_Start MainMenu_Kids MainMenu_KidsOff MainMenu_Settings MainMenu_More MainMenu_GameCenter",
		"Settings_Background Settings_Title Settings_Music Settings_Rate Settings_Back Settings_Tutorial Settings_RestorePurchases MainMenu_DisableAds",
		"Tutorial_Background Tutorial_Back",
		"Pause_Background Pause_Title Pause_Menu Pause_Play Pause_FreeGames",
		"Game_Score Game_TXScore Game_Gas Game_TXGas Game_PauseButton",
		"GameOver_Background GameOver_Title GameOver_toScore Score_FreeGames GameOver_YouScoreTX",
		"Score_Background Score_Title Score_toMenu Score_Score1 Score_Score2 Score_Score3",
		"Rate_Like Rate_DontLike Rate_Later Rate_Never",
	};

	/// <summary>
	/// Filled once, on the first Start, so every later Start puts back those first values.
	/// </summary>
	static List<(FieldInfo, object)> statics;

	/// <summary>
	/// Restarts with the given PlayerPrefs file (null keeps the default), runs a test's setup on the
	/// fresh stand-ins, loads the scene and runs its first frame.
	/// </summary>
	public static void Start(string prefsPath = null, Action setup = null)
	{
		// Open generic types are skipped because their static fields cannot be read without type
		// arguments. Const and readonly fields are left out, so only reassignable fields are
		// restored.
		IEnumerable<FieldInfo> fields = new[] { typeof(LevelManager).Assembly, typeof(Engine).Assembly }
			.SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			.Where(f => !f.IsLiteral && !f.IsInitOnly);
		if (statics == null) statics = fields.Select(f => (f, f.GetValue(null))).ToList();
		foreach ((FieldInfo field, object value) in statics) field.SetValue(null, value);
		// Both of these come after the restore, so the restored values cannot overwrite what they
		// set.
		if (prefsPath != null) PlayerPrefs.path = prefsPath;
		setup?.Invoke();
		// During Load, AddComponent sends no Awake; every behaviour gets Awake only once the whole
		// scene exists. The frame that follows runs Start, Update and the first OnGUI, so
		// GUI.drawn already holds the first screen.
		Engine.Load(Build);
		Engine.Frame();
	}

	static void Build()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -15);
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraFollow>();

		new GameObject("Preferences").AddComponent<Preferences>();
		SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
		sound.menuMusic = Sound(sound.gameObject, "menu music", 60, true);
		sound.levelMusic = Sound(sound.gameObject, "level music", 60, true);
		new GameObject("InputManager").AddComponent<InputManager>();

		RoadController road = new GameObject("RoadController").AddComponent<RoadController>();
		road.transform.position = new Vector3(0, -5, -20);
		GameObject segment = new GameObject("Road");
		RoadElement element = segment.AddComponent<RoadElement>();
		element.mesh = segment.AddComponent<MeshRenderer>();
		element.road_space_constant = 40;
		// The segment leaves the scene; only the copies that RoadController instantiates are live
		// road.
		road.segment = Engine.Prefab(segment);

		// One yellow warner prefab is shared by the player and both enemy kinds.
		GameObject yellow = Warner("warner_yellow");
		LevelManager level = new GameObject("LevelManager").AddComponent<LevelManager>();
		level.player = Player(Warner("warner_red"), Warner("warner_green"), yellow);
		level.enemys = new[] { Enemy("Car", 20, yellow), Enemy("Truck", 15, yellow) };
		level.add_timer = AddOn("Clock");
		level.add_coin = AddOn("Coin");
		level.add_sack = AddOn("Sack");
		level.pointer_topleft = new Vector2(-3, 2);
		level.pointer_topright = new Vector2(3, 2);
		level.pointer_bottomleft = new Vector2(-3, -3);
		level.pointer_bottomright = new Vector2(3, -3);
		level.pointer_middle = new Vector2(0, -1);
		// Each pattern pairs enemy spawn points with add-on spawn points; "TOPLEFT BOTTOMRIGHT"
		// gives two enemy positions.
		level.callArray = new[] {
			Pattern("TOPLEFT BOTTOMRIGHT", "MIDDLE"),
			Pattern("TOPRIGHT BOTTOMLEFT", "TOPLEFT MIDDLE"),
			Pattern("MIDDLE", "TOPRIGHT BOTTOMLEFT BOTTOMRIGHT"),
			Pattern("BOTTOMLEFT TOPRIGHT TOPLEFT", "MIDDLE"),
		};

		new GameObject("MasterCenter_IOS").AddComponent<MasterCenter_IOS>();
		new GameObject("MasterCenter_StoreKit").AddComponent<MasterCenter_StoreKit>();
		// Only these two owners get their widget fields filled.
		Widgets(new GameObject("MasterCenter_RateApp").AddComponent<MasterCenter_RateApp>());
		Widgets(new GameObject("GUIManager_Main").AddComponent<GUIManager_Main>());
	}

	/// <summary>
	/// Fills every widget field with a style named after the field and a blank 560x100 texture,
	/// one row of its screen each, in the 640x1136 layout; the rate window is 600x480.
	/// </summary>
	static void Widgets(MonoBehaviour owner)
	{
		foreach (FieldInfo field in owner.GetType().GetFields().Where(f => typeof(UIBase).IsAssignableFrom(f.FieldType))) {
			// The row is the name's index in whichever screen lists it, the largest across all
			// screens. Settings_Rate is index 3, so its y is 20 + 110 * 3 = 350; Rate_Like is
			// index 0 of its own line, so it gets y 20.
			int row = Screens.Select(s => Array.IndexOf(s.Split(' '), field.Name)).Max();
			// Rate_Background is listed in no screen; it gets its own 600x480 size and a fixed
			// position.
			bool window = field.Name == "Rate_Background";
			GUIStyle style = new GUIStyle { name = field.Name };
			style.normal.background = new Texture2D(window ? 600 : 560, window ? 480 : 100);
			UIBase widget = (UIBase)Activator.CreateInstance(field.FieldType);
			// Each widget type must expose a public GS field, which receives the style.
			field.FieldType.GetField("GS").SetValue(widget, style);
			widget.pivotmode = UIBase.PivotMode.Upper_Left;
			widget.Position = window ? new Vector2(20, 300) : new Vector2(40, 20 + 110 * row);
			if (widget is UIAutoText text) text.size = 40;
			field.SetValue(owner, widget);
		}
	}

	static GameObject Player(GameObject red, GameObject green, GameObject yellow)
	{
		GameObject root = new GameObject("Player");
		MyPlayer player = root.AddComponent<MyPlayer>();
		// Every component and child is attached before Prefab, because Engine.Clone copies only
		// what the hierarchy holds.
		player.controller = root.AddComponent<CharacterController>();
		player.engineSource = Sound(root, "engine", 2, true);
		player.systems = new[] { Child(root, "Exhaust L").AddComponent<ParticleSystem>(), Child(root, "Exhaust R").AddComponent<ParticleSystem>() };
		player.F_Wheels = new[] { Child(root, "Wheel L"), Child(root, "Wheel R") };
		player.velocity = 60;
		player.warner_red = red;
		player.warner_green = green;
		player.warner_yellow = yellow;
		GameObject scanner = Child(root, "HitScanner");
		scanner.AddComponent<PlayerHitScanner>().player = player;
		// The hit scanner is a trigger, and the enemy and add-on bodies built by Tagged are not.
		// Engine.Physics needs a trigger on one side, so an overlap of the 2x2x4 box with either
		// kind sends OnTriggerEnter to both objects.
		Collider trigger = scanner.AddComponent<Collider>();
		trigger.size = new Vector3(2, 2, 4);
		trigger.isTrigger = true;
		return Engine.Prefab(root);
	}

	static GameObject Enemy(string name, float speed, GameObject yellow)
	{
		// The wreck is its own prefab outside the enemy hierarchy, so Clone keeps RagCar pointing
		// at this prefab in every enemy copy.
		GameObject wreck = new GameObject("RagCar");
		wreck.AddComponent<RagDestruction>();
		wreck.AddComponent<Rigidbody>();
		wreck.AddComponent<FXPlayer>().sound = Sound(wreck, "crash", 1.5f, false);

		GameObject root = new GameObject(name);
		Enemy enemy = root.AddComponent<Enemy>();
		enemy.controller = root.AddComponent<CharacterController>();
		enemy.mesh = root.AddComponent<SkinnedMeshRenderer>();
		enemy.F_Wheels = new[] { Child(root, "Wheel L"), Child(root, "Wheel R") };
		enemy.speedAcceleration = speed;
		enemy.RagCar = Engine.Prefab(wreck);
		enemy.warner_yellow = yellow;
		// The tag and collider sit on a child named after the tag, not on the root, which stays
		// Untagged. Enemies get a body 4 units long, add-ons one 2 units long.
		Tagged(root, "Enemy", 4);
		return Engine.Prefab(root);
	}

	static GameObject AddOn(string tag)
	{
		GameObject root = new GameObject(tag);
		PowerUp addOn = root.AddComponent<PowerUp>();
		addOn.controller = root.AddComponent<CharacterController>();
		addOn.system = root.AddComponent<ParticleSystem>();
		addOn.trail = new Material();
		addOn.speedAcceleration = 20;
		// Each add-on's tag equals its name: Clock, Coin or Sack.
		Tagged(root, tag, 2);
		return Engine.Prefab(root);
	}

	static GameObject Warner(string name)
	{
		GameObject root = new GameObject(name);
		Warner warner = root.AddComponent<Warner>();
		warner.warner = root.AddComponent<GUIText>();
		warner.fontSize = 40;
		return Engine.Prefab(root);
	}

	static void Tagged(GameObject parent, string tag, float length)
	{
		GameObject body = Child(parent, tag);
		body.tag = tag;
		body.AddComponent<Collider>().size = new Vector3(2, 2, length);
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		// Setting parent adds the child to the parent's children list. Prefab, Wake and Clone walk
		// that list, so a child attached any other way would stay in the scene and would not be
		// copied.
		child.transform.parent = parent.transform;
		return child;
	}

	static AudioSource Sound(GameObject owner, string clip, float length, bool loop)
	{
		AudioSource source = owner.AddComponent<AudioSource>();
		source.clip = new AudioClip(clip, length);
		source.loop = loop;
		return source;
	}

	static CallArray Pattern(string enemies, string addOns)
	{
		// Enum.Parse throws on a name that LevelSpawnPointer lacks, which stops Build.
		return new CallArray {
			enemy_position = enemies.Split(' ').Select(Enum.Parse<LevelManager.LevelSpawnPointer>).ToArray(),
			addcall_position = addOns.Split(' ').Select(Enum.Parse<LevelManager.LevelSpawnPointer>).ToArray(),
		};
	}
}
