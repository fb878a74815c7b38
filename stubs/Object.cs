// Stand-in of the Unity 4 engine, not the engine: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with the members that src/ and its host call. Scale is recorded and
// plays no part in the hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		internal Object Clone() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied here, and a Component argument throws
			// InvalidCastException. Unity copies that component's object and returns the copy's
			// component.
			GameObject copy = Player.Copy((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy(Object obj, float t = 0f) { Player.Destroy(obj, t); }
		/// <summary>
		/// The target is cast to Component, so passing a GameObject throws here, while Unity
		/// accepts one.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { ((Component)target).transform.root.gameObject.keep = true; }
		public static T FindObjectOfType<T>() where T : Component { return Player.Scene<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Component { return Player.Scene<T>().ToArray(); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool asset, keep;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			Player.objects.Add(this);
		}

		internal bool activeInHierarchy { get { return activeSelf && (ReferenceEquals(transform.parent, null) || transform.parent.gameObject.activeInHierarchy); } }
		internal bool inScene { get { return !destroyed && !transform.root.gameObject.asset; } }
		internal IEnumerable<GameObject> Tree() { return new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Tree())); }

		/// <summary>
		/// Only the flag changes. Unlike Unity, no OnEnable or OnDisable is sent to the scripts.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public bool CompareTag(string tag) { return this.tag == tag; }
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		/// <summary>
		/// Both of these search inactive objects too, while Unity by default skips components on
		/// inactive objects.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return Tree().SelectMany(g => g.components.OfType<T>()).ToArray(); }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(string className)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null && typeof(Component).IsAssignableFrom(t));
			if (type == null)
				throw new ArgumentException("AddComponent asking for invalid component type " + className);
			return AddComponent(type);
		}

		Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			// Null public arrays start empty and strings "", as the engine's serializer leaves them.
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.GetValue(c) == null && f.FieldType.IsArray)
					f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.GetValue(c) == null && f.FieldType == typeof(string))
					f.SetValue(c, "");
			}
			Attach(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			Player.pending.Add(c);
		}

		public void SendMessage(string methodName) { Player.Send(this, methodName, null); }

		/// <summary>
		/// options is ignored here; in Unity, RequireReceiver logs an error when no object has the
		/// method.
		/// </summary>
		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			foreach (GameObject g in Tree().ToList())
				Player.Send(g, methodName, null);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool started;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return Player.StartCoroutine(this, (IEnumerator)Player.Call(this, methodName, null), methodName); }
		public void StopCoroutine(string methodName) { Player.StopCoroutine(this, methodName); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		/// <summary>
		/// Setting it keeps the world pose.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (!ReferenceEquals(parentTransform, null))
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (!ReferenceEquals(value, null))
					value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Transform root { get { return ReferenceEquals(parentTransform, null) ? this : parentTransform.root; } }

		public Vector3 position
		{
			get { return ReferenceEquals(parentTransform, null) ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = ReferenceEquals(parentTransform, null) ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return ReferenceEquals(parentTransform, null) ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = ReferenceEquals(parentTransform, null) ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }

		public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
		{
			if (relativeTo == Space.Self)
				localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
			else
				rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
		public void Translate(Vector3 translation) { position += rotation * translation; }
	}
}
