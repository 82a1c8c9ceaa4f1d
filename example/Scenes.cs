// The engine's part of a level scene: builds what the engine would load for CanyonMySceneLv1..4,
// out of the game's own classes with the inspector values that the scene sets. The player faces +z
// from the origin, with the wall Wall1 ahead; the enemies of levels 3 and 4 start 160 ahead, 60 ahead
// of their tanks' roots.
using System;
using UnityEngine;

/// <summary>
/// Build runs inside Host.LoadScene while its loading flag is set, so Awaken skips objects as they
/// are made; after Build returns, LoadScene wakes each root object that is still active and in the
/// scene. The static fields keep shared objects so that Tank and Missile can refer to them, and
/// each build overwrites them.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Must be set before any Label, Slider or Toggle call, since they use it as the default
	/// parent.
	/// </summary>
	static Transform ui;
	static GameObject decal, fog, shockWave, marker;

	public static void Build(string name) {
		int level;
		// "CanyonMySceneLv" has 15 characters, so "CanyonMySceneLv3" leaves "3";
		// "CanyonMySceneLv01" reads as 1 and is accepted, while "CanyonMySceneLv5" fails the range
		// check and loads nothing.
		if (!name.StartsWith("CanyonMySceneLv") || !int.TryParse(name.Substring(15), out level) || level < 1 || level > 4) {
			Console.WriteLine("Scene " + name + ": no scripts here, so it is empty");
			return;
		}
		Console.WriteLine("Scene " + name);
		// UIRoot comes first so every UI object below can hang from it.
		ui = Make("UIRoot", null, Vector3.zero, "UIRoot").transform;
		Make("MainCamera", null, new Vector3(0, 5, -10), "MainCamera").AddComponent<Camera>();
		Make("UICamera", ui, Vector3.zero, "uiCamera").AddComponent<Camera>();
		Make("Light", null, Vector3.zero, "dirLight").AddComponent<Light>();
		GameObject popups = Make("MissileHud", ui, Vector3.zero, "missHudTag");
		popups.AddComponent<HUDText>();
		popups.AddComponent<UIFollowTarget>();
		Make("Target", null, new Vector3(0, 2, 60.5f), "targetMainMajor");

		GameObject hud = Make("HUD", ui, Vector3.zero, "rockFuel");
		enableComponentSC markers = hud.AddComponent<enableComponentSC>();
		markers.fuelBarComp = Make("FuelBar", hud.transform, Vector3.zero);
		markers.fuelBarComp.AddComponent<UISlider>();
		// The fuel bar starts inactive, so Awaken skips it after the build.
		markers.fuelBarComp.SetActive(false);
		markers.hudSquaring = Make("SquareMarker", hud.transform, Vector3.zero).AddComponent<UIFollowTarget>();
		markers.hudCircle = Make("CircleMarker", hud.transform, Vector3.zero).AddComponent<UIFollowTarget>();

		// Wall1 stands at the same point as the Target object, 60.5 ahead of the player.
		Wall("Wall1", new Vector3(0, 2, 60.5f));
		Wall("Wall2", new Vector3(-50, 2, 90));
		Wall("Wall3", new Vector3(50, 2, 90));

		// Prefab takes these out of the scene list, so they never wake or update; they only serve
		// as templates to copy.
		decal = Prefab(Make("AimDecal", null, Vector3.zero));
		fog = Prefab(Make("FireFog", null, Vector3.zero));
		// The marker is parented to UIRoot before it becomes a prefab; MakePrefab leaves the
		// parent alone and only removes it from the scene.
		marker = Make("MissileMarker", ui, Vector3.zero, "missHudTag");
		marker.AddComponent<UIFollowTarget>();
		Prefab(marker);
		// The shock wave must exist before the first Tank call, because every Missile stores it.
		shockWave = Make("ShockWave", null, Vector3.zero, "ShockWave");
		Collider waveCollider = shockWave.AddComponent<Collider>();
		waveCollider.isTrigger = true;
		waveCollider.radius = 1;
		ShockWaveDestroySc wave = shockWave.AddComponent<ShockWaveDestroySc>();
		wave.destroyTime = 1;
		wave.bloatSpeed = 0.1f;
		// The explosions become prefabs inside Explosion, before the shock wave holding them is
		// made one.
		wave.explosion = Explosion("LargeExplosion");
		wave.explosionSmall = Explosion("SmallExplosion");
		wave.smallExplodionSFX = shockWave.AddComponent<AudioSource>();
		wave.largeExplodionSFX = shockWave.AddComponent<AudioSource>();
		Prefab(shockWave);

		GameObject levelControl = Make("LevelControl", null, Vector3.zero);
		UILabel clock = Label("Clock");
		GameObject gameOver = Make("GameOverMenu", ui, Vector3.zero);
		// The level scripts come first, so that each frame they see the score before levelControlSC
		// updates the high score.
		level1SC level1 = Level(levelControl.AddComponent<level1SC>(), 1, clock, gameOver, 120);
		Level2SC level2 = Level(levelControl.AddComponent<Level2SC>(), 2, clock, gameOver, 120);
		Level3SC level3 = Level(levelControl.AddComponent<Level3SC>(), 3, clock, gameOver, 180);
		Level4SC level4 = Level(levelControl.AddComponent<Level4SC>(), 4, clock, gameOver, 180);
		levelControlSC control = levelControl.AddComponent<levelControlSC>();
		control.level1 = level1;
		control.level2 = level2;
		control.level3 = level3;
		control.level4 = level4;
		control.moneyLable = Label("Money");
		GameObject pause = Make("PauseMenu", ui, Vector3.zero);
		control.pauseMenuUI = pause;
		// The score is shown in two places: a label under UIRoot and one inside the game-over
		// menu.
		control.displayScore = new[] { Label("Score"), Label("GameOverScore", gameOver.transform) };
		control.displayHighScore = new[] { Label("HighScore") };
		Label("Paused", pause.transform).text = "PAUSED";
		// Both menus are switched off only after their child labels exist, so the whole subtree
		// starts inactive and is not woken.
		gameOver.SetActive(false);
		pause.SetActive(false);

		// The player's tank has no prefix, so its model objects carry the bare names that the Find
		// calls just below look up; enemy parts always carry an "EnemyN " prefix.
		controlAddSequence player = Tank("", Vector3.zero, Vector3.zero, false);
		control.AntiTank = GameObject.Find("AntiTank");
		control.T90A = GameObject.Find("T90A");
		control.Abraham = GameObject.Find("Abraham");
		control.Ozelet = GameObject.Find("Ozelet");

		// Level 3 gets 2 enemies, level 4 gets 3, and levels 1 and 2 get none, which leaves
		// hostile an empty array.
		int enemies = level == 3 ? 2 : level == 4 ? 3 : 0;
		GameObject[] hostile = new GameObject[enemies];
		for (int i = 0; i < enemies; i++) {
			// For enemy 1, the root is at (-40, 0, 100) and the body at local (0, 0, 60), so the
			// body stands at (-40, 0, 160) in the world. The prefix "Enemy1 " ends in a space.
			controlAddSequence enemy = Tank("Enemy" + (i + 1) + " ", new Vector3(new[] { -40, 40, 25 }[i], 0, 100), new Vector3(0, 0, 60), true);
			// The Control's parent is the tank's root, so the whole enemy tank starts inactive and
			// is skipped when the scene wakes.
			hostile[i] = enemy.transform.parent.gameObject;
			hostile[i].SetActive(false);
		}
		// Levels 3 and 4 share one array, so both refer to the same enemy roots.
		level3.hostile = hostile;
		level4.hostile = hostile;
	}

	static T Level<T>(T script, int level, UILabel clock, GameObject gameOver, float missionTime) where T : MonoBehaviour {
		// dynamic sets the fields by name at run time, so all four level classes pass through
		// here; if a class lacks one of these fields, Build throws.
		dynamic fields = script;
		fields.clocked = true;
		fields.missionTime = missionTime;
		fields.displayTime = clock;
		fields.gameOverMenu = gameOver;
		// Each level gets its own skybox material, named after its number, for example "SkyLv3".
		fields.levSkybox = new Material("SkyLv" + level);
		script.enabled = false;
		return script;
	}

	/// <summary>One tank, the player's or an enemy's: its root stands at rootAt, its body and sight at bodyAt
	/// within the root, facing the player's start (an enemy) or +z (the player).</summary>
	static controlAddSequence Tank(string prefix, Vector3 rootAt, Vector3 bodyAt, bool enemy) {
		GameObject root = Make(prefix + "Tank", null, rootAt);
		// For an enemy, the look direction is minus the body's position, which points from the
		// body back to the origin; for enemy 1 that is (40, 0, -160). The player faces +z.
		Quaternion facing = enemy ? Quaternion.LookRotation(-(rootAt + bodyAt)) : Quaternion.identity;
		GameObject control = Make(prefix + "Control", root.transform, Vector3.zero, "Control");
		controlAddSequence sequence = control.AddComponent<controlAddSequence>();
		sequence.playAsEnemy = enemy;
		sequence.singletonA = control.AddComponent<VirtualScreen>();
		sequence.touchB = control.AddComponent<EasyTouch>();
		// The zones sit in a 1280-pixel-wide screen: the left one covers x 0..400, and the right
		// one covers 880..1280, since 880 + 400 = 1280.
		sequence.joyStickCLHS = Joystick(prefix + "JoystickLeft", control.transform, new Rect(0, 0, 400, 400));
		sequence.joyStickCRHS = Joystick(prefix + "JoystickRight", control.transform, new Rect(880, 0, 400, 400));
		sequence.button1LHS = Make(prefix + "Button1Left", control.transform, Vector3.zero).AddComponent<EasyButton>();
		sequence.button2LHS = Make(prefix + "Button2Left", control.transform, Vector3.zero).AddComponent<EasyButton>();
		sequence.button1RHS = Make(prefix + "Button1Right", control.transform, Vector3.zero).AddComponent<EasyButton>();
		sequence.button2RHS = Make(prefix + "Button2Right", control.transform, Vector3.zero).AddComponent<EasyButton>();
		sequence.cameraEnemy = Make(prefix + "Camera", control.transform, Vector3.zero);
		sequence.miniMap = Make(prefix + "MiniMap", control.transform, Vector3.zero);
		sequence.test1 = Make(prefix + "Test1", control.transform, Vector3.zero);
		sequence.test1.SetActive(false);
		// The enemy camera's Camera is created inside this list, so it starts disabled along with
		// the touch parts and buttons.
		foreach (Behaviour part in new Behaviour[] { sequence.singletonA, sequence.touchB, sequence.button1LHS, sequence.button2LHS,
				sequence.button1RHS, sequence.button2RHS, sequence.cameraEnemy.AddComponent<Camera>() })
			part.enabled = false;

		GameObject body = Make(prefix + "Body", root.transform, bodyAt);
		body.transform.localRotation = facing;
		body.AddComponent<Rigidbody>().mass = 1000;
		body.AddComponent<Collider>().radius = 3;
		healthManagerSC health = body.AddComponent<healthManagerSC>();
		health.myTank = root;
		health.controlAdd = sequence;
		health.rangeScore = new[] { 10, 20 };
		sequence.healthEnemey = health;
		sequence.Major_Body = body;
		foreach (string model in new[] { "AntiTank", "T90A", "Abraham", "Ozelet" })
			Make(prefix + model, body.transform, Vector3.zero);
		GameObject turret = Make(prefix + "Turret", body.transform, new Vector3(0, 1.5f, 0));
		GameObject barrel = Make(prefix + "Barrel", turret.transform, Vector3.zero);
		// The muzzle sits 6 ahead along the barrel, and the turret sits 1.5 above the body.
		GameObject muzzle = Make(prefix + "BarrelPoint", barrel.transform, new Vector3(0, 0, 6));

		// The sight is placed at the body's spot and facing, but as a child of the root, not of
		// the body.
		GameObject sight = Make(prefix + "Sight", root.transform, bodyAt, "lookAtAimTag");
		sight.transform.localRotation = facing;
		sight.AddComponent<Animation>();
		GameObject cameraPoint = Make(prefix + "CameraPoint", sight.transform, new Vector3(0, 2, 0));
		GameObject lastAim = Make(prefix + "LastAim", root.transform, Vector3.zero);
		lookAtTarget look = sight.AddComponent<lookAtTarget>();
		enemyLookAtTarget ai = sight.AddComponent<enemyLookAtTarget>();
		// Each tank builds its own three missile prefabs; enemy missiles are named without the
		// tank prefix, so all enemies share the same names.
		Rigidbody[] missiles = { Missile(1, enemy), Missile(2, enemy), Missile(3, enemy) };
		AudioSource cannon = sight.AddComponent<AudioSource>(), bullet = sight.AddComponent<AudioSource>();
		// Both aiming scripts get the same wiring and both start disabled.
		foreach (dynamic aim in new MonoBehaviour[] { look, ai }) {
			aim.enabled = false;
			aim.playAsEnemy = enemy;
			aim.turret_Tank = turret;
			aim.MajorMain_Tank = body;
			aim.mainBody_Tank = body;
			aim.barrelPointZero = muzzle;
			aim.cameraPointZero = cameraPoint;
			aim.aimTex = decal;
			aim.fireFog = fog;
			aim.lastAim = lastAim;
			aim.missileForce = 10000;
			aim.missileType1 = missiles[0];
			aim.missileType2 = missiles[1];
			aim.missileType3 = missiles[2];
			aim.tankMissilRange = 300;
			aim.yDis = 2;
			aim.connonExplosion = cannon;
			aim.bulletExplosion = bullet;
		}
		look.myCamera = Make(prefix + "SightCamera", cameraPoint.transform, Vector3.zero);
		look.myCamera.AddComponent<Camera>();
		look.firePerMin = 0.5f;
		look.inacoracyA = look.inacoracyB = 1;
		look.shakeTIME = 0.2f;
		ai.firePerMin = 4;
		ai.enemyShootTime = 2;
		ai.enemtArea = new Vector2(20, 20);
		ai.rotateSpeed = 1;
		ai.countType2 = 3;
		ai.countType3 = 20;
		// Missile types 2 and 3 are turned on for enemies only.
		ai.fire2 = ai.fire3 = enemy;
		// Only the player's tank is bound to HUD widgets; on an enemy these fields stay unset.
		if (!enemy) {
			health.displayHeatlh = Label("Health");
			health.barHeatlh = Slider("HealthBar");
			look.lableType1 = Label("Ammo1");
			look.lableType2 = Label("Ammo2");
			look.lableType3 = Label("Ammo3");
			look.selectType1 = Toggle("Type1", true);
			look.selectType2 = Toggle("Type2", false);
			// At the start, types 1 and 3 are selected and type 2 is not.
			look.selectType3 = Toggle("Type3", true);
			look.zoomSlider = Slider("Zoom");
			look.zoomInfo = Label("ZoomInfo");
			look.rangeSlider = Slider("RangeBar");
			look.rangeInfo = Label("Range");
		}
		sequence.lookSC = look;
		sequence.enemyLookSC = ai;

		barrelLookSC pitch = barrel.AddComponent<barrelLookSC>();
		pitch.lookForRange = pitch.lookForRangeEnemy = sight;
		pitch.controler = control;
		pitch.myAxel = new Vector2(0, 5);
		referencePointSC reference = Make(prefix + "ReferencePoint", root.transform, Vector3.zero).AddComponent<referencePointSC>();
		reference.turret_Tank = turret;
		reference.majorMain_Tank = reference.mainBody_Tank = body;
		reference.lookAtTarget = sight;
		reference.smoothSlerp = 30;
		return sequence;
	}

	/// <summary>A missile prefab: types 1 and 2 are tagged missile2, type 3 (a shell) missile1.</summary>
	static Rigidbody Missile(int type, bool enemy) {
		// Type 3 is named "Shell" (or "EnemyShell") and tagged missile1; types 1 and 2 are named
		// "Missile1" or "Missile2" and tagged missile2.
		GameObject missile = Make((enemy ? "Enemy" : "") + (type == 3 ? "Shell" : "Missile" + type), null, Vector3.zero, type == 3 ? "missile1" : "missile2");
		Collider collider = missile.AddComponent<Collider>();
		collider.isTrigger = true;
		collider.radius = 0.15f;
		Rigidbody body = missile.AddComponent<Rigidbody>();
		body.mass = 10;
		trackingTargetSC tracking = missile.AddComponent<trackingTargetSC>();
		tracking.enabled = false;
		missileDestroySC life = missile.AddComponent<missileDestroySC>();
		life.trackingObj = tracking;
		life.activeTrackTime = 0.5f;
		// A shell lasts 3 s at a target velocity of 100, and a missile lasts 6 s at 60.
		life.destroyTime = type == 3 ? 3 : 6;
		tracking.missDestroySC = life;
		tracking.SphereShockWave = shockWave;
		tracking.targetVelocity = type == 3 ? 100 : 60;
		tracking.mainThrust = 1000;
		tracking.sideThrust = 500;
		tracking.cameraOnBoard = Make("OnBoardCamera", missile.transform, Vector3.zero);
		tracking.cameraOnBoard.AddComponent<Camera>();
		tracking.joyStickControle = Make("MissileJoystick", missile.transform, Vector3.zero).AddComponent<EasyJoystick>();
		// Only the player's missiles get a HUD marker, which is why the marker prefab must exist
		// before the first Tank call.
		if (!enemy) missile.AddComponent<hudMissileSC>().hudMisllie = marker;
		// Prefab is called after the child objects are made, so MakePrefab's recursion also takes
		// the onboard camera and joystick out of the scene.
		Prefab(missile);
		return body;
	}

	static GameObject Explosion(string name) {
		GameObject explosion = Make(name, null, Vector3.zero);
		Detonator detonator = explosion.AddComponent<Detonator>();
		detonator.size = 10;
		detonator.destroyTime = 3;
		explosion.AddComponent<DetonatorFireball>();
		explosion.AddComponent<DetonatorSmoke>();
		// Detonator.Explode checks for these two parts; each starts switched on.
		return Prefab(explosion);
	}

	static void Wall(string name, Vector3 at) {
		GameObject wall = Make(name, null, at, "Props");
		wall.AddComponent<Collider>().radius = 8;
		propsExplosionSC prop = wall.AddComponent<propsExplosionSC>();
		prop.explosionTime = 1;
		prop.rangeScore = new[] { 10, 20 };
	}

	static EasyJoystick Joystick(string name, Transform parent, Rect zone) {
		EasyJoystick joystick = Make(name, parent, Vector3.zero).AddComponent<EasyJoystick>();
		joystick.zone = zone;
		// Every joystick starts disabled, for the player as well as the enemies.
		joystick.enabled = false;
		return joystick;
	}

	static UILabel Label(string name, Transform parent = null) {
		// With no parent given, a label goes under UIRoot.
		return Make(name, parent ?? ui, Vector3.zero).AddComponent<UILabel>();
	}
	static UISlider Slider(string name) {
		return Make(name, ui, Vector3.zero).AddComponent<UISlider>();
	}
	static UIToggle Toggle(string name, bool on) {
		UIToggle toggle = Make(name, ui, Vector3.zero).AddComponent<UIToggle>();
		toggle.value = on;
		return toggle;
	}

	static GameObject Prefab(GameObject template) {
		// The template is returned so calls can be chained, as with decal and fog.
		Host.MakePrefab(template);
		return template;
	}

	static GameObject Make(string name, Transform parent, Vector3 at, string tag = "Untagged") {
		GameObject g = new GameObject(name);
		g.tag = tag;
		g.transform.parent = parent;
		// The position is set after the parent, as a local position; with no parent it is the
		// world position.
		g.transform.localPosition = at;
		return g;
	}
}
