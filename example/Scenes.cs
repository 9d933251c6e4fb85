// The start's levels, built in code as the inspector would have set them; no scene files. Art, sound and
// shaders are blank placeholders.
using System;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Game.Start calls this before Application.LoadLevel, because Host.Load looks the name up in
	/// Host.levels at the end of the first frame and only prints an error for a name it lacks.
	/// Registering again just overwrites the same three keys.
	/// </summary>
	public static void Register()
	{
		// These keys are the names that LoadLevel and the command line use, such as the default
		// "Mainmenu".
		Host.levels["Mainmenu"] = Mainmenu;
		Host.levels["Scene"] = Scene;
		Host.levels["Board"] = Board;
	}

	/// <summary>
	/// The parent is set before the local position, so the position given is the offset from that
	/// parent. Objects get the tag "Untagged" unless one is passed.
	/// </summary>
	static GameObject Make(string name, Vector3 position = default, Transform parent = null, string tag = "Untagged")
	{
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.parent = parent;
		g.transform.localPosition = position;
		return g;
	}

	/// <summary>
	/// The center defaults to zero, so the box is centred on the object unless an offset is given.
	/// </summary>
	static Collider Box(GameObject g, Vector3 size, Vector3 center = default)
	{
		Collider box = g.AddComponent<Collider>();
		box.size = size;
		box.center = center;
		return box;
	}

	/// <summary>
	/// The textures carry only a name, enough to tell them apart in printed state.
	/// </summary>
	static Texture2D Art(string name) => new Texture2D { name = name };

	static Animation Clips(GameObject g, params string[] names)
	{
		Animation animation = g.AddComponent<Animation>();
		// Each clip is one second long and is stored under its own name, so it can be played by
		// that name.
		foreach (string name in names) animation.AddClip(new AnimationClip { name = name, length = 1 }, name);
		return animation;
	}

	/// <summary>The object that carries the menu choices across loads, and the menu music.</summary>
	static MusicFadeIn Music(out AllSceneScript remember)
	{
		// Both menu levels call this, so each of them builds its own AllScene and Music objects.
		remember = Make("AllScene").AddComponent<AllSceneScript>();
		GameObject music = Make("Music");
		music.AddComponent<AudioSource>();
		MusicFadeIn fade = music.AddComponent<MusicFadeIn>();
		fade.mainMenuMusic = new AudioClip { name = "menu music" };
		return fade;
	}

	static void Mainmenu()
	{
		MusicFadeIn fade = Music(out AllSceneScript remember);
		GameObject click = Make("ButtonClick");
		click.AddComponent<AudioSource>().clip = new AudioClip { name = "click" };
		NavigationScript menu = Make("Menu").AddComponent<NavigationScript>();
		menu.background = Art("background");
		menu.backgroundcredits = Art("credits");
		menu.playerNone = Art("no rider");
		menu.playerGrinsven = Art("Rider C");
		menu.playerVlaeymans = Art("Rider B");
		menu.playerHolmes = Art("Rider A");
		menu.playerMengelis = Art("Rider D");
		// The names follow the same order as the five textures above, with an empty name for the
		// texture with no rider.
		menu.playerNameArray = new[] { "", "Rider C", "Rider B", "Rider A", "Rider D" };
		menu.remember = remember;
		menu.rememberObject = remember.transform;
		menu.musicFadeIn = fade;
		menu.buttonClick = click;
	}

	static void Board()
	{
		MusicFadeIn fade = Music(out AllSceneScript remember);
		GameObject board = Make("Board");
		Clips(board, "boardAnimation");
		BoardScript boardScript = board.AddComponent<BoardScript>();
		// Both menus are children of the board, so the buttons made below sit two levels under it.
		boardScript.menu1 = Make("menu1", default, board.transform);
		boardScript.menu2 = Make("menu2", default, board.transform);
		foreach (string name in new[] { "single", "multi", "options" })
		{
			GameObject button = Make(name, default, boardScript.menu1.transform);
			button.AddComponent<Renderer>();
			Menu_Offset offset = button.AddComponent<Menu_Offset>();
			// Exactly one of the three flags is true on each button, chosen by that button's name.
			offset.single = name == "single";
			offset.multi = name == "multi";
			offset.options = name == "options";
			offset._parent = boardScript;
		}
		foreach (string name in new[] { "melvenia", "allazo", "jalnevex", "velroro" })
		{
			GameObject button = Make(name, default, boardScript.menu2.transform);
			button.AddComponent<Renderer>();
			Menu_Offset_Player rider = button.AddComponent<Menu_Offset_Player>();
			// As with the menu1 buttons, each rider button has only the flag of its own name set,
			// and all four share the same music, board and AllSceneScript.
			rider.melvenia = name == "melvenia";
			rider.allazo = name == "allazo";
			rider.jalnevex = name == "jalnevex";
			rider.velroro = name == "velroro";
			rider.musicFadeIn = fade;
			rider._parent = boardScript;
			rider.remember = remember;
		}
		Make("StartDemo").AddComponent<ButtonScript>().musicFadeIn = fade;
	}

	/// <summary>The track: ground, spawn with the four riders, control, camera, waypoint loop, AI riders, start gate, obstacle and ad boards.</summary>
	static void Scene()
	{
		// The box is 2 high and centred 1 below the origin, so it spans y from -2 to 0 and its top
		// is the ground level of 0.
		Box(Make("Ground"), new Vector3(1000, 2, 1000), new Vector3(0, -1, 0));
		// The four players below are prefabs outside the scene, so the spawn point is the only
		// player-related object that the level itself holds.
		PlayerSpawn spawn = Make("Spawn", new Vector3(0, 1, 0), null, "Spawn").AddComponent<PlayerSpawn>();
		spawn.melvenia = Player("Melvenia");
		spawn.velroro = Player("Velroro");
		spawn.allazo = Player("Allazo");
		spawn.jalnevex = Player("Jalnevex");
		GameObject control = Make("Control");
		control.AddComponent<UpdateScript>();
		PauseMenuScript pause = control.AddComponent<PauseMenuScript>();
		pause.logoTexture = Art("logo");
		// Host.Each skips disabled scripts, so this gets Awake but no Start, Update or OnGUI until
		// something enables it.
		pause.enabled = false;
		GameObject camera = Make("Main Camera", new Vector3(0, 4, -6), null, "MainCamera");
		camera.AddComponent<Camera>();
		SmoothFollow follow = camera.AddComponent<SmoothFollow>();
		follow.height = 3;
		follow.currentDistance = 6;
		follow.minDistance = 6;
		follow.turnFromInput = 10;
		camera.AddComponent<CameraMBlurScript>().compositeShader = new Shader { name = "motion blur" };
		camera.AddComponent<CameraZoomBlurScript>().ApplyShader = new Shader { name = "zoom blur" };
		// A loop of twelve waypoints on a circle of radius 40 through the start, turning right.
		GameObject waypoints = Make("Waypoints");
		waypoints.AddComponent<Waypoints_Script>();
		for (int i = 1; i <= 12; i++)
		{
			double angle = i * Math.PI / 6;
			// The angle steps by 30 degrees. Waypoint1 is at (5.36, 1, 20), Waypoint3 at (40, 1,
			// 40) and Waypoint6 at (80, 1, 0), and Waypoint12 at 360 degrees lands back on (0, 1,
			// 0).
			Make("Waypoint" + i, new Vector3(40 - 40 * (float)Math.Cos(angle), 1, 40 * (float)Math.Sin(angle)), waypoints.transform, "Waypoint");
		}
		Opponent("Rider AI 1", new Vector3(3, 0.5f, 0), waypoints);
		Opponent("Rider AI 2", new Vector3(6, 0.5f, 0), waypoints);
		GameObject gate = Make("StartGate", new Vector3(3, 0, 3.5f));
		// The box is 12 wide and centred on the gate's x of 3, so it spans x from -3 to 9. That
		// covers the spawn at 0 and both AI riders at 3 and 6, just ahead of them at z 3.5.
		Box(gate, new Vector3(12, 2, 0.5f), new Vector3(0, 1, 0));
		StartGateCollisionScript opening = gate.AddComponent<StartGateCollisionScript>();
		opening.startTime = 3;
		Clips(gate, "up", "fall");
		gate.AddComponent<StartGateScript>().gateCollosion = opening;
		// The object is a unit cube 0.5 up, so its bottom rests on the ground top at 0.
		GameObject obstacle = Make("Obstacle", new Vector3(-10, 0.5f, 15), null, "Object");
		obstacle.AddComponent<Rigidbody>();
		Box(obstacle, Vector3.one);
		GameObject zone = Make("ObstacleZone", new Vector3(-13, 0, 15));
		// This trigger spans x from -14 to -12 and y from 0 to 2 at z 15, which is beside the
		// obstacle rather than around it.
		Box(zone, new Vector3(2, 2, 2), new Vector3(0, 1, 0)).isTrigger = true;
		// The StoKussenReset goes on the obstacle, and the zone's MovementCheck gets a reference
		// to it.
		zone.AddComponent<MovementCheck>().parent = obstacle.AddComponent<StoKussenReset>();
		for (int i = 1; i <= 3; i++)
		{
			// This makes three boards at x -6 and height 2, at z 16, 22 and 28, and each one has
			// only its own number's flag set.
			GameObject board = Make("reclame" + i, new Vector3(-6, 2, 10 + 6 * i));
			board.AddComponent<Renderer>();
			ReclameOffset ad = board.AddComponent<ReclameOffset>();
			ad.reclame1 = i == 1;
			ad.reclame2 = i == 2;
			ad.reclame3 = i == 3;
		}
	}

	/// <summary>A player's rider prefab, tagged Player.</summary>
	static GameObject Player(string name)
	{
		GameObject quad = Make(name, default, null, "Player");
		Car car = quad.AddComponent<Car>();
		Quad(car, -30);
		// Host.Instantiate redirects fields that point into the copied hierarchy. A copy's
		// playerPrefab, car and crash therefore point at that copy's own parts, while
		// crashReplacement still points at the separate ragdoll prefab.
		car.playerPrefab = quad.transform;
		Crash crash = Rider(quad.transform).AddComponent<Crash>();
		crash.car = car;
		crash.crashReplacement = Ragdoll();
		car.crash = crash;
		// Called last, after the whole hierarchy is built. Once out of the scene, neither the quad
		// nor its children get frame messages.
		Host.Prefab(quad);
		return quad;
	}

	/// <summary>An AI rider in the scene, with a rider model that leans with its steering.</summary>
	static void Opponent(string name, Vector3 position, GameObject waypoints)
	{
		// The AI riders stay in the scene untagged, unlike the player prefabs.
		GameObject quad = Make(name, position);
		CarAI car = quad.AddComponent<CarAI>();
		// CarAI brakes with its throttle input, so its brake is off.
		Quad(car, 0);
		car.waypointContainer = waypoints;
		car.maxSteeringAngle = 45;
		car.maxMotorSpeed = 20;
		GameObject rider = Rider(quad.transform);
		Crash_AI crash = rider.AddComponent<Crash_AI>();
		crash.carAI = car;
		crash.crashReplacement = Ragdoll();
		car.crash = crash;
		GameObject model = Make("Model", default, rider.transform);
		Clips(model, "idle", "links", "rechts", "voor", "achter", "jump");
		AnimationScript_AI lean = model.AddComponent<AnimationScript_AI>();
		lean.carAI = car;
		lean.crossFadeTime = 0.2f;
	}

	/// <summary>
	/// What Car and CarAI share: the quad's body, four wheels with WheelQuad, centre of mass, two dust
	/// emitters and the handlebar, with settings that let it ride: rear-wheel drive, front-wheel steering.
	/// </summary>
	static void Quad(dynamic car, float maxBrake)
	{
		// Because car is dynamic, one helper can set the same-named members on both Car and CarAI.
		// A member missing on either type fails only at run time, with a binder exception.
		Transform quad = ((Component)car).transform;
		quad.gameObject.AddComponent<Rigidbody>();
		Box(quad.gameObject, new Vector3(1.2f, 1, 2));
		// The same clip goes to the new AudioSource and to the car's motorSound.
		car.motorSound = quad.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "engine" };
		// The wheels sit at x ±0.5 and z ±0.8, 0.2 below the centre, inside the 1.2 by 2 body box.
		car.wheelFL = Wheel("WheelFL", -0.5f, 0.8f, quad);
		car.wheelFR = Wheel("WheelFR", 0.5f, 0.8f, quad);
		car.wheelBL = Wheel("WheelBL", -0.5f, -0.8f, quad);
		car.wheelBR = Wheel("WheelBR", 0.5f, -0.8f, quad);
		car.centerOfMassObject = Make("CenterOfMass", new Vector3(0, -0.2f, 0), quad).transform;
		car.leftWheelP = Dust("DustLeft", -0.5f, quad);
		car.rightWheelP = Dust("DustRight", 0.5f, quad);
		car.frontWheelSteering = true;
		car.rearWheelDrive = true;
		car.maxSteeringAngle = 40;
		car.motorDrag = 1;
		car.maxAcceleration = 20;
		car.maxBrake = maxBrake;
		car.maxMotorSpeed = 25;
		car.minTorque = 30;
		car.maxTorque = 120;
		// This reads wheelFL back from the car, so it must run after the wheels are assigned
		// above.
		Make("Handlebar", new Vector3(0, 0.5f, 0.6f), quad).AddComponent<volgStuurScript>().wiel = car.wheelFL;
	}

	static Transform Wheel(string name, float x, float z, Transform quad)
	{
		GameObject wheel = Make(name, new Vector3(x, -0.2f, z), quad);
		// The WheelQuad's car, carAI and driven fields keep their defaults here, and its
		// FixedUpdate returns at once while neither car field is set.
		wheel.AddComponent<WheelQuad>();
		return wheel.transform;
	}

	static GameObject Dust(string name, float x, Transform quad)
	{
		GameObject dust = Make(name, new Vector3(x, -0.5f, -0.8f), quad);
		// The emitter starts switched off.
		dust.AddComponent<ParticleEmitter>().enabled = false;
		return dust;
	}

	/// <summary>The rider on the quad, and the ragdoll prefab whose parts are named like his.</summary>
	static GameObject Rider(Transform quad)
	{
		// The rider's Body is at (0, 0.3, 0) and Head at (0, 0.9, 0), while the ragdoll's are at
		// (0, 0.3, 0.2) and (0, 0.5, 0.6): the same names, placed differently.
		GameObject rider = Make("Rider", new Vector3(0, 0.6f, -0.2f), quad);
		Make("Body", new Vector3(0, 0.3f, 0), rider.transform);
		Make("Head", new Vector3(0, 0.9f, 0), rider.transform);
		return rider;
	}

	static Transform Ragdoll()
	{
		// Each call builds a separate ragdoll, so every player prefab and AI rider gets its own.
		GameObject ragdoll = Make("Ragdoll");
		ragdoll.AddComponent<DestroyRagdoll>();
		Make("Body", new Vector3(0, 0.3f, 0.2f), ragdoll.transform);
		Make("Head", new Vector3(0, 0.5f, 0.6f), ragdoll.transform);
		Host.Prefab(ragdoll);
		return ragdoll.transform;
	}
}
