/*
 * Builds scene pieces for the tests: game objects with RectTransforms, prefabs registered with
 * Host, PlayerPrefs access, and wired components for menus, upgrade boards, reward popups, battle
 * heroes, fire buttons, cameras, enemies and the boss bar. Every builder goes through Obj, so the
 * names, parents and tags set here are what GameObject.Find and tag lookups see. HeroBoard and
 * EquipBoard share Offers, BuyAny and Music, and MainCamera combines Prefab and Shot. Music and
 * MainCamera first look for objects already in the scene and reuse them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds what a scene would hold. Every test starts from an empty engine and save.</summary>
public abstract class SceneTest
{
	/// <summary>
	/// xUnit creates a new instance for each test, so this Reset runs once before every one.
	/// </summary>
	protected SceneTest() { Host.Reset(); }

	protected static GameObject Obj(string name, GameObject parent = null, string tag = null)
	{
		// Each object carries a RectTransform, so UI code that casts its transform to
		// RectTransform works.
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

	/// <summary>
	/// Set writes in argument order, so a later duplicate key wins; Get returns 0 for keys never
	/// set.
	/// </summary>
	protected static void Set(params (string key, int value)[] prefs) { foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value); }
	protected static int Get(string key) => PlayerPrefs.GetInt(key, 0);
	/// <summary>
	/// Gold and Diamonds sum both keys of each currency, the same sums the counters display (100 +
	/// 23 shows 123).
	/// </summary>
	protected static int Gold => Get("gold_0") + Get("gold_1");
	protected static int Diamonds => Get("diamand_0") + Get("diamand_1");
	protected static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;
	/// <summary>
	/// Turns each recorded call to the given method into its arguments joined by commas, in call
	/// order; two setPayType calls give "1" and "0".
	/// </summary>
	protected static string[] Calls(string method) => Host.AndroidCalls.Where(c => c.method == method).Select(c => string.Join(",", c.args)).ToArray();

	/// <summary>Steps until the named object is removed: it is still there one step before.</summary>
	protected static void GoneAfter(string name, int steps)
	{
		// The count includes the removing step: GoneAfter(name, 49) checks the object exists after
		// 48 steps and is gone after 49.
		Host.Step(steps - 1);
		Assert.NotNull(GameObject.Find(name));
		Host.Step();
		Assert.Null(GameObject.Find(name));
	}

	protected static Text Label(string name, GameObject parent = null) => Add<Text>(name, parent);
	/// <summary>
	/// The cast holds because Obj always adds a RectTransform.
	/// </summary>
	static RectTransform Rect(string name, GameObject parent) => (RectTransform)Obj(name, parent).transform;
	/// <summary>
	/// Makes four offer prefabs named name0 to name3, each with a Board child; each call makes a
	/// new set.
	/// </summary>
	static GameObject[] Offers(string name) => new[] { 0, 1, 2, 3 }.Select(i => Prefab(name + i, "Board")).ToArray();

	/// <summary>The out-of-funds offer: its text and the buy button whose CreateUIObj gets the pack id.</summary>
	protected static BuyAnyByRmb BuyAny(GameObject parent)
	{
		// buyButton and needText are children of the offer, so they move with wherever the offer
		// is placed.
		var offer = Add<BuyAnyByRmb>("BuyAny", parent);
		offer.buyButton = Add<CreateUIObj>("BuyButton", offer.gameObject).gameObject;
		offer.needText = Label("Need", offer.gameObject).gameObject;
		return offer;
	}

	static void Music()
	{
		// Guarded by musicLevelUp alone, so a scene with both boards keeps a single pair of sounds
		// rather than duplicates Find could pick between.
		if (GameObject.Find("musicLevelUp") != null) return;
		Add<AudioSource>("musicLevelUp");
		Add<AudioSource>("musicLevelUpFull");
	}

	/// <summary>A hero's upgrade board, equipBoard_id, with its lock_id and the level-up sounds.</summary>
	protected static HeroDate HeroBoard(int id)
	{
		// The board is a root object named equipBoard_id; lock_id is built as a separate root
		// object.
		GameObject board = Obj("equipBoard_" + id);
		var h = board.AddComponent<HeroDate>();
		h.heroId = id;
		// Four skill labels, skill0 to skill3, held as their RectTransforms.
		h.skillNums = new[] { 0, 1, 2, 3 }.Select(i => (RectTransform)Label("skill" + i, board).transform).ToArray();
		h.skillNowKuang = Rect("Frame", board);
		h.heroLevelUpPost = (RectTransform)Label("Cost", board).transform;
		(h.apLine, h.dpLine, h.spLine) = (Rect("Ap", board), Rect("Dp", board), Rect("Sp", board));
		(h.Buttons, h.levFullText) = (Obj("Buttons", board), Obj("Full", board));
		h.LevelUpType = Add<Image>("CostType", board).gameObject;
		(h.goldSprite, h.diamondSprite) = (new Sprite(), new Sprite());
		(h.heroData0, h.heroData1) = (Label("Power", board).gameObject, Label("EquipPower", board).gameObject);
		h.heroLine = (RectTransform)Add<Image>("PowerLine", board).transform;
		(h.objCreateBuyDia, h.objCreateBuyGold, h.objParent) = (Offers("BuyDia"), Offers("BuyGold"), board);
		h.buyAnyPanel = BuyAny(board).gameObject;
		Obj("lock_" + id);
		Music();
		return h;
	}

	/// <summary>An equipment's upgrade board, e_id, with the level-up sounds.</summary>
	protected static EquipDate EquipBoard(int id)
	{
		GameObject board = Obj("e_" + id);
		var e = board.AddComponent<EquipDate>();
		e.equipId = id;
		(e.levFullText, e.buttles) = (Obj("Full", board), Obj("Buttons", board));
		e.equipLevelUpType = Add<Image>("CostType", board).gameObject;
		(e.goldSprite, e.diamondSprite) = (new Sprite(), new Sprite());
		e.equipLevelUpPost = (RectTransform)Label("Cost", board).transform;
		e.equipLevText = (RectTransform)Label("Level", board).transform;
		(e.equipNumText0, e.equipNumText1) = ((RectTransform)Label("Figure0", board).transform, (RectTransform)Label("Figure1", board).transform);
		(e.objCreateBuyDia, e.objCreateBuyGold, e.objParent) = (Offers("BuyDia"), Offers("BuyGold"), board);
		e.buyAnyPanel = BuyAny(board).gameObject;
		Music();
		return e;
	}

	/// <summary>The reward popup prefab: Board, title, image with a sprite per type, text.</summary>
	protected static GameObject GiveViewPrefab(string name = "GiveView", bool toast = false)
	{
		GameObject g = Obj(name);
		Obj("Board", g);
		var v = g.AddComponent<GiveView>();
		(v.GiveTitle, v.GiveImage, v.GiveText) = (Obj("Title", g), Add<Image>("Image", g).gameObject, Label("Text", g).gameObject);
		// Ten sprites named type0 to type9, indexed by reward type.
		v.TypeSprite = Enumerable.Range(0, 10).Select(i => new Sprite { name = "type" + i }).ToArray();
		v.ToastIf = toast;
		// Registered after its children and components are attached, so the registered object
		// already holds them.
		Host.MakePrefab(g);
		return g;
	}

	protected static GameObject Shot(string name)
	{
		GameObject g = Obj(name);
		// Each shot prefab gets a Rigidbody and an AudioSource before registration.
		g.AddComponent<Rigidbody>();
		g.AddComponent<AudioSource>();
		Host.MakePrefab(g);
		return g;
	}

	/// <summary>The battle's hero, tagged player_id: gun and rocket models, shots, super tank, camera, voice.</summary>
	protected static PlayerControl Hero(int id = 0)
	{
		// The saved hero_Id matches the id in the hero's player_id tag and camera name.
		Set(("hero_Id", id));
		GameObject hero = Obj("Hero" + id, null, "player_" + id);
		hero.AddComponent<Animator>();
		hero.AddComponent<Rigidbody>();
		var p = hero.AddComponent<PlayerControl>();
		(p.Gun, p.Rocket) = (Add<Renderer>("Gun", hero).gameObject, Add<Renderer>("Rocket", hero).gameObject);
		(p.Bullet, p.Bullet_1, p.Bullet_fire, p.Sound_fireGo) = (Shot("Bullet"), Shot("Bullet_1"), Shot("Bullet_fire"), Shot("SoundFire"));
		(p.Bomb, p.BigBullet, p.blowPart) = (Shot("Bomb"), Shot("BigBullet"), Shot("Blow"));
		p.superTank = Obj("SuperTank", hero);
		p.superTankGunTower = Obj("SuperTower", p.superTank);
		p.heroCamera = Add<Camera>("HeroCamera_" + id, hero).gameObject;
		var speak = Add<PlayerSpeak>("Speak", Obj("Voice", hero));
		speak.voice = Enumerable.Range(0, 5).Select(i => Add<AudioSource>("line" + i, speak.gameObject).gameObject).ToArray();
		// The sight child points back at the hero object.
		Add<PlayerSeeCollider>("Sight", hero).player = hero;
		return p;
	}

	/// <summary>fireButton_i at a screen point, with its fireNum_i text, cooldown overlay and sound.</summary>
	protected static FireButton Button(int i, FireButton.ButtonName type, float x, float y)
	{
		// Builds a root object tagged fireButton_i at screen point (x, y); its label is named
		// fireNum plus i, with no underscore.
		var b = Add<FireButton>("fireButton" + i, null, "fireButton_" + i);
		b.buttonName = type;
		b.transform.position = new Vector3(x, y, 0);
		b.gameObject.AddComponent<AudioSource>();
		Label("fireNum" + i, b.gameObject);
		b.cdImage = Add<Image>("cd" + i, b.gameObject).gameObject;
		return b;
	}

	/// <summary>
	/// Touches default to Began; the battle helper passes Stationary and Ended for later frames.
	/// </summary>
	protected static Touch Finger(int id, float x, float y, TouchPhase phase = TouchPhase.Began) =>
		new Touch { fingerId = id, position = new Vector2(x, y), phase = phase };

	/// <summary>
	/// Compares by distance under 0.001, so small float drift in positions does not fail a test.
	/// </summary>
	protected static void Near(Vector3 expected, Vector3 actual) =>
		Assert.True(Vector3.Distance(expected, actual) < 1e-3f, $"expected {expected}, got {actual}");

	/// <summary>The battle camera, tagged MainCamera: GameDate, its layers, result panel, follow, music.</summary>
	protected static GameDate MainCamera()
	{
		// Reuses an existing Canvas, so the layers and the result panel share one parent with the
		// other UI.
		GameObject canvas = GameObject.Find("Canvas") ?? Obj("Canvas");
		GameObject cam = Obj("MainCamera", null, "MainCamera");
		cam.AddComponent<Camera>();
		var layers = cam.AddComponent<OpenLayer>();
		layers.openLayers = new[] { "PauseLayer", "HelpLayer", "LoseLayer" }.Select(n => Obj(n, canvas).transform).ToArray();
		// The three layers start collapsed at scale (0, 0, 1).
		foreach (Transform t in layers.openLayers) t.localScale = new Vector3(0, 0, 1);
		GameObject result = Prefab("GameOkPanel", "Board");
		var ok = result.AddComponent<GameOk>();
		(ok.GoldNum, ok.ScoreNum) = (Label("Gold", result).gameObject, Label("Score", result).gameObject);
		ok.Starts = new[] { Obj("Star1", result), Obj("Star2", result), Obj("Star3", result) };
		// Registered again after GameOk, its labels and stars are added, since Prefab registered
		// it with only its Board.
		Host.MakePrefab(result);
		var ui = cam.AddComponent<CreateUIObj>();
		(ui.objCreate, ui.objParent) = (result, canvas);
		cam.AddComponent<CameraMove>().heroBorn = Obj("HeroBorn");
		var g = cam.AddComponent<GameDate>();
		(g.musicGameOver, g.objCreateBuyDia, g.objParent) = (Shot("GameOverMusic"), Prefab("BuyDia", "Board"), canvas);
		// GameMusic is tagged and already playing when the test begins.
		Add<AudioSource>("Music", null, "GameMusic").Play();
		return g;
	}

	protected static HpLineScript HpLine(GameDate game)
	{
		var h = Add<Image>("HpLine", null, "HpLine").gameObject.AddComponent<HpLineScript>();
		(h.CameraGameDate, h.BloodImage) = (game.gameObject, Obj("Blood"));
		return h;
	}

	/// <summary>An enemy tagged by its type, with its gun tower, sight, shot, ruins and coin.</summary>
	protected static NpcControl Enemy(NpcControl.NpcType type, Vector3 at, NpcControl.NpcLev lev = NpcControl.NpcLev.common)
	{
		var e = Add<NpcControl>("Enemy" + type, null, type.ToString());
		(e.npcType, e.npcLev, e.GunTower) = (type, lev, Obj("GunTower", e.gameObject));
		(e.Bullet_Npc, e.npcDiePart, e.npcCoin) = (Shot("Bullet_Npc"), Prefab("Ruins"), Shot("Coin"));
		Add<NpcSeeCollider>("Sight", e.gameObject).thisNpc = e.gameObject;
		e.transform.position = at;
		return e;
	}

	/// <summary>
	/// Only untagged objects are searched, so tagged builds such as enemies, fire buttons or the
	/// camera never match; names must match exactly, including "(Clone)".
	/// </summary>
	protected static GameObject[] Clones(string name) => GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == name).ToArray();
	protected static int Count(string name) => Clones(name).Length;

	/// <summary>The boss bar, NpcHead: ten bar images and the "Bars" count label.</summary>
	protected static NpcHead BossBar()
	{
		var head = Add<NpcHead>("NpcHead");
		(head.hpLine, head.lineNumText) = (Enumerable.Range(0, 10).Select(i => Add<Image>("bar" + i).gameObject).ToArray(), Label("Bars").gameObject);
		return head;
	}
}
