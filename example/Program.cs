// Plays the game: does the engine's part on the stand-in. It builds the menu level and a playable level from
// src/'s classes, as plainly as a scene holds them, then plays a round as a user would: build buttons,
// clicks on cells and on the energy that appears. All game logic comes from src/.
using System.Linq;
using CustomCode;
using UnityEngine;

/// <summary>
/// Registers the menu and level builders with Player, loads level 1 and advances it in one-second
/// runs until 120 seconds pass or NGameMenu's state leaves Game. Each builder only creates objects,
/// adds components and fills their fields. Objects used as prefabs go through Player.Asset before
/// another component holds them. Builder.Instance and NGameMenu.Instance are read after each run,
/// so they always come from the level that is loaded at that moment. After the round, it clicks a
/// screen's menu button, runs three more seconds and prints which level is loaded and how many bots
/// it holds.
/// </summary>
static class Program
{
	/// <summary>
	/// Position is set before parent, and the stub's parent setter keeps the world pose, so x and z
	/// are world coordinates even under a parent and the local offset is derived from them.
	/// </summary>
	static GameObject Make(string name, float x = 0f, float z = 0f, string tag = "Untagged", Transform parent = null)
	{
		GameObject g = new GameObject(name);
		g.tag = tag;
		g.transform.position = new Vector3(x, 0f, z);
		g.transform.parent = parent;
		return g;
	}

	/// <summary>
	/// Generic so that callers get the collider back as CharacterController or CapsuleCollider, and
	/// set its radius and trigger flag in one call.
	/// </summary>
	static T Collide<T>(GameObject g, float radius, bool trigger = false) where T : Collider
	{
		T c = g.AddComponent<T>();
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	/// <summary>
	/// Particle prefab that Cell, Energy, Builder, Generator and LightningGenerator hold in their
	/// particle fields.
	/// </summary>
	static GameObject Particles(string name)
	{
		GameObject g = Make(name);
		g.AddComponent<ParticleSystem>();
		return Player.Asset(g);
	}

	/// <summary>
	/// Enemy prefab tagged enemy, with two colliders of radius 0.3 and 0.4 and an AudioSource. The
	/// Animator sits on a child Model rather than on the root. The menu level passes a null
	/// attackSound.
	/// </summary>
	static GameObject BotPrefab<T>(string name, AudioClip attackSound) where T : Bot
	{
		GameObject g = Make(name, 0f, 0f, "enemy");
		Collide<CharacterController>(g, 0.3f);
		Collide<CapsuleCollider>(g, 0.4f);
		g.AddComponent<AudioSource>();
		Make("Model", 0f, 0f, "Untagged", g.transform).AddComponent<Animator>();
		T bot = g.AddComponent<T>();
		bot.maxHealth = 3;
		bot.destroyTime = 1f;
		bot.attackDistance = 1f;
		bot.attackSound = attackSound;
		return Player.Asset(g);
	}

	/// <summary>
	/// A y rotation of 180 degrees turns forward from +z to -z, so a spawner at z 14 faces the
	/// cells at z 0 to 4 and the End trigger at z -3.
	/// </summary>
	static Spawner Lane(float x)
	{
		GameObject g = Make("Spawner", x, 14f);
		g.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		return g.AddComponent<Spawner>();
	}

	/// <summary>
	/// Menu level: a PVZ with isMenu set, one lane at x 0, one plain bot prefab, waves {2}, and a
	/// single cell at z 2.
	/// </summary>
	static void Menu()
	{
		PVZ pvz = Make("PVZ").AddComponent<PVZ>();
		pvz.isMenu = true;
		pvz.startDelay = 1f;
		pvz.spawners = new[] { Lane(0f) };
		pvz.bots = new[] { BotPrefab<Bot>("Bot", null) };
		pvz.waves = new[] { 2 };
		GameObject cell = Make("Cell", 0f, 2f);
		cell.AddComponent<Renderer>();
		cell.AddComponent<Cell>().lightingParticles = Particles("Lightning");
	}

	static void Level()
	{
		// One clip named click serves as every sound in the level.
		AudioClip sound = new AudioClip { name = "click" };
		GameObject camera = Make("Main Camera", 1f, -6f, "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<LookAtTarget>().enabled = false;
		// SoundPlayer.Play calls GetComponent<AudioSource>, so the source must sit on the same
		// object.
		Make("Sound").AddComponent<AudioSource>().gameObject.AddComponent<SoundPlayer>();
		Make("CustomCode").AddComponent<CustomResourcesManager>();

		NGameMenu menu = Make("Menu").AddComponent<NGameMenu>();
		// Both screens start inactive (see Screen). NGameMenu.End activates one of them, and only
		// for the first end of the round.
		menu.wonScreen = Screen("Won");
		menu.lostScreen = Screen("Lost");

		GameObject ui = Make("UI");
		BannerSetup banner = ui.AddComponent<BannerSetup>();
		banner.uiRoot = ui.AddComponent<UIRoot>();
		banner.menuWidget = Make("MenuWidget", 0f, 0f, "Untagged", ui.transform).AddComponent<UIWidget>();
		banner.bannerWidget = Make("BannerWidget", 0f, 0f, "Untagged", ui.transform).AddComponent<UIWidget>();
		banner.userWidget = Make("UserWidget", 0f, 0f, "Untagged", ui.transform).AddComponent<UIWidget>();
		GameObject hud = Make("HUD", 0f, 0f, "Untagged", banner.userWidget.transform);
		Make("GUISwitcher").AddComponent<GUISwitcher>().guiContainer = hud;

		GameObject energy = Make("Energy");
		energy.AddComponent<Rigidbody>();
		Energy pickup = energy.AddComponent<Energy>();
		pickup.count = 25;
		pickup.particles = Particles("Burst");
		pickup.pickupSound = sound;
		Player.Asset(energy);

		Builder builder = Make("Builder").AddComponent<Builder>();
		builder.buildings = new[] { TowerPrefab(sound), GeneratorPrefab(energy, sound) };
		// One Fill sprite and one Light are made per building, in the same order, so index 0
		// belongs to the tower and index 1 to the generator.
		builder.fills = builder.buildings.Select(b => Make("Fill", 0f, 0f, "Untagged", hud.transform).AddComponent<UISprite>()).ToArray();
		builder.lights = builder.buildings.Select(b => Make("Light", 0f, 0f, "Untagged", hud.transform)).ToArray();
		foreach (GameObject light in builder.lights)
			light.SetActive(false);
		builder.delays = new[] { 5, 5 };
		// The starting money of 50 pays for the tower (cost 50) but not for the tower and the
		// generator (cost 25) together.
		builder.money = 50;
		builder.moneyLabel = Make("Money", 0f, 0f, "Untagged", hud.transform).AddComponent<UILabel>();
		builder.particles = Particles("Build");
		builder.buildSound = sound;

		Make("Field").AddComponent<Field>();
		// x takes 0 and 2, and z takes 0, 2 and 4. This gives six cells in two columns that line
		// up with the lanes at x 0 and 2.
		for (int x = 0; x <= 2; x += 2)
			for (int z = 0; z <= 4; z += 2)
				Make("Cell", x, z).AddComponent<Renderer>().gameObject.AddComponent<Cell>();

		GameObject fire = Make("Fire", 0f, 0f, "Fire");
		Collide<Collider>(fire, 0.2f, true);
		fire.AddComponent<Fire>();
		GameObject fireBot = BotPrefab<FireBot>("FireBot", sound);
		// Flames is added after BotPrefab, so it becomes a child of the FireBot prefab root.
		Make("Flames", 0f, 0f, "Untagged", fireBot.transform).AddComponent<ParticleSystem>();
		fireBot.GetComponent<FireBot>().firePrefab = Player.Asset(fire);
		PVZ pvz = Make("PVZ").AddComponent<PVZ>();
		pvz.startDelay = 2f;
		pvz.minDelayTime = 1f;
		pvz.decreaseSPI = 10f;
		pvz.spawners = new[] { Lane(0f), Lane(2f) };
		pvz.bots = new[] { BotPrefab<Bot>("Bot", sound), fireBot };
		pvz.waves = new[] { 3, 4 };

		// Placed at (1, 2), the middle of the six cells. It holds the same Energy prefab as the
		// generator.
		LightningGenerator lightning = Make("Lightning", 1f, 2f).AddComponent<LightningGenerator>();
		lightning.lightingParticles = Particles("Strike");
		lightning.energy = energy;
		lightning.delay = 6f;
		lightning.spread = 2f;
		lightning.lSound = sound;

		// End sits at z -3, behind the cells. CameraPoint is 2 units behind the camera's start (z
		// -8 against -6), and enemyTarget is the camera itself.
		GameObject end = Make("End", 1f, -3f, "End");
		Collide<Collider>(end, 1.5f, true);
		EndTrigger trigger = end.AddComponent<EndTrigger>();
		trigger.cameraPoint = Make("CameraPoint", 1f, -8f).transform;
		trigger.enemyTarget = camera.transform;
		trigger.time = 1f;
	}

	/// <summary>
	/// A won or lost screen: a 1024x768 full-screen texture, one menu button, and a loading
	/// indicator with speed 90. The indicator and the whole screen start inactive.
	/// </summary>
	static GameObject Screen(string name)
	{
		GameObject screen = Make(name);
		FullScreenMenu menu = screen.AddComponent<FullScreenMenu>();
		menu.fullScreenTex = screen.AddComponent<UITexture>();
		menu.fullScreenTex.mainTexture = new Texture { width = 1024, height = 768 };
		menu.controls = new[] { Make("MenuButton", 0f, 0f, "Untagged", screen.transform) };
		menu.loadingIndicator = Make("Loading", 0f, 0f, "Untagged", screen.transform);
		menu.loadingIndicator.AddComponent<LoadingIndicator>().speed = 90f;
		menu.loadingIndicator.SetActive(false);
		screen.SetActive(false);
		return screen;
	}

	static GameObject TowerPrefab(AudioClip sound)
	{
		GameObject bullet = Make("Bullet");
		Collide<Collider>(bullet, 0.1f, true);
		bullet.AddComponent<Rigidbody>();
		Bullet shot = bullet.AddComponent<Bullet>();
		shot.liveTime = 3f;
		shot.damage = 1;

		GameObject g = Make("Tower", 0f, 0f, "tower");
		Collide<Collider>(g, 0.5f);
		g.AddComponent<AudioSource>();
		// The clips are added under the same names as the Tower fields, so the Animation indexer
		// finds shoot with length 0.3 and reload with length 0.5.
		Animation animation = Make("Model", 0f, 0f, "Untagged", g.transform).AddComponent<Animation>();
		Tower tower = g.AddComponent<Tower>();
		tower.shootAnim = new AnimationClip { name = "shoot", length = 0.3f };
		tower.reloadAnim = new AnimationClip { name = "reload", length = 0.5f };
		animation.AddClip(tower.shootAnim, "shoot");
		animation.AddClip(tower.reloadAnim, "reload");
		tower.maxHealth = 5;
		tower.destroyTime = 0.5f;
		tower.cost = 50;
		tower.fireForce = 8f;
		tower.shootSound = sound;
		// Make puts the point at world (0, 0, 0.8). The tower root is at the origin, so the point
		// lies 0.8 along the tower's forward.
		tower.point = Make("Point", 0f, 0.8f, "Untagged", g.transform).transform;
		tower.bullets = new[] { Player.Asset(bullet) };
		return Player.Asset(g);
	}

	static GameObject GeneratorPrefab(GameObject energy, AudioClip sound)
	{
		GameObject g = Make("Generator", 0f, 0f, "tower");
		Collide<Collider>(g, 0.5f);
		g.AddComponent<AudioSource>();
		Generator generator = g.AddComponent<Generator>();
		generator.maxHealth = 4;
		generator.destroyTime = 0.5f;
		generator.cost = 25;
		generator.notify = energy;
		generator.particles = Particles("Spark");
		generator.genSound = sound;
		return Player.Asset(g);
	}

	/// <summary>
	/// Stands in for a mouse click. Object's bool conversion skips a null or destroyed target, for
	/// example when FreeCell finds no empty cell.
	/// </summary>
	static void Click<T>(T target) where T : Component
	{
		if (target)
			target.gameObject.SendMessage("OnMouseDown");
	}

	static Cell FreeCell()
	{
		// Returns the first empty cell in the scene's order, or null once every cell is built on.
		return Object.FindObjectsOfType<Cell>().FirstOrDefault(c => c.isEmpty());
	}

	static void Main()
	{
		// With a fixed seed, every run draws the same Random sequence, so the printed round
		// repeats.
		UnityEngine.Random.seed = 1;
		Player.Register(0, "Menu", Menu);
		Player.Register(1, "Level", Level);
		Player.LoadLevel(1);
		Player.Step(0.02f);
		Builder builder = null;
		// The loop stops at 120 iterations, or earlier as soon as NGameMenu's state leaves Game.
		for (int second = 0; second < 120 && NGameMenu.Instance.State == NGameMenu.StateType.Game; second++)
		{
			Player.Run(1f);
			builder = Builder.Instance;
			// A building is chosen after the first run and after the seventh, and each is placed
			// on the first free cell.
			if (second == 0 || second == 6)
			{
				if (second == 0)
					builder.FirstBuilding();
				else
					builder.SecondBuilding();
				Click(FreeCell());
			}
			// Every Energy in the scene is clicked once per second.
			foreach (Energy energy in Object.FindObjectsOfType<Energy>())
				Click(energy);
			System.Console.WriteLine("t={0,3}s money={1,3} bots={2} buildings={3} state={4}", second + 1, builder.moneyLabel.text,
				Object.FindObjectsOfType<Bot>().Length, Object.FindObjectsOfType<Building>().Length, NGameMenu.Instance.State);
		}
		System.Console.WriteLine("The round ended: " + NGameMenu.Instance.State);
		// Clicks the menu button of the first FullScreenMenu found. The three-second run that
		// follows gives a requested load time to happen before the report.
		Object.FindObjectsOfType<FullScreenMenu>().First().OnMenuButton_Click();
		Player.Run(3f);
		System.Console.WriteLine("Loaded level {0} ({1}) with {2} bots", Application.loadedLevel, Application.loadedLevelName, Object.FindObjectsOfType<Bot>().Length);
	}
}
