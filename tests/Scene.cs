using UnityEngine;
using Xunit;

// The stand-in has one scene, so the tests run one at a time, each on an emptied scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Scene
{
	protected Scene() { Player.Reset(); }

	protected static GameObject Make(string name, float x = 0f, float z = 0f, string tag = "Untagged", Transform parent = null)
	{
		GameObject g = new GameObject(name);
		g.tag = tag;
		g.transform.position = new Vector3(x, 0f, z);
		g.transform.parent = parent;
		return g;
	}

	protected static T Add<T>(float x = 0f, float z = 0f, string tag = "Untagged") where T : Component
	{
		return Make(typeof(T).Name, x, z, tag).AddComponent<T>();
	}

	protected static T Collide<T>(GameObject g, float radius, bool trigger = false) where T : Collider
	{
		T c = g.AddComponent<T>();
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	protected static AudioSource Speaker()
	{
		AudioSource source = Add<AudioSource>();
		source.gameObject.AddComponent<SoundPlayer>();
		return source;
	}

	protected static NGameMenu Menu()
	{
		NGameMenu menu = Add<NGameMenu>();
		menu.wonScreen = Make("Won");
		menu.lostScreen = Make("Lost");
		menu.wonScreen.SetActive(false);
		menu.lostScreen.SetActive(false);
		return menu;
	}

	/// <summary>
	/// A PVZ whose Awake sets Instance and that spawns nothing: disabled, it never starts.
	/// </summary>
	protected static PVZ Lanes(bool isMenu)
	{
		PVZ pvz = Add<PVZ>();
		pvz.enabled = false;
		pvz.isMenu = isMenu;
		return pvz;
	}

	/// <summary>
	/// A bot facing down the lane (-z), with its controller, collider and animated model.
	/// </summary>
	protected static T Enemy<T>(float z) where T : Bot
	{
		GameObject g = Make(typeof(T).Name, 0f, z, "enemy");
		g.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		Collide<CharacterController>(g, 0.3f);
		Collide<CapsuleCollider>(g, 0.4f);
		Make("Model", 0f, z, "Untagged", g.transform).AddComponent<Animator>();
		T bot = g.AddComponent<T>();
		bot.maxHealth = 2;
		bot.destroyTime = 0.5f;
		return bot;
	}

	protected static T Target<T>(float x, float z, string tag, int maxHealth) where T : DestroyableObject
	{
		GameObject g = Make(typeof(T).Name, x, z, tag);
		Collide<Collider>(g, 0.5f);
		T target = g.AddComponent<T>();
		target.maxHealth = maxHealth;
		return target;
	}

	protected static void Click(Component target) { target.gameObject.SendMessage("OnMouseDown"); }

	protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.05f)
	{
		Assert.True((expected - actual).magnitude <= tolerance, "expected " + expected + ", was " + actual);
	}
}
