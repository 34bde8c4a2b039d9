// Stand-in for the Unity engine: the player loop, Instantiate's copying, timed removal, level loads,
// and Host, the small static class with which the example and the tests play the engine's part.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(string target, string message)> messages = new List<(string, string)>();
		internal static readonly List<Object> removeNow = new List<Object>();
		internal static readonly List<(Object obj, double due)> removeLater = new List<(Object, double)>();
		internal static List<GameObject> levelObjects;
		internal static double time;
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>The named method of a behaviour, private or public, with that many parameters.</summary>
		internal static MethodInfo Message(Type type, string name, int parameters)
		{
			if (cache.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
			return cache[(type, name, parameters)] = found;
		}

		/// <summary>Calls a script as the engine does: an exception is logged and the loop goes on.</summary>
		internal static void Call(MethodInfo m, object target, object[] args)
		{
			try { m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e) { Debug.Log(e); }
		}

		static void Send(MonoBehaviour b, string name)
		{
			MethodInfo m = Message(b.GetType(), name, 0);
			if (m != null) Call(m, b, null);
		}

		static List<MonoBehaviour> Behaviours() =>
			objects.Where(g => g.InScene).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		internal static void Step()
		{
			Input.BeginStep();
			var delivered = messages.ToList();
			messages.Clear();
			foreach (var (target, message) in delivered) GameObject.Find(target)?.SendMessage(message);
			List<MonoBehaviour> pending;
			while ((pending = Behaviours().Where(b => !b.awoken).ToList()).Count > 0)
				foreach (MonoBehaviour b in pending)
					if (!b.awoken && b.go.InScene) { b.awoken = true; Send(b, "Awake"); }
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
				if (!b.started && b.enabled && b.go.InScene) { b.started = true; Send(b, "Start"); }
			if (Time.timeScale > 0) Run("FixedUpdate");
			Run("Update");
			time += 0.02 * Time.timeScale;
			foreach (Object o in removeNow.ToList()) Remove(o);
			removeNow.Clear();
			foreach (var due in removeLater.Where(e => e.due <= time + 1e-9).ToList()) { removeLater.Remove(due); Remove(due.obj); }
			if (levelObjects != null) levelObjects.ForEach(Remove);
			levelObjects = null;
			Input.EndStep();
		}

		static void Run(string message)
		{
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
				if (b.enabled && b.go.InScene) Send(b, message);
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			if (t <= 0) removeNow.Add(obj);
			else removeLater.Add((obj, time + t));
		}

		static void Remove(Object o)
		{
			if (o is GameObject g && !g.destroyed)
			{
				g.transform.SetParentLocal(null);
				void Mark(GameObject x) { x.destroyed = true; objects.Remove(x); foreach (Transform c in x.transform.children) Mark(c.gameObject); }
				Mark(g);
			}
			else if (o is Component c && !(c is Transform)) c.go.components.Remove(c);
		}

		internal static void LoadLevel(string name)
		{
			Application.loadedLevelName = name;
			levelObjects = objects.Where(g => !g.prefab && !g.destroyed).ToList();
		}

		internal static void Pointer<T>(GameObject g, Action<T> handle)
		{
			foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
				if (b is T h && b.enabled && g.activeInHierarchy)
					try { handle(h); } catch (Exception e) { Debug.Log(e); }
		}

		/// <summary>
		/// Copies the object with its children and components: each component is a new instance,
		/// then public fields (all fields of the engine's own components) are copied, arrays as new
		/// arrays, and references into the copied tree point to their counterparts. Awake runs at once.
		/// </summary>
		internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
		{
			GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<object, object>();
			GameObject root = CopyTree(src, map);
			root.name = src.name + "(Clone)";
			root.transform.position = position ?? src.transform.position;
			root.transform.rotation = rotation ?? src.transform.rotation;
			foreach (var pair in map.ToList())
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			foreach (MonoBehaviour b in root.GetComponentsInChildren<MonoBehaviour>()) { b.awoken = true; Send(b, "Awake"); }
			return (T)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			Transform st = src.transform;
			var g = new GameObject(src.name, st is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes) { tag = src.tag, active = src.active };
			map[src] = g;
			map[st] = g.transform;
			g.transform.localPosition = st.localPosition;
			g.transform.localRotation = st.localRotation;
			g.transform.localScale = st.localScale;
			if (st is RectTransform r) ((RectTransform)g.transform).sizeDelta = r.sizeDelta;
			foreach (Component c in src.components.Where(c => !(c is Transform)))
				map[c] = g.Attach((Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform child in st.children.ToList()) CopyTree(child.gameObject, map).transform.SetParentLocal(g.transform);
			return g;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || t.Assembly == typeof(Engine).Assembly) && !f.IsDefined(typeof(NonSerializedAttribute)))
						f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v is Object && map.TryGetValue(v, out object counterpart)) return counterpart;
			if (!(v is Array a)) return v;
			Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
			for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
			return copy;
		}
	}

	/// <summary>
	/// The engine's part, played by the example and the tests: step the loop, click, press and
	/// release objects, set touches and keys, keep built objects as prefabs, reset between runs.
	/// </summary>
	public static class Host
	{
		/// <summary>Every call made on the game's Android activity, with its arguments.</summary>
		public static readonly List<(string method, object[] args)> AndroidCalls = new List<(string, object[])>();
		/// <summary>Only a test's own call sets this; then the billing stand-in answers paid.</summary>
		public static bool BillingPaid;
		public static bool QuitRequested { get; internal set; }

		public static void Step(int steps = 1) { for (int i = 0; i < steps; i++) Engine.Step(); }
		public static void Click(GameObject g) => Engine.Pointer<IPointerClickHandler>(g, h => h.OnPointerClick(new PointerEventData()));
		public static void Press(GameObject g) => Engine.Pointer<IPointerDownHandler>(g, h => h.OnPointerDown(new PointerEventData()));
		public static void Release(GameObject g) => Engine.Pointer<IPointerUpHandler>(g, h => h.OnPointerUp(new PointerEventData()));
		public static void SetTouches(params Touch[] touches) { Input.touches = touches; }
		public static void KeyDown(KeyCode k) { Input.held.Add(k); Input.pressed.Add(k); }
		public static void KeyUp(KeyCode k) { Input.held.Remove(k); }

		/// <summary>Keeps a built object and its children out of the scene: they only serve Instantiate.</summary>
		public static void MakePrefab(GameObject g)
		{
			g.prefab = true;
			foreach (Transform c in g.transform.children) MakePrefab(c.gameObject);
		}

		public static void Reset()
		{
			Engine.objects.Clear();
			Engine.messages.Clear();
			Engine.removeNow.Clear();
			Engine.removeLater.Clear();
			Engine.levelObjects = null;
			Engine.time = 0;
			PlayerPrefs.DeleteAll();
			Time.timeScale = 1;
			Input.touches = new Touch[0];
			Input.held.Clear();
			Input.pressed.Clear();
			AndroidCalls.Clear();
			BillingPaid = false;
			QuitRequested = false;
			AudioListener.volume = 1;
			Application.loadedLevelName = "";
		}
	}
}
