// Stand-in for the Unity engine: the object tree (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform). Objects built with new GameObject go into the scene;
// the player loop and the copying done by Instantiate live in Engine.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Here Object has no == overload, so a destroyed object never equals null, while in Unity a
	/// destroyed Object compares equal to null.
	/// </summary>
	public class Object
	{
		public virtual string name { get; set; }
		public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Clone(original, position, rotation);
		/// <summary>Removes obj at the end of the current step, or once t seconds of game time have passed.</summary>
		public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, prefab, destroyed;
		public string tag { get; set; } = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name = "New Game Object", params Type[] components)
		{
			this.name = name;
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			Attach(transform);
			foreach (Type t in components)
				if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
			Engine.objects.Add(this);
		}

		internal Component Attach(Component c) { c.go = this; components.Add(c); return c; }
		/// <summary>
		/// Here the new behaviour gets Awake only in a later Engine step, while Unity calls Awake
		/// inside AddComponent when the object is active.
		/// </summary>
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t) => Attach((Component)Activator.CreateInstance(t));

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Here this only sets the flag, while Unity also calls OnEnable or OnDisable at once.
		/// </summary>
		public void SetActive(bool value) { active = value; }
		public bool CompareTag(string t) => tag == t;
		internal bool InScene => !prefab && !destroyed && activeInHierarchy;

		public T GetComponent<T>() { foreach (Component c in components) if (c is T t) return t; return default; }
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			void Walk(GameObject g)
			{
				if (!g.activeInHierarchy) return;
				found.AddRange(g.components.OfType<T>());
				foreach (Transform c in g.transform.children) Walk(c.gameObject);
			}
			Walk(this);
			return found.ToArray();
		}

		/// <summary>
		/// Here only the whole name is matched, while Unity's Find also reads a name containing /
		/// as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.InScene && g.name == name);
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		/// <summary>
		/// A tag that no object carries gives null here, while Unity throws for a tag that is not
		/// defined in the project.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.InScene && g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.InScene && g.tag == tag).ToArray();

		/// <summary>Calls the named method, private or public, on this object's behaviours.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
			{
				// Here a behaviour without the method is skipped silently, while Unity's
				// SendMessage by default logs an error when no behaviour has it.
				var m = Engine.Message(b.GetType(), methodName, value == null ? 0 : 1) ?? Engine.Message(b.GetType(), methodName, 0);
				if (m != null) Engine.Call(m, b, m.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public string tag { get => go.tag; set => go.tag = value; }
		public override string name { get => go.name; set => go.name = value; }
		public bool CompareTag(string t) => go.CompareTag(t);
		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) => Debug.Log(message);
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Quaternion localRot = Quaternion.identity;
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Quaternion localRotation { get => localRot; set => localRot = value.Normalized(); }
		public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }

		/// <summary>Setting the parent keeps the world placement, as the engine's transform.parent does.</summary>
		public Transform parent
		{
			get => parentT;
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				SetParentLocal(value);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? new Vector3(1, 1, 1) : value.lossyScale;
				localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
			}
		}

		internal void SetParentLocal(Transform p)
		{
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
		}

		static float Div(float a, float b) => b == 0 ? 0 : a / b;
		Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
		public Transform root => parentT == null ? this : parentT.root;

		public Vector3 position
		{
			get => parentT == null ? localPosition : parentT.TransformPoint(localPosition);
			set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parentT == null ? localRot : parentT.rotation * localRot;
			set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value.Normalized();
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPosition + localRot * Vector3.Scale(localScale, p);
			return parentT == null ? v : parentT.TransformPoint(v);
		}

		Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(localRot) * ((parentT == null ? p : parentT.InverseTransformPoint(p)) - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}

		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 TransformDirection(float x, float y, float z) => TransformDirection(new Vector3(x, y, z));

		public void Translate(Vector3 v, Space relativeTo = Space.Self) => position += relativeTo == Space.World ? v : TransformDirection(v);
		public void Translate(float x, float y, float z, Space relativeTo = Space.Self) => Translate(new Vector3(x, y, z), relativeTo);

		public void Rotate(float x, float y, float z, Space relativeTo = Space.Self)
		{
			Quaternion q = Quaternion.Euler(new Vector3(x, y, z));
			if (relativeTo == Space.Self) localRotation = localRot * q;
			else rotation = q * rotation;
		}

		/// <summary>The direct child of that name, active or not.</summary>
		public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }
	}
}
