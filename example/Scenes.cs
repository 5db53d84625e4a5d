// The example host's scenes: the objects each scene holds and how they are wired, built in code since
// engine scenes are not part of these scripts. Missing art is a blank texture, material, clip or sound.
using UnityEngine;

/// <summary>
/// Builds each level's objects in code; Register ties every builder to a level name, so Host.Load
/// can build it by that name.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Every clip the racer's Animation gets; AddClips gives the Jump clips 0.8 s and the rest 1 s.
	/// </summary>
	public static readonly string[] Clips = { "Amble1", "AmbleBad1", "Canter1", "Gallop1", "Idle1", "Idle2", "Idle3", "Idle4", "IdleDrink1", "IdleEat1",
		"IdleSick1", "Jump1", "Jump2", "Jump3", "Kick1", "Pull1", "PullBad1", "PullBadIdle1", "PullUp1", "Trot1", "Walk1", "WalkFun1", "WalkFun2" };
	/// <summary>
	/// Names of the child objects made under the racer's HorseMesh, each with a renderer.
	/// </summary>
	public static readonly string[] HorseMeshes = { "SuperHorse_Unicornis", "SuperHorse_Pegazus", "SuperHorse_IceSteed", "SuperHorse_FireSteed", "SuperHorse_DemonSteed", "SuperHorse_Mane", "SuperHorse_Tail" };
	public static readonly string[] FurMaterials = { "SH01_Demon_Fur_mat", "SH02_Fire_Fur_mat", "SH03_Ice_Fur_mat", "SH04_Pegazus_Fur_mat", "SH05_Unicornis_Fur_mat" };

	public static void Register()
	{
		Host.Register("TitleMenu", TitleMenu);
		Host.Register("Farm_ios", Farm);
		Host.Register("Stable_ios", Stable);
		Host.Register("Training_ios", Training);
		Host.Register("Race", Race);
	}

	/// <summary>
	/// The position is local, so it is relative to the parent when one is given.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static Texture Tex(string name) { return new Texture { name = name }; }

	/// <summary>
	/// The bounds are a 1 by height by 1 box around the object's position at the time of the call,
	/// and the material is named after the object.
	/// </summary>
	static Renderer Look(GameObject go, float height = 1)
	{
		var r = go.AddComponent<Renderer>();
		r.material = new Material { name = go.name };
		r.bounds = new Bounds(go.transform.position, new Vector3(1, height, 1));
		return r;
	}

	/// <summary>
	/// By default the box is untagged and solid; trigger and tag are set only when passed.
	/// </summary>
	static BoxCollider Box(string name, Transform parent, Vector3 center, Vector3 size, string tag = "Untagged", bool trigger = false)
	{
		var box = Obj(name, parent, center.x, center.y, center.z).AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		box.tag = tag;
		return box;
	}

	static void AddClips(Animation anim, params string[] names)
	{
		// Each clip is added under its own name, so Animation["Jump1"] finds it.
		foreach (var n in names) anim.AddClip(new AnimationClip { name = n, length = n.StartsWith("Jump") ? 0.8f : 1 }, n);
	}

	// The profile with the level loader, the tutorial window and the mouse cursor under it; it is kept
	// across loads, so a scene makes one only when there is none yet.
	static GameObject Profile(bool active)
	{
		// The button sound is registered before the early return, so every scene build has it even
		// when the profile is kept.
		Host.Asset("Sounds/Button", new AudioClip { name = "Button", length = 0.3f });
		// A profile kept from an earlier scene is returned as it is, whatever active says.
		var found = Host.Find("profile");
		if (found != null) return found;
		var prof = Obj("profile");
		prof.AddComponent<profile>();
		var loader = Obj("LevelLoader", prof.transform).AddComponent<levelLoader>();
		loader.t_texture = Tex("Black");
		loader.t_loading = Tex("LoadingScreen");
		loader.gs_demoWatermark = new GUIStyle();
		loader.gs_loadingTip = new GUIStyle();
		Obj("Tutorial", prof.transform).AddComponent<tutorial>();
		Obj("MouseCursor", prof.transform).AddComponent<mouseCursor>();
		prof.SetActive(active);
		return prof;
	}

	static void SlotMenu(string name, GameObject parent)
	{
		// Each slot menu is built hidden, with go_parent set to the object passed in and blank
		// textures, including the Girl and Boy pictures.
		var menu = Obj(name).AddComponent<loadSaveMenu>();
		menu.go_parent = parent;
		menu.t_background = Tex("MenuBackground");
		menu.t_headerHiRes = Tex("Header");
		menu.t_loadHeaderIconHiRes = Tex("LoadIcon");
		menu.t_saveHeaderIconHiRes = Tex("SaveIcon");
		menu.t_girl = Tex("Girl");
		menu.t_boy = Tex("Boy");
		menu.gameObject.SetActive(false);
	}

	static GameObject Hidden(string name) { var go = Obj(name); go.SetActive(false); return go; }

	static void TitleMenu()
	{
		var prof = Profile(false);
		var dict = Obj("Dictionary").AddComponent<dictionary>();
		var menu = Hidden("MainMenu");
		SlotMenu("LoadMenu", menu);
		// The load menu hangs off the hidden MainMenu, and the save menu off a hidden
		// CharacterMenu.
		SlotMenu("SaveMenu", Hidden("CharacterMenu"));
		var lang = Obj("LanguageMenu").AddComponent<languageMenu>();
		lang.go_menu = menu;
		lang.prof = prof;
		lang.go_dictionary = dict.gameObject;
		lang.go_musicCenter = Hidden("MusicCenter");
		lang.t_background = Tex("TitleBackground");
	}

	/// <summary>
	/// branchA adds a BranchA mesh: the farm's tree prefab has one, while the stable's tree does
	/// not.
	/// </summary>
	static tree Tree(Transform parent, bool branchA)
	{
		var t = Obj("Tree", parent).AddComponent<tree>();
		t.b_rotate = true;
		t.i_minAngle = -20;
		t.i_maxAngle = 20;
		AddClips(t.gameObject.AddComponent<Animation>(), "Wind", "Storm");
		Look(Obj("TreeAMesh", t.transform));
		if (branchA) Look(Obj("BranchA", t.transform));
		Look(Obj("BranchB", t.transform));
		return t;
	}

	static void Farm()
	{
		Profile(true);
		var place = Obj("Trees").AddComponent<treePlaceing>();
		var prefab = Tree(null, true).gameObject;
		Host.Prefab(prefab);
		place.go_treePrefab = prefab;
		// Three TreeDummy markers at z 20 and x 0, 10 and 20, each with a ShadowRoot child.
		for (int i = 0; i < 3; i++) Obj("ShadowRoot", Obj("TreeDummy", place.transform, i * 10, 0, 20).transform);
		Obj("ItemCircle", Obj("Brush", null, 0, 0, 5).transform).AddComponent<itemSelectCircleTutorial>();
		SlotMenu("SaveMenu", Hidden("PauseMenu"));
	}

	static void Stable()
	{
		Profile(true);
		var parent = Obj("Stable_ios");
		Tree(parent.transform, false);
		Obj("ShadowRoot", parent.transform);
	}

	static void Training()
	{
		Profile(true);
		Obj("NowObject");
		var keys = Obj("Keys", Obj("Combo01").transform);
		Obj("Start", keys.transform, 0, 0, 5).AddComponent<keyTick>();
		Obj("End", keys.transform, 0, 0, 10).AddComponent<keyTick>().b_last = true;
		var icon = Obj("Icon", keys.transform, 0, 1, 5).AddComponent<keyIcon>();
		// Arrow is the icon's only child, so StartColoring picks it, and it needs the renderer
		// whose material colour keyIcon.Update sets.
		Look(Obj("Arrow", icon.transform));
	}

	// A racer with every part the race's scripts look for, and a chariot behind it.
	static GameObject Racer()
	{
		var racer = Obj("Racer");
		racer.layer = 8;
		racer.AddComponent<Rigidbody>();
		var box = racer.AddComponent<BoxCollider>();
		// The body box runs 1 wide, 2.5 long and 2 high, from y 0 to 2.
		box.center = new Vector3(0, 1, 0);
		box.size = new Vector3(1, 2, 2.5f);
		var controller = racer.AddComponent<ChrController>();
		var input = racer.AddComponent<ChrPlayerInput>();
		var ai = racer.AddComponent<ChrAIInput>();
		input.enabled = ai.enabled = false;
		var setup = racer.AddComponent<PlayerSetup>();
		setup.playerControl = input;
		setup.aiControl = ai;
		racer.AddComponent<Timer>();

		var horse = Obj("Superhorse", racer.transform);
		horse.AddComponent<HorseMulti>();
		var anim = horse.AddComponent<Animation>();
		AddClips(anim, Clips);
		// The controller gets the horse's Animation, which holds every clip in Clips; HorseAnim
		// names four of them.
		controller.a_horse = anim;
		var horseAnim = horse.AddComponent<HorseAnim>();
		horseAnim.s_idleAnim = "Idle1";
		horseAnim.s_walkAnim = "Walk1";
		horseAnim.s_runAnim = "Gallop1";
		horseAnim.s_jumpAnim = "Jump1";
		var mesh = Obj("HorseMesh", horse.transform);
		foreach (var m in HorseMeshes) Look(Obj(m, mesh.transform));

		// A trigger box 1 by 0.4 by 1, centred 1.35 up and so inside the body box's height,
		// carries the ObstacleSensor.
		var sensor = Box("Sensor", Obj("Collider_Body", racer.transform, 0, 1.35f, 0).transform, Vector3.zero, new Vector3(1, 0.4f, 1), "Untagged", true);
		sensor.gameObject.AddComponent<ObstacleSensor>();
		var front = Obj("FrontPoint", racer.transform, 0, 0, 1.2f).AddComponent<AlignToTerrain>();
		var rear = Obj("RearPoint", racer.transform, 0, 0, -1.2f).AddComponent<AlignToTerrain>();
		var pivot = Obj("Pivot", racer.transform).AddComponent<Align>();
		pivot.tr_front = front.transform;
		pivot.tr_rear = rear.transform;
		Obj("CameraTarget", racer.transform, 0, 1.5f, 0);

		var chariot = Obj("Chariot", racer.transform, 0, 0.5f, -2).AddComponent<ChariotAlign>();
		chariot.tr_position = Obj("Hitch", racer.transform, 0, 0.5f, -2).transform;
		chariot.tr_rotation = racer.transform;
		var wheel = Obj("Wheel", chariot.transform, 0, 0, -1.5f);
		Look(wheel);
		// WheelTurn is turned -90 degrees about x and given as tr_wheel the wheel 1.5 behind the
		// chariot.
		var turner = Obj("WheelTurn", chariot.transform).AddComponent<AutoRotate>();
		turner.transform.localRotation = Quaternion.Euler(-90, 0, 0);
		turner.tr_wheel = wheel.transform;
		return racer;
	}

	// The track: a loop of checkpoints around Centre, each a wall running out from it, so a rider who
	// holds Vertical and Horizontal at 1 crosses them in order.
	public static readonly Vector3 Centre = new Vector3(28, 0, -14);

	static void Race()
	{
		// With secondClient on, each network object the race instantiates also gets a second
		// client's copy.
		PhotonNetwork.secondClient = true;
		// The ground's top is at y 0.
		Box("Ground", null, new Vector3(0, -0.5f, 0), new Vector3(400, 1, 400));
		// The mud's top is at 0.01, just above the ground.
		Box("Mud", null, new Vector3(48, -0.49f, -53.5f), new Vector3(8, 1, 8), "SlowingSurface");
		// The hurdle trigger fills y 0 to 1.6, and HurdleTop above it fills 1.6 to 3.5.
		Box("Hurdle", null, new Vector3(26.5f, 0.8f, 19.5f), new Vector3(1, 1.6f, 8), "Obstacle", true);
		Box("HurdleTop", null, new Vector3(26.5f, 2.55f, 19.5f), new Vector3(1, 1.9f, 8), "ObstacleEvade", true);
		Box("Roof", null, new Vector3(8, 3.25f, 13), new Vector3(8, 0.5f, 8));

		var track = Obj("Track").AddComponent<Track>();
		track.laps = 2;
		var checkpoints = new Checkpoint[4];
		for (int i = 0; i < 4; i++)
		{
			// West, north, east, south of the centre: the rider turns right from the start.
			float a = i * Mathf.PI / 2;
			// For i 0, a is 0 and dir is (-1, 0, 0), so Checkpoint0 is centred at (-12, 0, -14)
			// and runs 80 in x, from x -52 to 28, out from Centre. For i 1, dir is (0, 0, 1), so
			// the wall runs 80 in z from Centre north.
			Vector3 dir = new Vector3(-(float)System.Math.Cos(a), 0, (float)System.Math.Sin(a));
			var box = Box("Checkpoint" + i, track.transform, Centre + dir * 40, new Vector3(i % 2 == 0 ? 80 : 1, 6, i % 2 == 0 ? 1 : 80), "Untagged", true);
			checkpoints[i] = box.gameObject.AddComponent<Checkpoint>();
		}
		// The last checkpoint links back to the first, so checkpoint 3's next is checkpoint 0, the
		// finish line.
		for (int i = 0; i < 4; i++) checkpoints[i].next = checkpoints[(i + 1) % 4];
		checkpoints[0].isFinishLine = true;

		var starts = Obj("StartPositions");
		var mgr = Obj("GameNetworkMgr").AddComponent<GameNetworkMgr>();
		mgr.tr_startPositions = new[] { Obj("Start1", starts.transform, 0, 0.1f, 2).transform, Obj("Start2", starts.transform, -3, 0.1f, 2).transform };
		foreach (Transform s in starts.transform) s.gameObject.AddComponent<Helper_Startpos>();
		// The racer becomes a prefab, and the object named PlayerNetwork is the one GameNetworkMgr
		// passes to PhotonNetwork.Instantiate.
		mgr.playerPrefab = Racer();
		Host.Prefab(mgr.playerPrefab);
		var network = Obj("PlayerNetwork");
		// The view observes the PlayerNetwork component, whose stream goes to the view's copies.
		network.AddComponent<PhotonView>().observed = network.AddComponent<PlayerNetwork>();
		Host.Prefab(network);
		foreach (var m in FurMaterials) Host.Asset("Horses/" + m, new Material { name = m });

		var cam = Obj("Main Camera", null, 0, 3, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<SmoothFollowMulti>();
		Obj("Options").AddComponent<Options>();
		var routes = Obj("Routes");
		var selector = routes.AddComponent<RouteSelector>();
		selector.go_routes = new[] { Obj("RouteA", routes.transform), Obj("RouteB", routes.transform) };
		Obj("ReviewHandler").AddComponent<AppReviewHandler>();
		Obj("GPGHandler").AddComponent<GPGHandler>();
		Obj("Orientation").AddComponent<OrientationSwitch>();
		var light = Obj("Light");
		light.AddComponent<Light>();
		light.AddComponent<StableLightShadow>();
	}
}
