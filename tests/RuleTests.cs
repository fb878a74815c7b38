/*
 * Checks the game's rules by building small scenes from the base class's helpers, moving time on
 * with Player.Step or Player.Run, and asserting on building counts, money, positions, screen
 * states and whether destroyed objects have become null. Each test starts from the scene that the
 * base constructor resets, so no test depends on another. TowerBuilder gives the building tests a
 * shared setup.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that play rests on.
/// </summary>
public class RuleTests : Scene
{
	/// <summary>
	/// Sets up three cells at x = 0, 2 and 4 and a builder with one building that costs 30 and has
	/// a delay of 1, then takes one step so the scene has run once before the test acts.
	/// </summary>
	static Builder TowerBuilder(int money, out Cell[] cells)
	{
		Speaker();
		Add<Field>();
		cells = new[] { Add<Cell>(0f, 0f), Add<Cell>(2f, 0f), Add<Cell>(4f, 0f) };
		foreach (Cell cell in cells)
		{
			// Every cell starts with its renderer off, so the tests can read renderer.enabled as
			// whether that cell is offered for building.
			cell.gameObject.AddComponent<Renderer>().enabled = false;
			cell.lightingParticles = Player.Asset(Make("Lightning"));
			cell.lightingParticles.AddComponent<EE>();
		}
		Builder builder = Add<Builder>();
		builder.buildings = new[] { Player.Asset(Target<Building>(0f, 0f, "tower", 1).gameObject) };
		builder.buildings[0].GetComponent<Building>().cost = 30;
		builder.fills = new[] { Add<UISprite>() };
		builder.lights = new[] { Make("Light") };
		builder.delays = new[] { 1 };
		builder.money = money;
		builder.moneyLabel = Add<UILabel>();
		builder.particles = Player.Asset(Make("Particles"));
		Player.Step(0.02f);
		return builder;
	}

	static int Buildings() { return Object.FindObjectsOfType<Building>().Length; }

	[Fact]
	public void BuilderRefusesWhatIsUnaffordableCoolingDownOrOnAnOccupiedCell()
	{
		Menu();
		Lanes(false);
		Cell[] cells;
		// 20 is below the cost of 30, so neither a light nor a highlighted cell nor a building
		// should appear.
		Builder builder = TowerBuilder(20, out cells);
		builder.FirstBuilding();
		Assert.False(builder.lights[0].activeSelf || cells.Any(c => c.renderer.enabled));
		Click(cells[0]);
		Assert.Equal(0, Buildings());
		builder.money = 100;
		builder.FirstBuilding();
		Click(cells[0]);
		Player.Step(0.02f);
		// Cell 0 is now occupied, so only the free cells light up.
		builder.FirstBuilding();
		Assert.False(cells[0].renderer.enabled);
		Assert.True(cells[1].renderer.enabled);
		// Cell 0 is taken and the delay has not passed, so neither click builds.
		Click(cells[0]);
		Click(cells[1]);
		Assert.Equal(1, Buildings());
		// Waits out the delay of 1 so the next build is allowed.
		Player.Run(1f);
		Click(cells[1]);
		Assert.Equal(2, Buildings());
		// 100 minus two buildings at 30 each gives 40.
		Assert.Equal(40, builder.money);
		// An enemy at x = 4.5, next to cell 2 at x = 4, stops a build there.
		Make("Bot", 4.5f, 0f, "enemy").AddComponent<Collider>();
		builder.FirstBuilding();
		Click(cells[2]);
		Player.Step(0.02f);
		Assert.Equal(2, Buildings());
	}

	[Fact]
	public void InTheMenuSceneACellClickMakesLightning()
	{
		Lanes(true);
		Cell[] cells;
		Builder builder = TowerBuilder(100, out cells);
		builder.FirstBuilding();
		Click(cells[0]);
		Assert.Equal(0, Buildings());
		Assert.Single(Object.FindObjectsOfType<EE>());
	}

	[Fact]
	public void PlayStopsOnceTheRoundEnds()
	{
		NGameMenu menu = Menu();
		Lanes(false);
		Cell[] cells;
		Builder builder = TowerBuilder(100, out cells);
		Bot bot = Enemy<Bot>(9f);
		Energy pickup = Add<Energy>(9f, 9f);
		pickup.count = 25;
		// The win that comes after a loss must not show its screen.
		menu.OnLost();
		menu.OnWon();
		Assert.False(menu.wonScreen.activeSelf);
		Player.Run(1f);
		// Once the round has ended, the bot at z = 9 does not move and pickups and builds do
		// nothing.
		Assert.Equal(9f, bot.transform.position.z);
		Click(pickup);
		builder.FirstBuilding();
		Click(cells[0]);
		Player.Step(0.02f);
		Assert.True(pickup != null);
		Assert.Equal(100, builder.money);
		Assert.Equal(0, Buildings());
	}

	[Fact]
	public void TheMenuScenesWavesNeverWin()
	{
		NGameMenu menu = Menu();
		PVZ pvz = Add<PVZ>();
		pvz.isMenu = true;
		pvz.startDelay = 0.1f;
		pvz.spawners = new[] { Add<Spawner>() };
		pvz.bots = new[] { Player.Asset(Make("Bot")) };
		pvz.waves = new[] { 1 };
		Player.Run(4f);
		Assert.Equal(NGameMenu.StateType.Game, menu.State);
	}

	[Fact]
	public void ABotStopsForAnythingButTheEnd()
	{
		Lanes(true);
		Bot blocked = Enemy<Bot>(2f);
		// A solid wall stops this bot short of it. A trigger tagged End does not stop the bot at x
		// = 3, which walks on past z = 0.1.
		Collide<Collider>(Make("Wall", 0f, -1f), 0.5f);
		GameObject end = Make("End", 3f, 0f, "End");
		Collide<Collider>(end, 0.5f, true);
		Bot walking = Enemy<Bot>(2f);
		walking.transform.position = new Vector3(3f, 0f, 2f);
		Player.Run(2f);
		Assert.InRange(blocked.transform.position.z, 0.9f, 1.1f);
		Assert.DoesNotContain("Attack", blocked.GetComponentInChildren<Animator>().triggers);
		Assert.True(walking.transform.position.z < 0.1f);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ABulletStopsAtItsFirstEnemyWhereABigBulletGoesOn(bool big)
	{
		// At speed 10 the shot reaches z = 2 after 0.2 s and z = 4 after 0.4 s, so both hits fall
		// inside 0.6 s. By 0.9 s it is past its liveTime of 0.8.
		DestroyableObject first = Target<DestroyableObject>(0f, 2f, "enemy", 1);
		DestroyableObject second = Target<DestroyableObject>(0f, 4f, "enemy", 1);
		GameObject shot = Make("Shot");
		Collide<Collider>(shot, 0.1f, true);
		shot.AddComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 10f);
		if (big)
		{
			BigBullet bullet = shot.AddComponent<BigBullet>();
			bullet.damage = 1;
			bullet.liveTime = 0.8f;
		}
		else
		{
			Bullet bullet = shot.AddComponent<Bullet>();
			bullet.damage = 1;
			bullet.liveTime = 0.8f;
		}
		Player.Run(0.6f);
		Assert.True(first == null);
		Assert.Equal(big, second == null);
		Assert.Equal(big, shot != null);
		Player.Run(0.3f);
		Assert.True(shot == null);
	}

	[Fact]
	public void HealthStopsAtItsMaximumAndDeathComesAtZero()
	{
		DestroyableObject target = Target<DestroyableObject>(0f, 0f, "tower", 10);
		Player.Step(0.02f);
		// 10 - 5 = 5, + 3 = 8, + 5 is capped at 10, - 9 = 1 so it is still alive. The last 1
		// brings it to 0 and it dies.
		target.TakeDamage(5);
		target.AddHealth(3);
		target.AddHealth(5);
		target.TakeDamage(9);
		Player.Step(0.02f);
		Assert.True(target != null);
		target.TakeDamage(1);
		Player.Step(0.02f);
		Assert.True(target == null);
	}
}
