/*
 * Build resets the engine's scene and then wires every object by hand, keeping the main ones in
 * static fields so the host and Hp can read them afterwards. The order matters: Boat and Ship are
 * set before BuildHull and BuildDock read them, the dock triggers exist before the arrow aims at
 * Dock[0], and the rock exists before the buoy orbits it and the spline ends at it. Place gives
 * each positioned object a sphere collider, and Trigger turns one into a trigger carrying a
 * ParkingCollider.
 */
using UnityEngine;

/// <summary>
/// One level, built in code as a scene would hold it: water, the boat, three collectables off the
/// straight course, a rock ahead, a dock of two triggers, the arrow, a buoy, the fade and the HUD.
/// </summary>
public static class Level {
	/// <summary>
	/// Full width of the middle health bar. Hp divides the bar's current width by it, and the right
	/// cap sits just past half of it.
	/// </summary>
	public const float BarWidth = 1;
	public static GameObject Boat, Rock, Arrow, Buoy;
	public static ShipPlayer Ship;
	public static ParkingShip Hull;
	public static GameObject[] Coins;
	public static ParkingCollider[] Dock;
	public static SplineMove Spline;

	public static void Build() {
		Engine.NewLevel();
		GameObject water = new GameObject("Water");
		water.AddComponent<Renderer>();
		water.AddComponent<WaterSimpleScript>().offestValue = new Vector2(0.01f, 0);

		// Prefabs are taken out of the scene: only their clones play.
		GameObject explosion = new GameObject("Explosion");
		explosion.AddComponent<LifetimeDestroyer>().LifeTime = 1;
		// Its Awake already ran when the component was added. Once out of the scene it gets no
		// Start or updates, so this copy never destroys itself.
		Engine.scene.Remove(explosion);

		Boat = new GameObject("Boat") { tag = "Player" };
		Boat.AddComponent<Rigidbody>();
		Boat.AddComponent<SphereCollider>().radius = 1;
		Boat.AddComponent<AudioSource>();
		// The indexer makes the pull state on first use. A length of 1 stops a played pull after
		// one second at speed 1.
		Boat.AddComponent<Animation>()["pull"].length = 1;
		Ship = Boat.AddComponent<ShipPlayer>();
		Ship.shipMeshTform = new GameObject("BoatMesh").transform;
		Ship.accelTexture = Interface.GetTexture("accel");
		Ship.brakeTexture = Interface.GetTexture("brake");
		Boat.AddComponent<BoatAnimation>().ship = Ship;
		KaterAnimation kater = Boat.AddComponent<KaterAnimation>();
		kater.ship = Ship;
		kater.motorSpray = Boat.AddComponent<ParticleSystem>();
		// BuildHull reads Boat, so it must run after Boat is set.
		BuildHull();
		Collectioner collectioner = Boat.AddComponent<Collectioner>();
		collectioner.Explosion = explosion;
		collectioner.ObjectTag = "Collectable";
		collectioner.ShowInfo = true;

		Coins = new[] { Place("Coin", new Vector3(3, 0, 14), 1), Place("Coin", new Vector3(14, 0, 36), 1), Place("Coin", new Vector3(-10, 0, 30), 1) };
		// The tag matches the ObjectTag the Collectioner was given above.
		foreach(GameObject coin in Coins)
			coin.tag = "Collectable";
		Rock = Place("Rock", new Vector3(11.5f, 0, 54.5f), 1.5f);
		// This must follow the ShipPlayer line, because BuildDock hands Ship and its rigidbody to
		// the controller.
		BuildDock(new Vector3(3, 0, 71));

		Arrow = new GameObject("Arrow");
		Arrow.transform.position = new Vector3(0, 5, 0);
		NavArrow nav = Arrow.AddComponent<NavArrow>();
		nav.target = Dock[0].gameObject;
		nav.renderer = Arrow.AddComponent<Renderer>();
		Arrow.AddComponent<ArrowAnimation>();

		Buoy = new GameObject("Buoy");
		Buoy.transform.position = new Vector3(-5, 0, 20);
		Buoy.AddComponent<RotatorScript>().Speed = 90;
		Buoy.AddComponent<RotateAroundScript>().RotatePoint = Rock.transform;

		new GameObject("Fade").AddComponent<FadeIn>();
		Spline = new GameObject("Spline").AddComponent<SplineMove>();
		Spline.start = Boat.transform;
		Spline.target = Rock.transform;
		Spline.spherePrefab = new GameObject("Sphere");
		Engine.scene.Remove(Spline.spherePrefab);
		Spline.SpheresCount = 10;
		GameObject menu = new GameObject("Menu");
		menu.AddComponent<UserInterface>();
		// Both components set their static Instance in Awake, which runs as each is added, so the
		// host can read UserInterface.Instance right after Build.
		menu.AddComponent<NGameMenu>();
	}

	static void BuildHull() {
		Hull = Boat.AddComponent<ParkingShip>();
		Hull.healthBar = new GameObject("HealthBar");
		Hull.text = Hull.healthBar.AddComponent<GUIText>();
		Hull.textBG = Hull.healthBar.AddComponent<GUIText>();
		Hull.middleHealthBar = new GameObject("HealthMiddle").AddComponent<GUITexture>();
		Hull.middleHealthBar.transform.localScale = new Vector3(BarWidth, 0.05f, 1);
		Hull.rightHealthBar = new GameObject("HealthRight").AddComponent<GUITexture>();
		Hull.rightHealthBar.transform.localScale = new Vector3(0.02f, 0.05f, 1);
		// With BarWidth 1 the middle bar spans -0.5 to 0.5 about the origin. The cap is 0.02 wide
		// at x 0.51, so it runs from 0.50 to 0.52, flush with the bar's right end.
		Hull.rightHealthBar.transform.position = new Vector3(BarWidth / 2 + 0.01f, 0, 0);
	}

	static void BuildDock(Vector3 at) {
		// For at (3,0,71) the triggers sit at z 72 and z 70, each with radius 2. They overlap, so
		// a boat can be inside both at once.
		Dock = new[] { Trigger("DockFront", at + new Vector3(0, 0, 1)), Trigger("DockBack", at - new Vector3(0, 0, 1)) };
		ParkingController controller = new GameObject("Dock").AddComponent<ParkingController>();
		controller.rbody = Ship.rigidbody;
		controller.player = Ship;
		controller.colliders = Dock;
	}

	static ParkingCollider Trigger(string name, Vector3 position) {
		GameObject g = Place(name, position, 2);
		g.GetComponent<SphereCollider>().isTrigger = true;
		// This returns the ParkingCollider rather than the object. Its gameObject is what the
		// arrow later targets.
		return g.AddComponent<ParkingCollider>();
	}

	static GameObject Place(string name, Vector3 position, float radius) {
		GameObject g = new GameObject(name);
		g.transform.position = position;
		g.AddComponent<SphereCollider>().radius = radius;
		return g;
	}

	/// <summary>The hull's hp, read off the health bar's width.</summary>
	public static float Hp {
		// A bar at the full BarWidth reads maxHp, and a bar scaled to 0.25 reads a quarter of
		// maxHp.
		get { return Hull.maxHp * Hull.middleHealthBar.transform.localScale.x / BarWidth; }
	}
}
