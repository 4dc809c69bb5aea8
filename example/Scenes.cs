/*
 * Builds every scene the game can load out of GameObjects, components and inspector values, so
 * that the scripts find what they look up by tag, name, layer or field. Register binds five scene
 * names to builder methods, and the host runs the matching builder each time that scene loads.
 * Small helpers create children under a parent, add colliders whose bounds are fixed where the
 * object stands, and mark prefabs as assets kept out of the scene. Each scene gets a Persist
 * object, and BuildLevel sizes its car, arena and UI arrays to match the nine characters and seven
 * levels that the other scenes offer, picking the followed car from CharacterData.currCharacter.
 */
using UnityEngine;

/// <summary>
/// The engine's part: builds the scenes the scripts expect, with the objects, tags, layers and
/// inspector values that the scripts of each scene look up. Art, sounds and movies are blank
/// placeholders.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Program loads Select and waits for Level by these names, while Map, Results and GameOver are
	/// registered by literal strings, so renaming a scene means changing those literals and every
	/// GotoScene.scene that names it.
	/// </summary>
	public const string Select = "CharacterSelect";
	public const string Level = "Level";

	public static void Register() {
		Host.Register(Select, BuildSelect);
		Host.Register("Map", BuildMap);
		Host.Register(Level, BuildLevel);
		Host.Register("Results", BuildResults);
		Host.Register("GameOver", BuildGameOver);
	}

	/// <summary>
	/// With no parent the object is a scene root; a load destroys roots that are not persistent or
	/// assets, and Build awakes from roots, so children go wherever their parent goes.
	/// </summary>
	static GameObject Obj(string name, Transform parent, string tag = null) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		if (tag != null) go.tag = tag;
		return go;
	}

	static GameObject Asset(string name) {
		return Host.MarkAsset(new GameObject(name));
	}

	/// <summary>
	/// The bounds are centred on the object's world position at the moment of the call, so the
	/// position must be set first: the floor is placed at y -0.5 before its 200×1×200 box is added.
	/// </summary>
	static T Box<T>(GameObject go, Vector3 size) where T : Collider {
		T box = go.AddComponent<T>();
		box.bounds = new Bounds(go.transform.position, size);
		return box;
	}

	static UISprite Sprite(string name, Transform parent) {
		return Obj(name, parent).AddComponent<UISprite>();
	}

	static UILabel Label(string name, Transform parent) {
		return Obj(name, parent).AddComponent<UILabel>();
	}

	/// <summary>
	/// Names run name0, name1 and so on; for example Sprites("award", t, 16) gives award0 to
	/// award15.
	/// </summary>
	static UISprite[] Sprites(string name, Transform parent, int count) {
		UISprite[] sprites = new UISprite[count];
		for (int i = 0; i < count; i++)
			sprites[i] = Sprite(name + i, parent);
		return sprites;
	}

	/// <summary>
	/// The unit box is the collider UICamera.Click puts into lastHit, so a button built without one
	/// would report a null collider.
	/// </summary>
	static GameObject Button(string name, Transform parent) {
		GameObject go = Obj(name, parent);
		go.AddComponent<UIButton>();
		Box<Collider>(go, Vector3.one);
		return go;
	}

	/// <summary>
	/// Nine portraits, one per character, named portrait0 to portrait8 both as objects and as
	/// spriteName.
	/// </summary>
	static void Portraits(Transform parent) {
		GameObject holder = Obj("Portraits", parent);
		UISprite[] portraits = Sprites("portrait", holder.transform, 9);
		for (int i = 0; i < portraits.Length; i++)
			portraits[i].spriteName = "portrait" + i;
		holder.AddComponent<PortraitSelector>().portraits = portraits;
	}

	static MovieTexture[] Movies() {
		MovieTexture[] movies = new MovieTexture[9];
		for (int i = 0; i < movies.Length; i++)
			movies[i] = new MovieTexture(10f) { name = "movie" + i };
		return movies;
	}

	static MoviePlay Movie(GameObject go) {
		MoviePlay play = go.AddComponent<MoviePlay>();
		play.textures = Movies();
		go.AddComponent<MeshRenderer>().material.mainTexture = play.textures[0];
		return play;
	}

	static void Persist() {
		GameObject persist = Obj("Persist", null, "Persist");
		persist.AddComponent<AudioSource>().clip = new AudioClip { name = "transition" };
		persist.AddComponent<AudioSource>().clip = new AudioClip { name = "menu music" };
		persist.AddComponent<TransitionSound>();
	}

	/// <summary>
	/// A root tagged GameController with a Blocker child; BuildLevel makes its own controller
	/// without this helper and puts its Blocker under UIRoot instead.
	/// </summary>
	static GameObject Controller() {
		GameObject gc = Obj("GameController", null, "GameController");
		Obj("Blocker", gc.transform).AddComponent<Blocker>();
		return gc;
	}

	/// <summary>
	/// The select scene: nine character buttons, three stat bars, a movie, nine preview cars, a Go
	/// object that leads to Map, and an unlock monitor with one reward.
	/// </summary>
	static void BuildSelect() {
		Obj("InitialData", null).AddComponent<SetupInitalData>();
		Persist();
		GameObject gc = Controller();
		Stats stats = Obj("Stats", gc.transform).AddComponent<Stats>();
		stats.Strength = Obj("Strength", stats.transform);
		stats.Speed = Obj("Speed", stats.transform);
		stats.Handling = Obj("Handling", stats.transform);
		// Each bar gets ten segment sprites, segment0 to segment9.
		foreach (GameObject bar in new GameObject[] { stats.Strength, stats.Speed, stats.Handling })
			Sprites("segment", bar.transform, 10);
		GameObject buttons = Obj("Buttons", gc.transform);
		for (int i = 0; i < 9; i++) {
			GameObject go = Button("Character" + i, buttons.transform);
			CharacterButton button = go.AddComponent<CharacterButton>();
			// Program finds the button for the requested character by this index.
			button.index = i;
			button.background = Sprite("Background", go.transform);
			button.lockedSprite = Sprite("Locked", go.transform);
			button.selectedSprite = Sprite("Selected", go.transform);
			Portraits(go.transform);
		}
		// In this scene the Player tag is on the movie object, not on a car.
		Movie(Obj("Movie", null, "Player"));
		GameObject models = Obj("Models", null, "Cars");
		GameObject[] cars = new GameObject[9];
		for (int i = 0; i < cars.Length; i++) {
			cars[i] = Obj("Model" + i, models.transform);
			cars[i].AddComponent<Rigidbody>();
			cars[i].AddComponent<CarControl>();
			cars[i].AddComponent<CarVisuals>();
			cars[i].AddComponent<CarAntiRollBar>();
			cars[i].AddComponent<CarSound>();
			cars[i].AddComponent<CarSettings>();
			Obj("WheelRL", cars[i].transform).AddComponent<WheelCollider>();
		}
		// The preview cars have no GameVehicle, triggers or AI; CharacterSelectModel receives them
		// in index order.
		models.AddComponent<CharacterSelectModel>().models = cars;
		GameObject go2 = Obj("Go", null, "Training");
		go2.AddComponent<GotoScene>().scene = "Map";
		go2.AddComponent<UISprite>();
		go2.AddComponent<PulseButton>();
		GameObject reward = Obj("Reward", null);
		CharacterButton rewardButton = reward.AddComponent<CharacterButton>();
		// While disabled it never gets Start or Update from the engine, and Program's search for
		// an enabled button skips it although its index stays at 0.
		rewardButton.enabled = false;
		rewardButton.lockedSprite = Sprite("Locked", reward.transform);
		Portraits(reward.transform);
		GameObject unlock = Obj("UnlockMonitor", null);
		unlock.AddComponent<AudioSource>();
		unlock.AddComponent<UnlockMonitor>().rewards = new GameObject[] { reward };
	}

	/// <summary>
	/// The map scene: seven level buttons with indices 0 to 6, each with three star sprites and
	/// portraits, and a Go object that leads to the Level scene.
	/// </summary>
	static void BuildMap() {
		Persist();
		GameObject gc = Controller();
		GameObject levels = Obj("Levels", gc.transform);
		for (int i = 0; i < 7; i++) {
			GameObject go = Button("Level" + i, levels.transform);
			CharacterButtonMap button = go.AddComponent<CharacterButtonMap>();
			button.index = i;
			button.background = Sprite("Background", go.transform);
			button.lockedSprite = Sprite("Locked", go.transform);
			button.selectedSprite = Sprite("Selected", go.transform);
			button.star1 = Sprite("Star1", go.transform);
			button.star2 = Sprite("Star2", go.transform);
			button.star3 = Sprite("Star3", go.transform);
			Portraits(go.transform);
		}
		Obj("Go", null, "Training").AddComponent<GotoScene>().scene = Level;
	}

	/// <summary>
	/// One arena car. x = index × 12 − 48 spreads the nine cars 12 apart from -48 to 48 (index 4 at
	/// 0), all at z 20 and y 0.5; its stats are copied from CharacterData.stats[index], so that
	/// table needs an entry for every index built.
	/// </summary>
	static GameVehicle Car(int index, Transform parent) {
		GameObject car = Obj("Car" + index, parent);
		car.layer = LayerMask.NameToLayer("cars");
		car.transform.position = new Vector3(index * 12 - 48, 0.5f, 20);
		car.AddComponent<Rigidbody>().mass = 1000;
		CarControl control = car.AddComponent<CarControl>();
		// externalInput is set on every car, the player's included.
		car.AddComponent<CarSettings>().externalInput = true;
		car.AddComponent<CarCameras>();
		GameVehicle vehicle = car.AddComponent<GameVehicle>();
		vehicle.Strength = CharacterData.stats[index].Strength;
		vehicle.Speed = CharacterData.stats[index].Speed;
		vehicle.Handling = CharacterData.stats[index].Handling;
		car.AddComponent<AI>();
		car.AddComponent<FlipCar>();
		car.AddComponent<CarVisuals>();
		car.AddComponent<CarSound>();
		Animation body = Obj("Body", car.transform).AddComponent<Animation>();
		// Clips damage1 to damage4, each 0.5 s long, on the Body child.
		for (int i = 1; i <= 4; i++)
			body.AddClip(new AnimationClip { name = "damage" + i, length = 0.5f }, "damage" + i);
		GameObject front = Obj("frontTrigger", car.transform);
		front.transform.localPosition = new Vector3(0, 0, 1.5f);
		front.layer = car.layer;
		// The front trigger sits 1.5 units ahead of the car's centre; the rear trigger stays on
		// the centre and is twice as deep.
		Box<Collider>(front, new Vector3(2, 1, 1));
		// Program.Ram looks this child up by the name rearTrigger, so the name must not change.
		GameObject rear = Obj("rearTrigger", car.transform);
		rear.layer = car.layer;
		Box<Collider>(rear, new Vector3(2, 1, 2));
		GameObject damage = Obj("Damage", car.transform);
		// The damage box sits on layer IgnoreDamage, apart from the two triggers on the car's
		// layer, and holds the Damage component Program.Ram finds in the player's children.
		damage.layer = LayerMask.NameToLayer("IgnoreDamage");
		damage.AddComponent<Damage>();
		Box<Collider>(damage, new Vector3(2.2f, 1.2f, 4.4f));
		GameObject wheel = Obj("WheelRL", car.transform);
		wheel.transform.localPosition = new Vector3(-1, -0.3f, -1.5f);
		wheel.AddComponent<WheelCollider>();
		// The rear-left wheel sits 1 to the left, 0.3 down and 1.5 back, and is the one wheel
		// CarControl is given.
		control.WheelRL = wheel.AddComponent<CarWheel>();
		GameObject marker = Obj("MiniMapMarker", car.transform);
		marker.AddComponent<MiniMapMarker>();
		marker.AddComponent<MeshRenderer>();
		Obj("Shadow", car.transform).AddComponent<BlobShadowController>();
		return vehicle;
	}

	/// <summary>
	/// The seconds go to DestroyAfterSeconds: 1 for the explosion, 2 for the damage and dead
	/// particles.
	/// </summary>
	static GameObject Particle(string name, float seconds) {
		GameObject fx = Asset(name);
		fx.AddComponent<DestroyAfter>().DestroyAfterSeconds = seconds;
		return fx;
	}

	/// <summary>
	/// Mine and missile shots share one Explosion prefab; each shot has a Rigidbody and a unit box.
	/// </summary>
	static GameObject Shot(string name, GameObject explosion) {
		GameObject shot = Asset(name);
		shot.AddComponent<Explosive>().explodePrefab = explosion;
		shot.AddComponent<Rigidbody>();
		Box<Collider>(shot, Vector3.one);
		return shot;
	}

	static GameObject Pickup<T>(string name) where T : Component {
		GameObject pickup = Asset(name);
		pickup.AddComponent<T>();
		pickup.AddComponent<AudioSource>();
		return pickup;
	}

	/// <summary>
	/// Builds the one Powerup prefab that all spawn points share, wired to five pickup prefabs;
	/// mines and missiles share the deploy clip and the Explosion prefab, and Missile takes its
	/// shot through its MinePrefab field.
	/// </summary>
	static GameObject PowerupPrefab() {
		GameObject explosion = Particle("Explosion", 1);
		AudioClip deploy = new AudioClip { name = "deploy" };
		GameObject mines = Pickup<Mines>("Mines");
		mines.GetComponent<Mines>().MinePrefab = Shot("Mine", explosion);
		mines.GetComponent<Mines>().DeployMineSFX = deploy;
		GameObject missiles = Pickup<Missile>("Missiles");
		missiles.GetComponent<Missile>().MinePrefab = Shot("MissileShot", explosion);
		missiles.GetComponent<Missile>().DeployMineSFX = deploy;
		missiles.GetComponent<Missile>().AIDeploySFX = new AudioClip { name = "incoming" };
		GameObject slick = Asset("OilSlick");
		slick.AddComponent<OilSlick>();
		GameObject oil = Asset("OilSlickPowerup");
		oil.AddComponent<OilSlickPowerup>().oilSlick = slick;
		GameObject health = Pickup<Health>("Health");
		health.GetComponent<Health>().DeployMineSFX = deploy;
		GameObject shield = Pickup<Shield>("Shield");
		shield.GetComponent<Shield>().ShieldCollisionSound = new AudioClip { name = "shield hit" };
		// The shield has a kinematic body, a 3×2×5 box and a Bubble child with a renderer.
		shield.AddComponent<Rigidbody>().isKinematic = true;
		Box<Collider>(shield, new Vector3(3, 2, 5));
		Obj("Bubble", shield.transform).AddComponent<MeshRenderer>();

		GameObject prefab = Pickup<Powerup>("Powerup");
		prefab.GetComponent<AudioSource>().clip = new AudioClip { name = "pick-up" };
		Box<Collider>(prefab, new Vector3(2, 2, 2));
		Powerup powerup = prefab.GetComponent<Powerup>();
		powerup.MinePrefab = mines;
		powerup.MissilesPrefab = missiles;
		powerup.OilSlickPrefab = oil;
		powerup.HealthPrefab = health;
		powerup.ShieldPrefab = shield;
		return prefab;
	}

	/// <summary>
	/// Reads CharacterData.currCharacter while building, so the selection must be made before the
	/// Level scene loads.
	/// </summary>
	static void BuildLevel() {
		Persist();
		GameObject gc = Obj("GameController", null, "GameController");
		gc.AddComponent<AudioSource>();
		LevelSetup setup = gc.AddComponent<LevelSetup>();
		FXRefs fx = gc.AddComponent<FXRefs>();
		fx.DamageParticle = Particle("DamageParticle", 2);
		fx.DeadParticle = Particle("DeadParticle", 2);
		fx.GameMusic = new AudioClip { name = "game music" };
		fx.MenuMusic = new AudioClip { name = "menu music" };
		GameMonitor monitor = gc.AddComponent<GameMonitor>();
		monitor.WinSound = new AudioClip { name = "win" };
		monitor.LoseSound = new AudioClip { name = "lose" };
		RewardMonitor rewards = gc.AddComponent<RewardMonitor>();

		GameObject cars = Obj("Cars", null, "Cars");
		// Vehicles[i] is character i's car, so Vehicles[currCharacter] below is the player's; all
		// nine are built whoever plays.
		setup.Vehicles = new GameVehicle[9];
		for (int i = 0; i < 9; i++)
			setup.Vehicles[i] = Car(i, cars.transform);

		GameObject ground = Obj("Ground", null);
		GameObject floor = Obj("Floor", ground.transform, "Floor");
		// Centre at y -0.5 with height 1 puts the floor's top at y 0, half a unit under the cars
		// at y 0.5.
		floor.transform.position = new Vector3(0, -0.5f, 0);
		Box<Collider>(floor, new Vector3(200, 1, 200));
		GameObject edge = Obj("Edge", ground.transform);
		// The edge detector stands at x 100, the floor's half-width; the rooftop and below
		// detectors sit at y 20 and y -20.
		edge.transform.position = new Vector3(100, 5, 0);
		edge.AddComponent<OutsideOfArenaDetection>();
		GameObject roof = Obj("Rooftop", ground.transform);
		roof.transform.position = new Vector3(0, 20, 0);
		roof.AddComponent<OutsideOfArenaDetectionRooftop>();
		GameObject below = Obj("Below", ground.transform);
		below.transform.position = new Vector3(0, -20, 0);
		below.AddComponent<OutsideOfArenaDetectionBelow>();

		setup.Arenas = new GameObject[7];
		for (int a = 0; a < 7; a++) {
			setup.Arenas[a] = Obj("Arena" + a, null);
			// Each arena has one wall 20 wide and 3 high, centred at y 1.5 and z 40, so it spans y
			// 0 to 3, matching the mover's height of 3.
			GameObject wall = Obj("Wall", setup.Arenas[a].transform);
			wall.layer = LayerMask.NameToLayer("walls");
			wall.transform.position = new Vector3(0, 1.5f, 40);
			Box<Collider>(wall, new Vector3(20, 3, 1));
			wall.AddComponent<RiddlerWallMover>().height = 3;
			// All seven arenas start inactive, and an inactive object gets no Awake when the scene
			// is built.
			setup.Arenas[a].SetActive(false);
		}

		GameObject spawns = Obj("PowerupSpawnPoints", null, "PowerupSpawnPoints");
		GameObject powerup = PowerupPrefab();
		for (int i = 0; i < 4; i++) {
			GameObject point = Obj("SpawnPoint" + i, spawns.transform);
			// Four points at x -30, -10, 10 and 30, all at z -20, each spawning the same prefab
			// with SpawnTime 20.
			point.transform.position = new Vector3(i * 20 - 30, 0.5f, -20);
			PowerupSpawnPoint spawn = point.AddComponent<PowerupSpawnPoint>();
			spawn.PowerupPrefab = powerup;
			spawn.SpawnTime = 20;
		}
		Obj("Oil", null).AddComponent<Oil>();

		GameObject training = Obj("TrainingArea", null);
		GameObject start = Obj("TrainingStart", training.transform, "Training");
		// The training start at z -60 and the gate at z -50 lie behind the row of cars at z 20.
		start.transform.position = new Vector3(0, 0.5f, -60);
		GameObject gate = Obj("Gate", training.transform);
		gate.transform.position = new Vector3(0, 1, -50);
		GameObject exit = Obj("Exit", gate.transform);
		Box<Collider>(exit, new Vector3(10, 2, 2));
		TrainingAreaExit trainingExit = exit.AddComponent<TrainingAreaExit>();
		// The gate's disabled collider is a separate root object, not a child of the gate.
		trainingExit.disabledCollider = Box<MeshCollider>(Obj("GateCollider", null), new Vector3(10, 2, 1));
		trainingExit.Target = Obj("Target", training.transform).transform;

		Transform player = setup.Vehicles[CharacterData.currCharacter].transform;
		GameObject cam = Obj("Main Camera", null, "MainCamera");
		cam.AddComponent<Camera>();
		CamSmoothFollow follow = cam.AddComponent<CamSmoothFollow>();
		// The main camera follows the player's car; the minimap camera's follower is given no
		// target here.
		follow.target = player;
		cam.AddComponent<ShakeCamera>();
		cam.AddComponent<ScreenOverlay>().enabled = false;
		cam.AddComponent<CamSmoothFollowNoClip>();
		GameObject minimap = Obj("MiniMap Camera", null);
		minimap.AddComponent<Camera>();
		minimap.AddComponent<CamSmoothFollow>();
		minimap.AddComponent<SetMiniMap>();
		CarMain carMain = Obj("CarMain", null).AddComponent<CarMain>();

		GameObject ui = Obj("UIRoot", null, "UIRoot");
		Transform root = ui.transform;
		Obj("Clock", root).AddComponent<Clock>().label = Label("ClockLabel", root);
		Obj("Score", root).AddComponent<Score>().label = Label("ScoreLabel", root);
		// type runs from -1 to 2, giving four hexes named HealthHex-1 to HealthHex2, each with ten
		// segments and nine portraits.
		for (int type = -1; type < 3; type++) {
			GameObject hex = Obj("HealthHex" + type, root);
			HealthHex health = hex.AddComponent<HealthHex>();
			health.type = type;
			health.segments = Sprites("segment", hex.transform, 10);
			Portraits(hex.transform);
		}
		CarsStatus status = Obj("CarsStatus", root).AddComponent<CarsStatus>();
		status.label = Label("CarsLabel", root);
		// CarsStatus gets the Cars root object, not the vehicle array.
		status.cars = cars;
		Obj("Blocker", root).AddComponent<Blocker>();
		GameObject speedo = Obj("Speedo", root);
		Speedo speed = speedo.AddComponent<Speedo>();
		speed.segments = Sprites("segment", speedo.transform, 10);
		speed.label = Label("SpeedLabel", speedo.transform);
		FPS fps = Obj("FPS", root).AddComponent<FPS>();
		// The Flip button carries the HUD, and its own UIButton becomes HUD.changeCar.
		GameObject flip = Button("Flip", root);
		HUD hud = flip.AddComponent<HUD>();
		hud.speed = Label("HudLabel", root);
		hud.carMain = carMain;
		hud.changeCar = flip.GetComponent<UIButton>();
		hud.fps = fps;
		PauseButton pause = Button("Pause", root).AddComponent<PauseButton>();
		pause.on = Sprite("PauseOn", root);
		pause.off = Sprite("PauseOff", root);
		SoundOnOff sound = Button("Sound", root).AddComponent<SoundOnOff>();
		sound.on = Sprite("SoundOn", root);
		sound.off = Sprite("SoundOff", root);
		PowerupMonitor held = Obj("PowerupMonitor", root).AddComponent<PowerupMonitor>();
		held.icons = Sprites("icon", held.transform, 4);
		held.hasPowerIcon = Obj("HasPower", held.transform).AddComponent<UITexture>();
		// Sixteen award sprites, award0 to award15, under an Awards object.
		rewards.rewards = Sprites("award", Obj("Awards", root).transform, 16);
		Button("DebugWin", root).AddComponent<DebugWin>();
		ShowGUIHelper helper = Obj("Helper", training.transform).AddComponent<ShowGUIHelper>();
		helper.helper = Sprite("HelperSprite", root);
		helper.helper.gameObject.SetActive(false);

		GameObject intro = Obj("IntroAnimation", null);
		intro.AddComponent<AudioSource>();
		Intro countdown = intro.AddComponent<Intro>();
		// Three intro children, Intro0 to Intro2; the intro object itself is handed to LevelSetup.
		countdown.characters = new GameObject[] { Obj("Intro0", intro.transform), Obj("Intro1", intro.transform), Obj("Intro2", intro.transform) };
		setup.IntroAnimation = intro;
	}

	/// <summary>
	/// The results scene: health and clock labels, three stars, a score, and Next and Replay
	/// buttons.
	/// </summary>
	static void BuildResults() {
		Persist();
		Controller();
		GameObject results = Obj("Results", null);
		results.AddComponent<AudioSource>();
		ResultsBox box = results.AddComponent<ResultsBox>();
		box.Health = Label("Health", results.transform);
		box.Clock = Label("Clock", results.transform);
		box.star1 = Sprite("Star1", results.transform);
		box.star2 = Sprite("Star2", results.transform);
		box.star3 = Sprite("Star3", results.transform);
		GameObject next = Button("Next", results.transform);
		next.AddComponent<ResultsNextLevel>();
		GameObject replay = Button("Replay", results.transform);
		replay.AddComponent<ResultsReplayLevel>();
		// Replay carries both ResultsReplayLevel and a GotoScene that names Level.
		replay.AddComponent<GotoScene>().scene = Level;
		// The order matters: Program treats buttons[0] as Next and buttons[1] as Replay.
		box.buttons = new UIButton[] { next.GetComponent<UIButton>(), replay.GetComponent<UIButton>() };
		Obj("Score", results.transform).AddComponent<Score>().label = Label("ScoreLabel", results.transform);
	}

	/// <summary>
	/// Game over gets a Persist object and a movie but no GameController or Blocker.
	/// </summary>
	static void BuildGameOver() {
		Persist();
		GameObject end = Obj("GameOver", null);
		end.AddComponent<GameOver>();
		Movie(end);
	}
}
