// Stand-in of the Unity 4 engine, not the engine: nothing is drawn, heard, animated or simulated.
// Renderers, materials, lights, particle systems, meshes, animators, animations and audio sources
// record what the scripts set, so that a run can read it; a copy starts with nothing recorded. Also Resources, Screen, Application, Time,
// Debug and the attributes and enums that src/ names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };
		public Material material { get { return materials[0]; } }
		/// <summary>
		/// bounds has only a center, the object's position, with no size, unlike Unity, where it is
		/// the world box around what the renderer draws.
		/// </summary>
		public Bounds bounds { get { return new Bounds { center = transform.position }; } }
	}

	public class Material : Object
	{
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Vector2 mainTextureOffset { get { return offsets.ContainsKey("_MainTex") ? offsets["_MainTex"] : Vector2.zero; } set { offsets["_MainTex"] = value; } }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// The enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Player.Scene<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public bool isPlaying;
		public float startSize = 1f, startSpeed = 5f, startLifetime = 5f;
		[NonSerialized] List<CollisionEvent> collisions = new List<CollisionEvent>();

		public struct CollisionEvent
		{
			public Collider collider;
			public Vector3 velocity;
		}

		/// <summary>
		/// No particles live here, so there are none to clear.
		/// </summary>
		public void Clear() { }

		public void Play(bool withChildren = true)
		{
			foreach (ParticleSystem system in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
				system.isPlaying = true;
		}

		/// <summary>
		/// The host's report of a particle hitting other at velocity.
		/// </summary>
		public void Hit(Collider other, Vector3 velocity)
		{
			collisions = new List<CollisionEvent> { new CollisionEvent { collider = other, velocity = velocity } };
			Player.Send(gameObject, "OnParticleCollision", other.gameObject);
		}

		public int safeCollisionEventSize { get { return collisions.Count; } }

		public int GetCollisionEvents(GameObject go, CollisionEvent[] collisionEvents)
		{
			CollisionEvent[] found = collisions.Where(e => e.collider.gameObject == go).Take(collisionEvents.Length).ToArray();
			found.CopyTo(collisionEvents, 0);
			return found.Length;
		}
	}

	public class Mesh : Object
	{
		Vector3[] points = new Vector3[0];
		public int normalsRecalculated;
		public Vector3[] vertices { get { return (Vector3[])points.Clone(); } set { points = (Vector3[])value.Clone(); } }
		public void RecalculateNormals() { normalsRecalculated++; }

		/// <summary>
		/// Nothing reads the bounds here.
		/// </summary>
		public void RecalculateBounds() { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public class Animator : Component
	{
		[NonSerialized] public Dictionary<string, bool> bools = new Dictionary<string, bool>();
		[NonSerialized] public List<string> triggers = new List<string>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public void SetTrigger(string name) { triggers.Add(name); }
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		[NonSerialized] public List<string> played = new List<string>();
		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { length = clip.length }; }
		public void Play(string animation) { played.Add(animation); }
		public AnimationState this[string name] { get { return states[name]; } }
	}

	public class AnimationState
	{
		public float length;
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		[NonSerialized] public List<AudioClip> played = new List<AudioClip>();
		public void Play() { played.Add(clip); }

		public void PlayOneShot(AudioClip clip)
		{
			if (clip)
				played.Add(clip);
		}
	}

	public static class Handheld
	{
		public static int vibrations;
		public static void Vibrate() { vibrations++; }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>
	/// Reads the Resources folder beside the running program: text files as TextAsset, audio files as
	/// AudioClip, each named without its extension.
	/// </summary>
	public static class Resources
	{
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path)
		{
			string folder = Path.GetDirectoryName(Path.Combine(Root, path));
			if (!Directory.Exists(folder))
				return null;
			return Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Select(Read).FirstOrDefault(o => o != null);
		}

		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			string folder = Path.Combine(Root, path);
			if (!Directory.Exists(folder))
				return new Object[0];
			return Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(f => f).Select(Read).Where(systemTypeInstance.IsInstanceOfType).ToArray();
		}

		static Object Read(string file)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file))
			{
				case ".txt": case ".xml": case ".bytes":
					return new TextAsset { name = name, text = File.ReadAllText(file) };
				case ".wav": case ".ogg": case ".mp3":
					return new AudioClip { name = name };
			}
			return null;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800x1280 and portrait here; Unity reports the real screen size and orientation.
		/// </summary>
		public static int width = 800, height = 1280;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
	}

	public enum ScreenOrientation
	{
		Unknown = 0,
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		LandscapeRight = 4
	}

	public static class Application
	{
		/// <summary>
		/// Always English here; Unity reports the device's language.
		/// </summary>
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static int loadedLevel;
		public static string loadedLevelName = "";

		/// <summary>
		/// The level is loaded at the start of the next frame.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(int index) { return Player.RequestLoad(index); }
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
		Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian,
		Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
		Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1f;
		internal static float levelLoadTime;
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogException(Exception exception) { Console.WriteLine(exception); }
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	/// <summary>
	/// Nothing reads this attribute, so AddComponent here adds no required component, while Unity
	/// adds the required one along with it.
	/// </summary>
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}

	public enum Space
	{
		World,
		Self
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}
}
