// Stand-in of the Unity 4 engine, not the engine: the host's part. A host registers level builders,
// marks prefabs as assets, steps frames (Step, Run) and resets the scene between tests. A frame runs
// Awake, Start, one physics step, Update, due coroutines, LateUpdate and due Destroys, in that order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> pending = new List<Component>();
		static List<MonoBehaviour> toStart = new List<MonoBehaviour>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static Dictionary<int, KeyValuePair<string, Action>> levels = new Dictionary<int, KeyValuePair<string, Action>>();
		static AsyncOperation loading;
		static int loadingLevel;
		static int frame;

		public static void Register(int index, string name, Action build) { levels[index] = new KeyValuePair<string, Action>(name, build); }

		/// <summary>
		/// Marks a prefab: outside the scene, sent no messages and found by no query.
		/// </summary>
		public static GameObject Asset(GameObject go)
		{
			go.asset = true;
			return go;
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
				Step(0.02f);
		}

		public static void Step(float deltaTime)
		{
			if (loading != null)
			{
				LoadLevel(loadingLevel);
				loading.isDone = true;
				loading = null;
			}
			frame++;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			pending.RemoveAll(c => c.destroyed || c.gameObject.transform.root.gameObject.asset);
			for (var ready = Ready(); ready.Count > 0; ready = Ready())
			{
				foreach (Component c in ready)
				{
					pending.Remove(c);
					if (c is MonoBehaviour)
					{
						Call(c, "Awake", null);
						toStart.Add((MonoBehaviour)c);
					}
				}
			}
			foreach (MonoBehaviour m in toStart.Where(m => m && m.enabled && m.gameObject.activeInHierarchy).ToList())
			{
				toStart.Remove(m);
				m.started = true;
				IEnumerator routine = Call(m, "Start", null) as IEnumerator;
				if (routine != null)
					StartCoroutine(m, routine, null);
			}
			// FixedUpdate, the body movement and the trigger check run exactly once per Step,
			// whatever deltaTime is, unlike Unity, which runs as many fixed steps as the fixed
			// timestep fits into the elapsed time, possibly none.
			SendAll("FixedUpdate");
			foreach (Rigidbody body in Scene<Rigidbody>().ToList())
				body.transform.position += body.velocity * Time.deltaTime;
			Physics.Triggers();
			Resume(true);
			SendAll("Update");
			Resume(false);
			SendAll("LateUpdate");
			foreach (var d in destroys.Where(d => d.Value <= Time.time).ToList())
			{
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
		}

		static List<Component> Ready() { return pending.Where(c => c.gameObject.inScene && c.gameObject.activeInHierarchy).ToList(); }

		static void SendAll(string message)
		{
			foreach (MonoBehaviour m in Scene<MonoBehaviour>().Where(m => m.started && m.enabled).ToList())
				if (m)
					Call(m, message, null);
		}

		/// <summary>
		/// The enabled-or-not components of active scene objects.
		/// </summary>
		internal static IEnumerable<T> Scene<T>() where T : Component
		{
			return objects.Where(g => g.inScene && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
		}

		public static void LoadLevel(int index)
		{
			foreach (GameObject g in objects.Where(g => ReferenceEquals(g.transform.parent, null) && !g.keep && !g.asset).ToList())
				DestroyNow(g);
			Application.loadedLevel = index;
			Application.loadedLevelName = levels[index].Key;
			Time.levelLoadTime = Time.time;
			levels[index].Value();
		}

		internal static AsyncOperation RequestLoad(int index)
		{
			loadingLevel = index;
			return loading = new AsyncOperation();
		}

		/// <summary>
		/// Empties the scene and time and restores the settable defaults, for tests.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
			}
			objects.Clear();
			pending.Clear();
			toStart.Clear();
			coroutines.Clear();
			destroys.Clear();
			levels.Clear();
			loading = null;
			Physics.overlaps.Clear();
			Time.time = Time.deltaTime = Time.levelLoadTime = 0f;
			Time.timeScale = 1f;
			Screen.width = 800;
			Screen.height = 1280;
			Screen.orientation = ScreenOrientation.Portrait;
			Application.loadedLevel = 0;
			Application.loadedLevelName = "";
			Application.systemLanguage = SystemLanguage.English;
		}

		internal static void Send(GameObject g, string message, object arg)
		{
			if (g && g.inScene && g.activeInHierarchy)
				foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
					Call(m, message, arg);
		}

		/// <summary>
		/// Calls the most derived method of that name, private ones included, logging what it throws.
		/// </summary>
		internal static object Call(Component c, string message, object arg)
		{
			if (!(c is MonoBehaviour))
				return null;
			for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo method = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
					.Where(mi => mi.Name == message && mi.GetParameters().Length <= 1).OrderByDescending(mi => mi.GetParameters().Length).FirstOrDefault();
				if (method == null)
					continue;
				try
				{
					return method.Invoke(c, method.GetParameters().Length == 1 ? new[] { arg } : null);
				}
				catch (TargetInvocationException e)
				{
					Debug.LogException(e.InnerException);
					return null;
				}
			}
			return null;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, name = name };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutine(MonoBehaviour owner, string name)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == owner && c.name == name))
				c.stopped = true;
		}

		static void Advance(Coroutine c)
		{
			c.frame = frame;
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more)
			{
				coroutines.Remove(c);
				return;
			}
			c.wait = c.routine.Current;
			WaitForSeconds seconds = c.wait as WaitForSeconds;
			c.until = seconds == null ? 0f : Time.time + seconds.seconds;
		}

		/// <summary>
		/// Resumes the coroutines due: those waiting for the physics step, or the others.
		/// </summary>
		static void Resume(bool fixedStep)
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.stopped || !c.owner || !c.owner.gameObject.inScene || !c.owner.gameObject.activeInHierarchy)
					coroutines.Remove(c);
				else if (c.frame != frame && (c.wait is WaitForFixedUpdate) == fixedStep && Time.time >= c.until - 1e-4f)
					Advance(c);
			}
		}

		internal static void Destroy(Object obj, float t) { destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t - 1e-4f)); }

		static void DestroyNow(Object obj)
		{
			if (!obj)
				return;
			GameObject g = obj as GameObject;
			if (g == null)
			{
				Component c = (Component)obj;
				Call(c, "OnDestroy", null);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in g.transform.children.ToList())
				DestroyNow(child.gameObject);
			// OnDestroy is sent here to every component, even on an object that was never active,
			// unlike Unity, which calls it only on objects that have been active.
			foreach (Component c in g.components)
				Call(c, "OnDestroy", null);
			foreach (Component c in g.components)
				c.destroyed = true;
			g.destroyed = true;
			if (!ReferenceEquals(g.transform.parent, null))
				g.transform.parent.children.Remove(g.transform);
			objects.Remove(g);
		}

		/// <summary>
		/// Copies an object with its children and components; references into the copied hierarchy
		/// point at the copy, and [NonSerialized] fields start as in a new component.
		/// </summary>
		internal static GameObject Copy(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, null, map);
			foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
			{
				object fresh = Activator.CreateInstance(c.GetType(), true);
				for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(c);
						Array array = value as Array;
						if (f.IsNotSerialized)
							f.SetValue(c, f.GetValue(fresh));
						else if (value is Object && map.ContainsKey((Object)value))
							f.SetValue(c, map[(Object)value]);
						else if (array != null && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
						{
							array = (Array)array.Clone();
							for (int i = 0; i < array.Length; i++)
								if (array.GetValue(i) is Object && map.ContainsKey((Object)array.GetValue(i)))
									array.SetValue(map[(Object)array.GetValue(i)], i);
							f.SetValue(c, array);
						}
					}
				}
			}
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.SetActive(original.activeSelf);
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				Component clone = (Component)c.Clone();
				clone.started = false;
				copy.Attach(clone);
				map[c] = clone;
			}
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, copy.transform, map);
			return copy;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal object wait;
		internal float until;
		internal int frame;
		internal bool stopped;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForFixedUpdate
	{
	}

	public class AsyncOperation
	{
		public bool isDone;
	}
}
