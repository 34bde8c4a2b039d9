using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds what a scene would hold. Every test starts from an empty engine and save.</summary>
public abstract class SceneTest
{
	protected SceneTest() { Host.Reset(); }

	protected static GameObject Obj(string name, GameObject parent = null, string tag = null)
	{
		var g = new GameObject(name, typeof(RectTransform));
		if (parent != null) g.transform.parent = parent.transform;
		if (tag != null) g.tag = tag;
		return g;
	}

	protected static T Add<T>(string name, GameObject parent = null, string tag = null) where T : Component => Obj(name, parent, tag).AddComponent<T>();

	/// <summary>A prefab with the named children (a panel's "Board", say).</summary>
	protected static GameObject Prefab(string name, params string[] children)
	{
		GameObject g = Obj(name);
		foreach (string c in children) Obj(c, g);
		Host.MakePrefab(g);
		return g;
	}

	protected static void Set(params (string key, int value)[] prefs) { foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value); }
	protected static int Get(string key) => PlayerPrefs.GetInt(key, 0);
	protected static int Gold => Get("gold_0") + Get("gold_1");
	protected static int Diamonds => Get("diamand_0") + Get("diamand_1");
	protected static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;
	protected static string[] Calls(string method) => Host.AndroidCalls.Where(c => c.method == method).Select(c => string.Join(",", c.args)).ToArray();
}
