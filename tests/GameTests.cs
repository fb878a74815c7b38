/*
 * Builds small scenes of the game's components in the stub player, drives them with Player.Step
 * and Player.Run, and checks what each component did to the scene, the clock or the stubs'
 * records, such as played clips and animator triggers. The helpers Add, Make, Target, Enemy,
 * Collide, Menu, Lanes, Click, Speaker and Near come from the Scene base class. Objects passed
 * through Player.Asset act as prefabs: they get no messages and no query finds them, so
 * FindObjectsOfType counts only the copies the game makes from them. Each Run(seconds) is a whole
 * number of 0.02 s steps, and the times below add up the runs of a test.
 */
using System.Linq;
using CustomCode;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each thing the game does, through its classes as a scene joins them.
/// </summary>
public class GameTests : Scene
{
	[Fact]
	public void SettingsAreReadFromTheShippedResource()
	{
		Assert.False(AppSettings.Banner);
		Assert.Equal("com.example.lanedefence", AppSettings.Boundle);
		Assert.Equal(SystemLanguage.English, AppSettings.Language);
		Assert.Equal(800f, AppSettings.ScreenWidth);
		Assert.Equal(1280f, AppSettings.ScreenHeight);
	}

	[Fact]
	public void WithoutABannerTheWidgetsReachTheBottom()
	{
		// The menu widget starts inactive and all three anchor offsets start at 9, a sum of 27, so
		// the one Step must activate the menu, hide the banner and bring the sum to 0.
		BannerSetup setup = Add<BannerSetup>();
		setup.uiRoot = setup.gameObject.AddComponent<UIRoot>();
		setup.menuWidget = Add<UIWidget>();
		setup.bannerWidget = Add<UIWidget>();
		setup.userWidget = Add<UIWidget>();
		setup.menuWidget.gameObject.SetActive(false);
		setup.menuWidget.bottomAnchor.absolute = setup.userWidget.bottomAnchor.absolute = setup.bannerWidget.topAnchor.absolute = 9;
		Player.Step(0.02f);
		Assert.True(setup.menuWidget.gameObject.activeSelf);
		Assert.False(setup.bannerWidget.gameObject.activeSelf);
		Assert.Equal(0, setup.menuWidget.bottomAnchor.absolute + setup.userWidget.bottomAnchor.absolute + setup.bannerWidget.topAnchor.absolute);
	}

	[Fact]
	public void WavesSpawnFasterThenTheRoundIsWon()
	{
		NGameMenu menu = Menu();
		PVZ pvz = Add<PVZ>();
		// The first spawn comes only after startDelay, which is why the check at 1.45 s finds a
		// single bot.
		pvz.startDelay = 1f;
		pvz.decreaseSPI = 50f;
		pvz.minDelayTime = 0.3f;
		pvz.delayTime = 1f;
		pvz.spawners = new[] { Add<Spawner>(0f, 9f) };
		pvz.bots = new[] { Player.Asset(Make("A")), Player.Asset(Make("B")) };
		pvz.bots[0].AddComponent<EE>();
		pvz.bots[1].AddComponent<EE>();
		// The waves hold 1 and 2 bots, three in all, which matches the three copies counted at
		// 2.95 s.
		pvz.waves = new[] { 1, 2 };
		// At 1.45 s only the spawn at 1 s has happened; the copy keeps the prefab's name A and
		// stands where the spawner was placed, at (0, 0, 9).
		Player.Run(1.45f);
		Assert.Equal(new[] { "A" }, Object.FindObjectsOfType<EE>().Select(e => e.name));
		Near(new Vector3(0f, 0f, 9f), Object.FindObjectOfType<EE>().transform.position);
		// Spawns at 1, 2.5 and 2.75 s: each delay halves while above 0.3 s.
		Player.Run(1.5f);
		Assert.Equal(3, Object.FindObjectsOfType<EE>().Length);
		Assert.Equal(NGameMenu.StateType.Game, menu.State);
		// The state is still Game at 2.95 s and Won by 3.05 s, so the switch falls in that tenth
		// of a second, after the last spawn at 2.75 s.
		Player.Run(0.1f);
		Assert.Equal(NGameMenu.StateType.Won, menu.State);
		Assert.True(menu.wonScreen.activeSelf);
	}

	[Fact]
	public void ABotWalksAttacksATowerAndDies()
	{
		Menu();
		Lanes(false);
		Building tower = Target<Building>(0f, 0f, "tower", 1);
		Bot bot = Enemy<Bot>(4f);
		Animator model = bot.GetComponentInChildren<Animator>();
		// After 1 s the bot is walking and below z 3.1; after 4.3 s it has attacked, the tower is
		// gone and the bot has come below z 1.
		Player.Run(1f);
		Assert.True(model.bools["Walk"]);
		Assert.True(bot.transform.position.z < 3.1f);
		Player.Run(3.3f);
		Assert.Contains("Attack", model.triggers);
		Assert.True(tower == null);
		Assert.True(bot.transform.position.z < 1f);
		// Two points of damage kill the bot on the spot: the Death trigger and both disabled
		// colliders are checked without another step, and the object is gone within the next 0.6
		// s.
		bot.TakeDamage(2);
		Assert.Contains("Death", model.triggers);
		Assert.False(bot.GetComponent<CharacterController>().enabled || bot.GetComponent<CapsuleCollider>().enabled);
		Player.Run(0.6f);
		Assert.True(bot == null);
	}

	[Fact]
	public void AFireBotSetsItsTargetAlightOnce()
	{
		Menu();
		Lanes(false);
		Building tower = Target<Building>(0f, 0f, "tower", 20);
		FireBot bot = Enemy<FireBot>(1.2f);
		ParticleSystem flames = Make("Flames", 0f, 1.2f, "Untagged", bot.transform).AddComponent<ParticleSystem>();
		bot.firePrefab = Player.Asset(Make("Fire", 0f, 0f, "Fire"));
		Collide<Collider>(bot.firePrefab, 0.2f, true);
		bot.firePrefab.AddComponent<Fire>();
		// Single would throw if the tower, and the fire parented to it, had been destroyed, so the
		// tower must outlast the 2.6 s while exactly one Fire copy exists.
		Player.Run(2.6f);
		Assert.True(flames.isPlaying);
		Fire fire = Object.FindObjectsOfType<Fire>().Single();
		Assert.Equal(tower.transform, fire.transform.parent);
	}

	[Fact]
	public void AFireDamagesTowersInReachUntilItBurnsOut()
	{
		Building near = Target<Building>(0.5f, 0f, "tower", 2);
		Building far = Target<Building>(3f, 0f, "tower", 1);
		Fire fire = Add<Fire>();
		// By 1.1 s the tower 0.5 units away is gone while the one 3 units away still stands.
		Player.Run(1.1f);
		Assert.True(near == null);
		Assert.True(far != null);
		// The fire still exists at 2.95 s and is gone by 3.05 s, so its lifetime ends between
		// those two times.
		Player.Run(1.85f);
		Assert.True(fire != null);
		Player.Run(0.1f);
		Assert.True(fire == null);
	}

	[Fact]
	public void AnAffordableBuildingIsBuiltOnAnEmptyCell()
	{
		Menu();
		Lanes(false);
		AudioSource speaker = Speaker();
		Add<Field>();
		Cell[] cells = { Add<Cell>(0f, 0f), Add<Cell>(2f, 0f) };
		foreach (Cell cell in cells)
		{
			// Cell renderers start hidden, so that FirstBuilding can be seen to show them and the
			// click to hide them again.
			cell.gameObject.AddComponent<Renderer>().enabled = false;
		}
		Builder builder = Add<Builder>();
		builder.buildings = new[] { Player.Asset(Target<Building>(0f, 0f, "tower", 1).gameObject) };
		builder.buildings[0].GetComponent<Building>().cost = 30;
		builder.fills = new[] { Add<UISprite>() };
		builder.lights = new[] { Make("Light") };
		builder.lights[0].SetActive(false);
		builder.delays = new[] { 2 };
		builder.money = 50;
		builder.moneyLabel = Add<UILabel>();
		builder.particles = Player.Asset(Make("Particles"));
		builder.buildSound = new AudioClip();
		// One Step first, so that every component has had Awake and Start before FirstBuilding is
		// called.
		Player.Step(0.02f);
		builder.FirstBuilding();
		Assert.True(builder.lights[0].activeSelf);
		Assert.True(cells.All(c => c.renderer.enabled));
		// Clicking the second cell builds there: 50 less the cost of 30 leaves the label at 20,
		// and exactly one Building copy stands on that cell.
		Click(cells[1]);
		Player.Step(0.02f);
		Assert.Equal("20", builder.moneyLabel.text);
		Near(cells[1].transform.position, Object.FindObjectsOfType<Building>().Single().transform.position);
		// Checked after one 0.02 s step; with delays[0] = 2 s that step is 1 percent of the delay,
		// and 0.99 lies in the asserted range.
		Assert.InRange(builder.fills[0].fillAmount, 0.98f, 0.999f);
		Assert.False(builder.lights[0].activeSelf || cells.Any(c => c.renderer.enabled));
		Assert.Contains(builder.buildSound, speaker.played);
	}

	[Fact]
	public void GeneratorsAndLightningGiveEnergyThatAClickCollects()
	{
		NGameMenu menu = Menu();
		AudioSource speaker = Speaker();
		Builder builder = Add<Builder>();
		builder.moneyLabel = Add<UILabel>();
		GameObject energy = Player.Asset(Make("Energy"));
		energy.AddComponent<Rigidbody>();
		Energy pickup = energy.AddComponent<Energy>();
		pickup.count = 25;
		pickup.particles = Player.Asset(Make("Burst"));
		pickup.pickupSound = new AudioClip();
		Generator generator = Add<Generator>();
		generator.notify = energy;
		generator.particles = Player.Asset(Make("Sparks"));
		generator.delay = 2f;
		LightningGenerator lightning = Add<LightningGenerator>(10f, 0f);
		lightning.lightingParticles = generator.particles;
		lightning.energy = energy;
		lightning.delay = 1.5f;
		lightning.spread = 2f;
		lightning.lSound = new AudioClip();
		// By 1.05 s the generator has made one copy of the energy prefab, thrown with an upward
		// speed of 5; by 1.55 s the lightning has added a second copy within x 8 to 12, that is x
		// 10 give or take spread 2, and played its sound.
		Player.Run(1.05f);
		Energy thrown = Object.FindObjectsOfType<Energy>().Single();
		Assert.Equal(5f, thrown.rigidbody.velocity.y);
		Player.Run(0.5f);
		Energy struck = Object.FindObjectsOfType<Energy>().Single(e => e != thrown);
		Assert.InRange(struck.transform.position.x, 8f, 12f);
		Assert.Contains(lightning.lSound, speaker.played);
		// Each strikes again after its delay.
		Player.Run(1.5f);
		// Four copies at 3.05 s: two from each source.
		Assert.Equal(4, Object.FindObjectsOfType<Energy>().Length);
		// Clicking the thrown copy collects it: its count of 25 is what the builder's money shows,
		// and the copy is destroyed with its pickup sound played.
		Click(thrown);
		Player.Step(0.02f);
		Assert.Equal(25, builder.money);
		Assert.True(thrown == null);
		Assert.Contains(pickup.pickupSound, speaker.played);
	}

	[Fact]
	public void ATowerFiresAtAnEnemyOnItsRay()
	{
		AudioSource speaker = Speaker();
		DestroyableObject enemy = Target<DestroyableObject>(0f, 5f, "enemy", 2);
		GameObject bullet = Player.Asset(Make("Bullet"));
		Collide<Collider>(bullet, 0.1f, true);
		bullet.AddComponent<Rigidbody>();
		bullet.AddComponent<Bullet>().damage = 1;
		bullet.GetComponent<Bullet>().liveTime = 3f;
		Tower tower = Target<Tower>(0f, 0f, "tower", 5);
		Animation model = Make("Model", 0f, 0f, "Untagged", tower.transform).AddComponent<Animation>();
		tower.point = Make("Point", 0f, 0.8f, "Untagged", tower.transform).transform;
		tower.bullets = new[] { bullet };
		tower.fireForce = 10f;
		tower.shootAnim = new AnimationClip { name = "shoot", length = 0.2f };
		tower.reloadAnim = new AnimationClip { name = "reload" };
		model.AddClip(tower.shootAnim, "shoot");
		model.AddClip(tower.reloadAnim, "reload");
		tower.shootSound = new AudioClip();
		// The stub Rigidbody has mass 1, so an impulse of fireForce 10 gives the bullet copy the
		// asserted speed of 10 along z, toward the enemy 5 units ahead.
		Player.Run(1.1f);
		Near(new Vector3(0f, 0f, 10f), Object.FindObjectOfType<Bullet>().rigidbody.velocity);
		Assert.Equal(new[] { "shoot" }, model.played);
		// By 2.1 s the enemy, given 2 against bullets of damage 1, is gone after two shots, each
		// with its sound; the reload clip follows the shoot clip and no bullet copy remains.
		Player.Run(1f);
		Assert.True(enemy == null);
		Assert.Null(Object.FindObjectOfType<Bullet>());
		Assert.Equal(new[] { "shoot", "reload" }, model.played);
		Assert.Equal(2, speaker.played.Count(c => c == tower.shootSound));
	}

	[Fact]
	public void DamageAndDeathPlayTheirClipsAndTheDeadGo()
	{
		AudioSource speaker = Speaker();
		DestroyableObject target = Target<DestroyableObject>(0f, 0f, "tower", 3);
		target.destroyTime = 0.5f;
		// Damage and death share one array holding one clip named hit, so each hit plays it: one
		// clip after the first hit, two after the fatal second.
		target.damageClips = target.deathClips = new[] { new AudioClip { name = "hit" } };
		target.hitParticles = Player.Asset(Make("Hit"));
		target.hitParticles.AddComponent<EE>();
		// One Step so that the target has started before it is damaged.
		Player.Step(0.02f);
		target.TakeDamage(1);
		Assert.Equal("hit", speaker.played.Single().name);
		Player.Step(0.02f);
		Assert.NotNull(Object.FindObjectOfType<EE>());
		Player.Run(1f);
		Assert.Null(Object.FindObjectOfType<EE>());
		target.TakeDamage(2);
		Assert.Equal(2, speaker.played.Count);
		// The target is still there 0.46 s after the fatal hit and gone by 0.52 s, which brackets
		// destroyTime of 0.5 s.
		Player.Run(0.46f);
		Assert.True(target != null);
		Player.Run(0.06f);
		Assert.True(target == null);
		// An unknown sound name plays nothing, so the count stays at 2.
		SoundPlayer.PlaySound("none");
		Assert.Equal(2, speaker.played.Count);
	}

	[Fact]
	public void AnEnemyAtTheEndLosesTheRound()
	{
		NGameMenu menu = Menu();
		GameObject gui = Make("GUI");
		Add<GUISwitcher>().guiContainer = gui;
		GameObject camera = Make("Camera", 0f, -9f, "MainCamera");
		camera.AddComponent<Camera>();
		LookAtTarget look = camera.AddComponent<LookAtTarget>();
		// The camera's LookAtTarget starts disabled, so finding it enabled afterwards shows that
		// the end trigger switched it on.
		look.enabled = false;
		GameObject end = Make("End", 0f, 0f, "End");
		Collide<Collider>(end, 1f, true);
		EndTrigger trigger = end.AddComponent<EndTrigger>();
		trigger.cameraPoint = Make("CameraPoint", 0f, -5f).transform;
		trigger.enemyTarget = Make("EnemyTarget", 10f, 0f).transform;
		trigger.time = 0.5f;
		GameObject enemy = Make("Enemy", 0f, 3f, "enemy");
		Collide<Collider>(enemy, 0.3f);
		enemy.AddComponent<Rigidbody>().velocity = new Vector3(0f, 0f, -2f);
		// The enemy, radius 0.3, starts at z 3 and moves 0.04 per step; the stub reports the
		// trigger once it is within 1 + 0.3 of the end at z 0, so at z 1.28, on the 43rd step
		// (0.86 s), inside the first 1 s run.
		Player.Run(1f);
		Assert.False(end.GetComponent<Collider>().enabled);
		Near(trigger.cameraPoint.position, camera.transform.position);
		Assert.True(look.enabled);
		Assert.Equal(enemy.transform, look.target);
		Near((trigger.enemyTarget.position - enemy.transform.position).normalized, enemy.transform.forward, 0.1f);
		Assert.True(gui.activeSelf);
		// With trigger.time 0.5 the round turns Lost within the next 0.5 s, showing the lost
		// screen and hiding the GUI.
		Player.Run(0.5f);
		Assert.Equal(NGameMenu.StateType.Lost, menu.State);
		Assert.True(menu.lostScreen.activeSelf);
		Assert.False(gui.activeSelf);
	}

	[Fact]
	public void TheWonScreenFitsItsTextureAndItsButtonLoadsTheMenu()
	{
		// Level 0 is registered so that the menu button has a level to load; its builder only
		// makes an object named MenuLevel.
		Player.Register(0, "Menu", () => Make("MenuLevel"));
		NGameMenu menu = Menu();
		FullScreenMenu screen = menu.wonScreen.AddComponent<FullScreenMenu>();
		screen.fullScreenTex = menu.wonScreen.AddComponent<UITexture>();
		screen.fullScreenTex.mainTexture = new Texture { width = 1000, height = 500 };
		screen.controls = new[] { Make("Button", 0f, 0f, "Untagged", menu.wonScreen.transform) };
		screen.loadingIndicator = Make("Loading", 0f, 0f, "Untagged", menu.wonScreen.transform);
		screen.loadingIndicator.SetActive(false);
		Player.Step(0.02f);
		menu.OnWon();
		Player.Step(0.02f);
		// The 1000 by 500 texture gives an aspect ratio of 1000 / 500 = 2.
		Assert.Equal(2f, screen.fullScreenTex.aspectRatio);
		Assert.Equal(UIWidget.AspectRatioSource.BasedOnHeight, screen.fullScreenTex.keepAspectRatio);
		screen.OnMenuButton_Click();
		Assert.False(screen.controls[0].activeSelf);
		Assert.True(screen.loadingIndicator.activeSelf);
		// The button only asks for a load; the stub loads at the start of the next Step, which
		// destroys the root objects that are neither kept nor assets, and the screen goes with
		// them.
		Player.Step(0.02f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(screen == null);
	}

	[Fact]
	public void CustomCodeIsAddedOnceAndAppEventsAreRaised()
	{
		// Level 1 builds a second manager, so after loading it the test can check that only the
		// first one is left and is still the Instance.
		Player.Register(1, "Next", () => Add<CustomResourcesManager>());
		CustomResourcesManager manager = Add<CustomResourcesManager>();
		var raised = new System.Collections.Generic.List<string>();
		manager.OrientationChangeEvent += () => raised.Add("orientation");
		manager.NewSceneEvent += () => raised.Add("scene");
		manager.PauseEvent += () => raised.Add("pause");
		manager.ResumeEvent += () => raised.Add("resume");
		manager.ApplicationInactiveEvent += () => raised.Add("inactive");
		// Each Step below changes one thing: the first starts the manager, then come the new
		// orientation, timeScale 0, timeScale 1 and the level load; the expected list holds the
		// events in that order, with orientation raised twice.
		Player.Step(0.02f);
		Assert.NotNull(manager.GetComponent<EE>());
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Player.Step(0.02f);
		Time.timeScale = 0f;
		Player.Step(0.02f);
		Time.timeScale = 1f;
		Player.Step(0.02f);
		Player.LoadLevel(1);
		Player.Run(0.1f);
		manager.OnApplicationInactive();
		Assert.Equal(new[] { "orientation", "orientation", "pause", "resume", "scene", "inactive" }, raised);
		Assert.Same(manager, CustomResourcesManager.Instance);
		Assert.Single(Object.FindObjectsOfType<CustomResourcesManager>());
	}

	[Fact]
	public void ABubbleCatchesABotAndCarriesItOff()
	{
		Lanes(true);
		Bot bot = Enemy<Bot>(1.5f);
		GameObject bubble = Make("Bubble", 0f, 0f, "Bubble");
		Collide<Collider>(bubble, 0.5f, true);
		bubble.AddComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 1f);
		bubble.AddComponent<Bubble>().liveTime = 1f;
		Player.Step(0.02f);
		Assert.InRange(bubble.transform.localScale.x, 0.15f, 0.3f);
		// The bubble moves at 1 unit per second along z; within 1 s it has taken the bot as a
		// child, stopped, turned off both colliders and lifted the bot above 0.5.
		Player.Run(1f);
		Assert.Equal(bubble.transform, bot.transform.parent);
		Assert.False(bubble.GetComponent<Collider>().enabled || bot.GetComponent<CapsuleCollider>().enabled);
		Assert.Equal(Vector3.zero, bubble.rigidbody.velocity);
		Assert.Contains("Bubble", bot.GetComponentInChildren<Animator>().triggers);
		Assert.True(bot.transform.position.y > 0.5f);
		// With liveTime 1 s, the bubble and the bot it carries are both gone by 1.82 s.
		Player.Run(0.8f);
		Assert.True(bot == null && bubble == null);
	}

	[Fact]
	public void WaterPushesAndPutsOutAFire()
	{
		GameObject hose = Make("Hose");
		ParticleSystem water = hose.AddComponent<ParticleSystem>();
		hose.AddComponent<WaterHoseParticles>().force = 2f;
		GameObject burning = Make("Burning");
		Collider body = Collide<Collider>(burning, 0.5f);
		burning.AddComponent<Rigidbody>();
		Light flame = Make("Flame", 0f, 0f, "Untagged", burning.transform).AddComponent<Light>();
		flame.gameObject.AddComponent<FireLight>();
		GameObject smoke = Make("Smoke", 0f, 0f, "Untagged", burning.transform);
		ParticleSystem puffs = smoke.AddComponent<ParticleSystem>();
		smoke.AddComponent<ExtinguishableParticleSystem>();
		AudioSource hiss = smoke.AddComponent<AudioSource>();
		smoke.AddComponent<SmokeParticles>().extinguishSounds = new[] { new AudioClip() };
		// After half a second of burning, the flame flickers between 0 and 2 within about one unit
		// of its local position (0, 1, 0), and the smoke has played one hiss.
		Player.Run(0.5f);
		Assert.InRange(flame.intensity, 0f, 2f);
		Near(Vector3.up, flame.transform.localPosition, 0.87f);
		Assert.Single(hiss.played);
		// The hit velocity (0, 0, 3) times the hose force 2 gives (0, 0, 6), with the stub
		// Rigidbody's mass of 1.
		water.Hit(body, new Vector3(0f, 0f, 3f));
		Near(new Vector3(0f, 0f, 6f), burning.rigidbody.velocity);
		Assert.False(flame.enabled || puffs.enableEmission);
	}

	[Fact]
	public void AnExplosionScalesItsParticlesAndPushesEachBodyOnce()
	{
		GameObject explosion = Make("Explosion");
		explosion.AddComponent<ParticleSystemMultiplier>().multiplier = 2f;
		explosion.AddComponent<ExplosionPhysicsForce>();
		ParticleSystem sparks = Make("Sparks", 0f, 0f, "Untagged", explosion.transform).AddComponent<ParticleSystem>();
		Rigidbody near = Collide<Collider>(Make("Near", 5f), 0.5f).gameObject.AddComponent<Rigidbody>();
		// Part is a child of Near, so its collider's attachedRigidbody is Near's body too; the
		// push is worked out from the body's position, so a body pushed once per collider would
		// reach 12, twice the asserted 6.
		Collide<Collider>(Make("Part", 5f, 0f, "Untagged", near.transform), 0.5f);
		Rigidbody far = Collide<Collider>(Make("Far", 25f), 0.5f).gameObject.AddComponent<Rigidbody>();
		Player.Step(0.02f);
		Assert.Equal(new[] { 2f, 10f, 7.5f }, new[] { sparks.startSize, sparks.startSpeed, sparks.startLifetime });
		Assert.True(sparks.isPlaying);
		Player.Step(0.02f);
		// Force 4 x 2 falls to three quarters at 5 of the 20 units' reach.
		Assert.Equal(6f, near.velocity.magnitude, 3);
		Assert.True(near.velocity.x > 0f);
		// Far, at 25, is beyond the reach of 20, so its velocity stays zero.
		Assert.Equal(Vector3.zero, far.velocity);
	}

	[Fact]
	public void TheCameraShakesLeftRightAndBackThenStops()
	{
		CameraRotator rotator = Add<CameraRotator>();
		rotator.Speed = 40f;
		rotator.transform.rotation = Quaternion.Euler(30f, 0f, 0f);
		Player.Step(0.02f);
		int vibrations = Handheld.vibrations;
		rotator.Rotate();
		float least = 0f, most = 0f;
		for (int i = 0; i < 100; i++)
		{
			Player.Step(0.02f);
			// eulerAngles.z lies between 0 and 360, so angles above 180 are made negative (358
			// becomes -2); the next line keeps the largest roll, since -Min(-a, -b) is Max(a, b).
			float roll = rotator.transform.eulerAngles.z > 180f ? rotator.transform.eulerAngles.z - 360f : rotator.transform.eulerAngles.z;
			least = Mathf.Min(least, roll);
			most = -Mathf.Min(-most, -roll);
		}
		Assert.InRange(least, -2.9f, -1.9f);
		Assert.InRange(most, 1.9f, 2.9f);
		// After the 100 steps the rotation must hold still for another 1 s at a roll within 1
		// degree of zero, with a single vibration for the whole shake.
		Vector3 settled = rotator.transform.eulerAngles;
		Player.Run(1f);
		Assert.Equal(settled, rotator.transform.eulerAngles);
		Assert.True(settled.z < 1f || settled.z > 359f);
		Assert.Equal(vibrations + 1, Handheld.vibrations);
	}

	[Fact]
	public void CrumpleMeshMovesVerticesSmoothlyAroundTheirBase()
	{
		MeshFilter filter = Add<MeshFilter>();
		filter.mesh.vertices = new[] { Vector3.zero, Vector3.up };
		CrumpleMesh crumple = filter.gameObject.AddComponent<CrumpleMesh>();
		crumple.scale = 0.1f;
		crumple.recalculateNormals = true;
		Player.Run(0.5f);
		Vector3[] before = filter.mesh.vertices;
		Player.Step(0.02f);
		Vector3[] after = filter.mesh.vertices;
		Assert.NotEqual(before[1], after[1]);
		// One 0.02 s step moves the vertex by less than 0.02, and it stays within 0.2 of its base
		// at (0, 1, 0).
		Near(before[1], after[1], 0.02f);
		Near(Vector3.up, after[1], 0.2f);
		// Run(0.5) is 25 steps and one more Step makes 26, one recalculation of the normals per
		// frame.
		Assert.Equal(26, filter.mesh.normalsRecalculated);
	}

	[Fact]
	public void TheArcPreviewFollowsItsTarget()
	{
		GameObject sphere = Player.Asset(Make("Sphere"));
		sphere.AddComponent<EE>();
		SplineMove spline = Add<SplineMove>();
		spline.start = Make("Start").transform;
		spline.target = Make("Target", 4f).transform;
		spline.spherePrefab = sphere;
		spline.displayPreview = true;
		spline.SpheresCount = 10;
		Player.Step(0.02f);
		// With start at the origin and target at x 4, the arc's midpoint lies halfway along and 1
		// up; with the target moved to x 8, a sphere sits at (4, 2, 0), twice as far and twice as
		// high.
		Near(new Vector3(2f, 1f, 0f), spline.curve.GetPoint(0.5f));
		spline.ShowPreview();
		spline.target.position = new Vector3(8f, 0f, 0f);
		Player.Step(0.02f);
		EE[] spheres = Object.FindObjectsOfType<EE>();
		Assert.Contains(spheres, s => (s.transform.position - new Vector3(4f, 2f, 0f)).magnitude < 0.01f);
		spline.HidePreview();
		// HidePreview moves every sphere to x -9999.
		Assert.All(spheres, s => Assert.Equal(-9999f, s.transform.position.x));
		Player.Register(5, "Five", () => { spline = Add<SplineMove>(); spline.spherePrefab = sphere; spline.displayPreview = true; });
		Player.LoadLevel(5);
		Player.Step(0.02f);
		// Before level 5 is built, LoadLevel clears root objects that are neither kept nor assets;
		// the new spline there is given no SpheresCount, and 40 sphere copies are found after one
		// step.
		Assert.Equal(40, Object.FindObjectsOfType<EE>().Length);
	}

	[Fact]
	public void FollowersAndLookersTurnToTheirTargets()
	{
		Transform target = Make("Target", 3f, 10f).transform;
		target.position = new Vector3(3f, 4f, 10f);
		target.Rotate(new Vector3(0f, 90f, 0f));
		SmoothFollow follow = Add<SmoothFollow>();
		follow.Target = target;
		SmoothFollow2D follow2d = Add<SmoothFollow2D>();
		follow2d.target = target;
		follow2d.damperX = follow2d.damperY = 0.1f;
		LookAtTarget look = Add<LookAtTarget>();
		look.target = target;
		Add<Camera>(0f, -5f, "MainCamera");
		LookAtCamera face = Add<LookAtCamera>();
		Player.Run(5f);
		// (-7, 9, 10) is the target at (3, 4, 10) less 10 along its forward, which the 90 degree
		// turn points along +x, plus 5 up.
		Near(new Vector3(-7f, 9f, 10f), follow.transform.position, 0.1f);
		Near((target.position - follow.transform.position).normalized, follow.transform.forward);
		// follow2d takes the target's x and y and keeps its own z of 0.
		Near(new Vector3(3f, 4f, 0f), follow2d.transform.position);
		Near(target.position.normalized, look.transform.forward);
		// The camera is at z -5 and the LookAtCamera object is at the origin, so its forward of
		// (0, 0, -1) points at the camera.
		Near(new Vector3(0f, 0f, -1f), face.transform.forward);
	}

	[Fact]
	public void TexturesScrollAndIndicatorsSpin()
	{
		UVScroll scroll = Add<UVScroll>();
		Renderer scrolled = scroll.gameObject.AddComponent<Renderer>();
		WaterSimpleScript water = Add<WaterSimpleScript>();
		Renderer waves = water.gameObject.AddComponent<Renderer>();
		water.offestValue = new Vector2(0.01f, 0f);
		LoadingIndicator indicator = Add<LoadingIndicator>();
		indicator.speed = 90f;
		RotatorScript rotator = Add<RotatorScript>();
		rotator.Speed = 45f;
		Player.Run(1f);
		Assert.Equal(1f, scrolled.material.mainTextureOffset.x, 3);
		// The water offset of 0.01 is added on each of the 50 steps in 1 s, giving 0.5; UVScroll
		// reaches 1 in the same second.
		Assert.Equal(0.5f, waves.material.mainTextureOffset.x, 3);
		Assert.Equal(90f, indicator.transform.eulerAngles.z, 1);
		Assert.Equal(45f, rotator.transform.eulerAngles.y, 1);
		scrolled.enabled = false;
		Player.Run(1f);
		// With its renderer disabled, UVScroll's offset stays at 1 through another second.
		Assert.Equal(1f, scrolled.material.mainTextureOffset.x, 3);
	}

	[Fact]
	public void TimedObjectsGoAfterTheirScaledLifetime()
	{
		LifetimeDestroyer lifetime = Add<LifetimeDestroyer>();
		lifetime.LifeTime = 0.5f;
		DestroyByTime timed = Add<DestroyByTime>();
		timed.liveTime = 0.5f;
		Time.timeScale = 0.5f;
		// With timeScale 0.5 each 0.02 s step advances Time by 0.01, so 0.9 s gives 0.45 of game
		// time, short of both 0.5 s lifetimes, and 0.2 s more gives 0.55, past them.
		Player.Run(0.9f);
		Assert.True(lifetime != null && timed != null);
		Player.Run(0.2f);
		Assert.True(lifetime == null && timed == null);
	}
}
