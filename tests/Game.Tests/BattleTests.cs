/*
 * Scene tests for the battle loop: level setup from a chosen hero and map, victory and defeat, the
 * result and reward screens, the mission panel and timer, the flag mission, the health bar, the
 * radar and the boss bar. Each test seeds the stored values with Set, builds the needed objects,
 * then advances the scene with Host.Step and reads stored values back through Get and on-screen
 * state through scales, texts and calls. From the timer test, one step is a fiftieth of a second:
 * the 5:00 clock reaches 0:00 after 15000 steps. A scale of 0 on an object is how the game hides
 * it, so Scale doubles as a visibility check.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleTests : SceneTest
{
	/// <summary>
	/// Starts a level on the given map and mission with a hero whose hero_0_Dp is 20, and returns
	/// the main camera's GameDate with the hero. Tests that need another hero or extra keys set
	/// them before calling this.
	/// </summary>
	static (GameDate game, PlayerControl hero) Level(int map, int miss)
	{
		Set(("map_Id", map), ("miss_Id", miss), ("hero_0_Dp", 20));
		PlayerControl hero = Hero();
		return (MainCamera(), hero);
	}

	/// <summary>
	/// The camera's field of view is the visible sign of the end-of-game zoom: 60 in play, stepping
	/// below it once a win or loss is decided.
	/// </summary>
	static float View(GameDate g) => g.GetComponent<Camera>().fieldOfView;
	static float Scale(string name) => GameObject.Find(name).transform.localScale.x;

	[Fact]
	public void TheLevelStartsFromTheChosenHerosStatsAndFollowsIt()
	{
		// Every one of these counters is seeded with 4 so the test can prove the level start
		// resets each one to 0.
		string[] counters = { "targer_Num", "targer_Num_Need", "getBox_Num_", "getBox_Num_Need", "gameCoin", "gamePauseIf" };
		foreach (string c in counters) Set((c, 4));
		Set(("hero_1_Dp", 20), ("hero_1_Ap", 20), ("map_Id", 2), ("miss_Id", 3));
		Obj("Hero0", null, "player_0");
		PlayerControl hero = Hero(1);
		GameDate g = MainCamera();
		g.GetComponent<CameraMove>().heroBorn.transform.position = new Vector3(3, 0, 4);
		// On the first step the level reads hero_1's stats, because hero 1 was chosen; hero 0's
		// placeholder object "Hero0" is removed in the same step.
		Host.Step();
		Assert.Equal((450, 45), (Get("hero_Hp"), Get("hero_App")));
		Assert.All(counters, c => Assert.Equal(0, Get(c)));
		// The mission id passed on is 17, which matches map 2 × 7 + mission 3; elsewhere mission 6
		// is the last of a map.
		Assert.Equal(new[] { "17" }, Calls("beginMiss"));
		Assert.Null(GameObject.Find("Hero0"));
		// The hero spawns at the camera's heroBorn point, and the camera sits at the hero plus (0,
		// 13, −12).
		Assert.Equal(("Player", new Vector3(3, 0, 4), new Vector3(3, 13, -8)), (hero.tag, hero.transform.position, g.transform.position));
		hero.transform.position = new Vector3(6, 0, 4);
		Host.Step();
		Assert.Equal(new Vector3(6, 13, -8), g.transform.position);
		// While setPause(true) is on, the camera keeps its last position even though the hero
		// moves to the origin.
		g.GetComponent<CameraMove>().setPause(true);
		hero.transform.position = Vector3.zero;
		Host.Step();
		Assert.Equal(new Vector3(6, 13, -8), g.transform.position);
	}

	[Fact]
	public void AFirstVictoryZoomsInRewardsAndOpensTheNextMission()
	{
		// Mission 0-0 is uncleared (0) and mission 0-1 is locked (−1); the two equip and fire
		// counts differ so the test can see which count survives the win.
		Set(("missDate_0_0", 0), ("missDate_0_1", -1), ("equipNum_1", 5), ("fireNum_1", 2), ("equipNum_0", 100), ("fireNum_0", 300));
		var (g, hero) = Level(0, 0);
		Host.Step();
		Set(("gameCoin", 7));
		// GameOver right after GameOk must not undo the win, as the asserts below show.
		g.GameOk();
		g.GameOver();
		Host.Step(30);
		Animator a = hero.GetComponent<Animator>();
		// After 30 steps the view has zoomed to 30, the hero plays its win animation (index 5) and
		// the game is paused.
		Assert.Equal((30f, true, 5, true, 1), (View(g), a.GetBool("gameOk"), a.GetInteger("index"), hero.gameOkOrOver, Get("gamePauseIf")));
		GoneAfter("Music", 90);
		Assert.Equal((1f, 1f, "157"), (Scale("Star2"), Scale("Star3"), TextOf("Gold")));
		// The first clear stores 3 stars, unlocks the next mission (−1 → 0), sets achiDate_6,
		// achiDate_5 and guideStep, and pays out gold that includes the 7 coins collected.
		Assert.Equal((157, 0, 3, 1, 1, 1), (Gold, Get("missDate_0_1"), Get("missDate_0_0"), Get("achiDate_6"), Get("achiDate_5"), Get("guideStep")));
		// equipNum_1 is overwritten with fireNum_1 (5 → 2), while equipNum_0 keeps 100 even though
		// fireNum_0 is 300; the lose layer stays hidden.
		Assert.Equal((2, 100, 0f), (Get("equipNum_1"), Get("equipNum_0"), Scale("LoseLayer")));
		// completedMiss is only reported after a further delay, 60 steps after the win.
		Assert.Empty(Calls("completedMiss"));
		Host.Step(30);
		Assert.Equal(new[] { "0" }, Calls("completedMiss"));
	}

	[Fact]
	public void ClearingTheLastMissionOpensTheNextMap()
	{
		// Mission 6 of map 1 is the last mission of that map, with mapCan at 1 and the first
		// mission of map 2 locked.
		Set(("missDate_1_6", 0), ("mapCan", 1), ("missDate_2_0", -1));
		var (g, _) = Level(1, 6);
		Host.Step();
		Set(("hero_Hp", 100));
		g.GameOk();
		Host.Step(120);
		// With hero_Hp at 100 the win is worth one star, as the hidden second and third stars
		// show; mapCan rises to 2, achiDate_7 is set and map 2's first mission unlocks.
		Assert.Equal((2, 1, 0, 1, 0), (Get("mapCan"), Get("achiDate_7"), Get("missDate_2_0"), Get("missDate_1_6"), Get("guideStep")));
		Assert.Equal((0f, 0f, 160), (Scale("Star2"), Scale("Star3"), Gold));
		// Resets the scene so the map-5 case starts without the objects and values of the first
		// case.
		Host.Reset();
		Set(("missDate_5_6", 0), ("mapCan", 5));
		(g, _) = Level(5, 6);
		Host.Step();
		g.GameOk();
		Host.Step(120);
		// Clearing mission 6 on map 5 stores 3 stars but leaves mapCan at 5.
		Assert.Equal((5, 3), (Get("mapCan"), Get("missDate_5_6")));
	}

	[Fact]
	public void ARepeatedClearKeepsTheBestStarsAndPaysOnce()
	{
		// Mission 5-2 already holds 3 stars and the next mission is still locked.
		Set(("missDate_5_2", 3), ("missDate_5_3", -1));
		var (g, _) = Level(5, 2);
		Host.Step();
		Set(("hero_Hp", 200));
		g.GameOk();
		Host.Step(120);
		// This clear earns 2 stars, yet the stored 3 is kept; the next mission stays locked and
		// achiDate_6 is not set again.
		Assert.Equal((3, -1, 0, 1), (Get("missDate_5_2"), Get("missDate_5_3"), Get("achiDate_6"), Get("achiDate_5")));
		Assert.Equal((1f, 0f, 320), (Scale("Star2"), Scale("Star3"), Gold));
	}

	[Fact]
	public void TheResultPanelHidesStarsAndScoresTheGold()
	{
		// Builds the result panel by hand with gold and score labels and three star objects.
		var ok = Add<GameOk>("Result");
		(ok.GoldNum, ok.ScoreNum, ok.Starts) = (Label("Gold").gameObject, Label("Score").gameObject, new[] { Obj("S1"), Obj("S2"), Obj("S3") });
		// SetStartNum(n) hides the stars past n by scaling them to 0.
		ok.SetStartNum(2);
		Assert.Equal((1f, 0f), (Scale("S2"), Scale("S3")));
		ok.SetStartNum(1);
		Assert.Equal(0f, Scale("S2"));
		ok.setGoldNum(60);
		// The score shown is a whole multiple of the gold, here between 1 and 60 times 60.
		int score = int.Parse(TextOf("Score"));
		Assert.Equal(("60", 0), (TextOf("Gold"), score % 60));
		Assert.InRange(score, 60, 3600);
	}

	/// <summary>
	/// Builds the mission panel with its name, progress, time and goal labels under one object.
	/// </summary>
	static MissDate MissPanel()
	{
		var m = Add<MissDate>("MissKuang");
		(m.missNameText, m.missNameDate) = (Label("MissName", m.gameObject).gameObject, Label("Progress", m.gameObject).gameObject);
		(m.missTimeDate, m.missText) = (Label("Time", m.gameObject).gameObject, Label("Goal", m.gameObject).gameObject);
		return m;
	}

	[Fact]
	public void DefeatOpensTheLoseLayerAndRevivingCostsTenDiamonds()
	{
		// Five diamonds is not enough to revive, and one medkit is in stock.
		Set(("diamand_0", 5), ("equipNum_1", 1));
		var (g, hero) = Level(0, 1);
		HpLineScript hp = HpLine(g);
		MissPanel();
		Button(1, FireButton.ButtonName.hp, 0, 0);
		Host.Step();
		// 500 damage exceeds the 450 hp, so the hero dies at once.
		hp.Hit(500);
		// The lose layer stays hidden for 119 steps; on the 120th the level music stops and the
		// game-over music starts.
		Host.Step(119);
		Assert.Equal(0f, Scale("LoseLayer"));
		Host.Step();
		Assert.False(GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);
		Assert.True(GameObject.Find("GameOverMusic(Clone)").GetComponent<AudioSource>().isPlaying);
		Host.Step(5);
		// Five steps later the lose layer has grown to full size.
		Assert.Equal(1f, Scale("LoseLayer"), 4);
		// The first revive fails for lack of diamonds and spawns the buy-diamond board under the
		// Canvas at (0, 90, 0).
		g.ReBorn();
		Transform warning = GameObject.Find("BuyDia(Clone)").transform;
		Assert.Equal((GameObject.Find("Canvas").transform, new Vector3(0, 90, 0)), (warning.parent, warning.localPosition));
		// With diamand_1 at 10 the second revive goes through and Diamonds reads 5 afterward.
		Set(("diamand_1", 10));
		g.ReBorn();
		// Reviving restores 450 hp and the 5:00 clock, and raises both medkit counts to 4,
		// updating the medkit button's label.
		Assert.Equal((5, 450, "5:00", 4, 4, "4"), (Diamonds, Get("hero_Hp"), TextOf("Time"), Get("equipNum_1"), Get("fireNum_1"), TextOf("fireNum1")));
		// The revive also hides the lose layer, unpauses, resets the view to 50 and clears the
		// hero's game-over flag, so play resumes.
		Assert.Equal((0f, 0, 50f, false), (Scale("LoseLayer"), Get("gamePauseIf"), View(g), hero.gameOkOrOver));
		Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void VictoryCardsGiveOneRewardThenAllForTwentyDiamonds()
	{
		Set(("diamand_0", 10));
		var c = Add<GameOkCard>("Cards");
		GameObject[] Row(string n) => Enumerable.Range(0, 5).Select(i => Obj(n + i)).ToArray();
		(c.cards, c.boxIn, c.boxGet) = (Row("card"), Row("in"), Row("got"));
		c.box = Enumerable.Range(0, 5).Select(i => Add<Image>("box" + i).gameObject).ToArray();
		(c.imBox2, c.buttonPane, c.tipsText, c.objCreateBuyDia, c.objParent) = (new Sprite(), Obj("Buttons"), Obj("Tips"), Prefab("BuyDia", "Board"), Obj("Canvas"));
		// A fixed seed makes the card shuffle repeat from run to run, so the exact order asserted
		// below holds.
		Random.InitState(5);
		Host.Step();
		// The five card slots on screen: three across the top row, two across the bottom.
		float[][] places = { new[] { -180f, 45 }, new[] { 0f, 45 }, new[] { 180f, 45 }, new[] { 90f, -65 }, new[] { -90f, -65 } };
		int[] order = places.Select(p => System.Array.FindIndex(c.cards, k => k.transform.localPosition == new Vector3(p[0], p[1], 0))).ToArray();
		// Reading the slots in this order, each next card index differs by the same step, 1 or 4
		// modulo 5, so the cards stay in a rotated sequence.
		Assert.Single(Enumerable.Range(1, 4).Select(i => (order[i] - order[i - 1] + 5) % 5).Distinct(), d => d == 1 || d == 4);
		// With seed 5 the rotation starts at card 3.
		Assert.Equal(new[] { 3, 4, 0, 1, 2 }, order);
		Assert.All(c.boxIn.Concat(c.boxGet), b => Assert.Equal(0f, b.transform.localScale.x));
		// Picking card 2 pays the free reward at once: gold reads 300, equipNum_1 stays 0, the
		// picked box shows the open sprite and the tip hides.
		c.TouchOne(2);
		Assert.Equal((300, 0, c.imBox2, 0f), (Gold, Get("equipNum_1"), c.box[2].GetComponent<Image>().sprite, c.tipsText.transform.localScale.x));
		// The picked card reveals itself only on the 50th step; the other boxes stay closed until
		// 50 steps later.
		Host.Step(49);
		Assert.Equal(0f, c.boxIn[2].transform.localScale.x);
		Host.Step();
		Assert.Equal((1f, 1f, null), (c.boxIn[2].transform.localScale.x, c.boxGet[2].transform.localScale.x, c.box[0].GetComponent<Image>().sprite));
		Host.Step(50);
		Assert.Equal(c.imBox2, c.box[0].GetComponent<Image>().sprite);
		Host.Step(50);
		// By step 150 the last box is shown and the button pane has moved to (0, −30).
		Assert.Equal((1f, new Vector3(0, -30, 0)), (c.boxIn[4].transform.localScale.x, c.buttonPane.transform.localPosition));
		c.TouchOne(3);
		// A second pick does nothing visible, and "take all" with too few diamonds spawns the
		// buy-diamond board at (24, −40, 0) without paying out.
		c.TouchAll();
		Assert.Equal((new Vector3(24, -40, 0), 0), (GameObject.Find("BuyDia(Clone)").transform.localPosition, Get("equipNum_2")));
		// With diamand_1 at 15 "take all" succeeds: Diamonds reads 5 and the four equip counts
		// read 500, 3, 8 and 5 while gold stays 300.
		Set(("diamand_1", 15));
		c.TouchAll();
		Assert.Equal((5, 300, "500,3,8,5"), (Diamonds, Gold, string.Join(",", Enumerable.Range(0, 4).Select(i => Get("equipNum_" + i)))));
		Assert.Equal((1f, new Vector3(0, -1000, 0)), (c.boxGet[0].transform.localScale.x, c.buttonPane.transform.localPosition));
	}

	[Fact]
	public void TheMissionPanelNamesTheMissionAndShowsProgress()
	{
		// Mission 3 with 1 of 4 targets destroyed.
		Set(("miss_Id", 3), ("targer_Num", 1), ("targer_Num_Need", 4));
		MissPanel();
		Host.Step();
		Assert.Equal(("消灭目标", "1/4", "消灭场景内的所有敌军", "5:00"), (TextOf("MissName"), TextOf("Progress"), TextOf("Goal"), TextOf("Time")));
		// The progress label refreshes on a timer, so the new count first shows 9 steps after the
		// change, on step 10 of the test.
		Set(("targer_Num", 2));
		Host.Step(8);
		Assert.Equal("1/4", TextOf("Progress"));
		Host.Step();
		Assert.Equal("2/4", TextOf("Progress"));
		// 50 steps in all make one second, so the clock reads 4:59.
		Host.Step(40);
		Assert.Equal("4:59", TextOf("Time"));
		Host.Reset();
		// Mission 2 on map 4 is a box-collecting mission; its name is drawn at font size 28 and
		// progress counts boxes out of 3.
		Set(("miss_Id", 2), ("map_Id", 4), ("getBox_Num_Need", 3));
		MissPanel();
		Host.Step();
		Assert.Equal(("收集手雷箱", 28, "0/3"), (TextOf("MissName"), GameObject.Find("MissName").GetComponent<Text>().fontSize, TextOf("Progress")));
	}

	[Fact]
	public void TheTimerEndsTheGameAtZeroAndRevivingResetsIt()
	{
		Set(("diamand_0", 10));
		var (g, _) = Level(0, 0);
		HpLine(g);
		MissPanel();
		Button(1, FireButton.ButtonName.hp, 0, 0);
		// 15000 steps are 300 seconds at 50 steps a second, so the 5:00 clock just reaches 0:00;
		// the end zoom has not begun.
		Host.Step(15000);
		Assert.Equal(("0:00", 60f), (TextOf("Time"), View(g)));
		// 51 steps after the clock hits zero the view drops to 59, the same sign of a finished
		// game as a win or a death.
		Host.Step(51);
		Assert.Equal(59f, View(g));
		// Reviving resets the clock to 5:00, and it counts down again at one second per 60-step
		// span here.
		g.ReBorn();
		Assert.Equal("5:00", TextOf("Time"));
		Host.Step(60);
		Assert.Equal("4:59", TextOf("Time"));
	}

	[Fact]
	public void ReachingTheFlagWinsOnlyTheFlagMission()
	{
		// Mission 4 is the flag mission and should win on touching the flag; mission 3 is a
		// control case that must not.
		foreach (var (miss, wins) in new[] { (4, true), (3, false) })
		{
			Host.Reset();
			var (g, hero) = Level(0, miss);
			var flag = Add<FlagGet>("Flag");
			flag.CameraGameDate = g.gameObject;
			Host.Step();
			// An enemy tank touching the flag never ends the game, in either mission.
			flag.gameObject.SendMessage("OnTriggerEnter", Add<Collider>("Tank", null, "NPC_0"));
			Host.Step();
			Assert.Equal(60f, View(g));
			// The hero touching the flag ends the game only in mission 4, where the view drops to
			// 59.
			flag.gameObject.SendMessage("OnTriggerEnter", hero.gameObject.AddComponent<Collider>());
			Host.Step();
			Assert.Equal(wins ? 59f : 60f, View(g));
		}
	}

	[Fact]
	public void TheHealthBarEasesBlinksSpeaksAndEndsTheGame()
	{
		// A nonzero equipLev_1 level for the medkit slot.
		Set(("equipLev_1", 2));
		var (g, _) = Level(0, 0);
		HpLineScript hp = HpLine(g);
		Image bar = hp.GetComponent<Image>();
		AudioSource lowLine = GameObject.Find("line4").GetComponent<AudioSource>();
		Host.Step();
		// 90 damage takes hp from 450 to 360; the bar eases toward 360/450 = 0.8 instead of
		// jumping there.
		hp.Hit(90);
		Host.Step();
		// One step in, the bar has moved from 1 to 0.985 and the blood overlay is shown.
		Assert.Equal((360, 0.985f, true), (Get("hero_Hp"), bar.fillAmount, hp.BloodImage.activeSelf));
		// The bar settles on 0.8 thirteen steps later.
		Host.Step(13);
		Assert.Equal(0.8f, bar.fillAmount, 4);
		// The blood overlay blinks, hidden 20 steps after the hit and shown again 20 steps after
		// that.
		Host.Step(7);
		Assert.False(hp.BloodImage.activeSelf);
		Host.Step(20);
		Assert.True(hp.BloodImage.activeSelf);
		// Healing pushes the bar back up toward the new hp, easing again.
		hp.AddHp(0.105f);
		Host.Step();
		Assert.Equal((405, 0.806f), (Get("hero_Hp"), bar.fillAmount));
		// Dropping into low health starts the low-health voice line.
		hp.Hit(300);
		Assert.True(lowLine.isPlaying);
		lowLine.Stop();
		// A further hit while already low does not restart the voice after it was stopped.
		hp.Hit(10);
		Assert.False(lowLine.isPlaying);
		hp.AddHp(0.5f);
		// AddHp(0.5) adds half of the 450 maximum, so from 95 hp the hero is back above the low
		// mark, and 250 damage lands at 70; falling low again replays the line.
		hp.Hit(250);
		Assert.Equal((70, true), (Get("hero_Hp"), lowLine.isPlaying));
		// A large negative heal clamps hp at 0 and triggers the end-of-game zoom.
		hp.AddHp(-1000);
		Host.Step();
		Assert.Equal((0, 59f), (Get("hero_Hp"), View(g)));
	}

	[Fact]
	public void TheRadarMarksEnemiesAndCratesAndFollowsThem()
	{
		// Mission 2 is the box mission, so crates get radar signs as well.
		Set(("miss_Id", 2));
		PlayerControl hero = Hero();
		hero.transform.position = new Vector3(10, 0, 10);
		hero.transform.eulerAngles = new Vector3(0, 30, 0);
		// The tank sits 5 right and 10 ahead of the hero; the bot sits 10 left and 6 behind.
		NpcControl tank = Enemy(NpcControl.NpcType.NPC_0, new Vector3(15, 0, 20)), bot = Enemy(NpcControl.NpcType.NPC_6, new Vector3(0, 0, 4));
		// Twenty more bots on the same spot bring the enemies to 22, and the crate makes 23 signs.
		for (int i = 0; i < 20; i++) Enemy(NpcControl.NpcType.NPC_6, new Vector3(0, 0, 4));
		var crate = Add<PropControl>("Crate", null, "Prop_1");
		crate.transform.position = new Vector3(10, 0, 0);
		GameObject sign = Obj("Sign");
		sign.AddComponent<Image>();
		var ring = Add<Image>("Ring", sign).gameObject.AddComponent<UiZoomIn>();
		(ring.bigNum, ring.lastTime) = (2, 1);
		sign.AddComponent<NpcSignControl>().ring = ring.gameObject;
		Host.MakePrefab(sign);
		var radar = Add<Radar>("Radar");
		(radar.radarParent, radar.npcSign, radar.playerSign) = (Obj("RadarPanel"), sign, Obj("PlayerSign"));
		NpcSignControl[] Signs() => radar.radarParent.GetComponentsInChildren<NpcSignControl>();
		bool Shown(int i) => Signs()[i].GetComponent<Image>().enabled;
		// The radar builds no signs for the first 29 steps; they all exist by step 40.
		Host.Step(29);
		Assert.Empty(Signs());
		// The crate's sign (the last) starts hidden and green.
		Host.Step(11);
		Assert.Equal((23, false, Color.green), (Signs().Length, Shown(22), Signs()[22].GetComponent<Image>().color));
		// The tank's ring is red.
		Assert.Equal(Color.red, Signs()[0].ring.GetComponent<Image>().color);
		Host.Step(5);
		// By step 45 the tank's sign is visible; the crate's ring is zooming while the tank's is
		// not.
		Assert.Equal((true, true, false), (Shown(0), Signs()[22].ring.GetComponent<UiZoomIn>().goIf, Signs()[0].ring.GetComponent<UiZoomIn>().goIf));
		Host.Step(2);
		// Radar positions are the world x and z offsets from the hero, unscaled: tank (5, 10),
		// bots (−10, −6), crate (0, −10).
		Assert.Equal((new Vector3(5, 10, 0), new Vector3(-10, -6, 0), new Vector3(-10, -6, 0), new Vector3(0, -10, 0)), (Signs()[0].transform.localPosition, Signs()[1].transform.localPosition, Signs()[21].transform.localPosition, Signs()[22].transform.localPosition));
		// The player sign turns by minus the hero's yaw: 30° becomes 330° on z.
		Near(new Vector3(0, 0, 330), radar.playerSign.transform.eulerAngles);
		// A running tank starts its ring zooming, a damaged crate hides its sign, and a killed bot
		// hides its sign.
		tank.SetRun(true);
		crate.DecHp();
		bot.DecHP(100000);
		Host.Step(50);
		Assert.Equal((true, false, false), (Signs()[0].ring.GetComponent<UiZoomIn>().goIf, Shown(1), Shown(22)));
	}

	[Fact]
	public void TheBossBarCountsTenthsOfTheBossesHealth()
	{
		// The boss bar splits the boss's health into ten bars, with a label counting the whole
		// ones.
		NpcHead head = BossBar();
		head.init(1000);
		// A second init is part of the setup the later numbers depend on.
		head.init(500);
		Assert.Equal(new Vector3(0, 220, 0), head.transform.localPosition);
		// After this hit 7.5 tenths remain: bars 0–6 full, bar 7 half, bars 8 and 9 empty, and the
		// label reads ×7.
		head.setHpLine(250);
		float Fill(int i) => head.hpLine[i].GetComponent<Image>().fillAmount;
		Assert.Equal(("×7", 0.5f, 0f, 0f, 1f), (TextOf("Bars"), Fill(7), Fill(8), Fill(9), Fill(6)));
		// Once no health is left, the label reads ×0 and the bar moves up out of view to y 520.
		head.setHpLine(750);
		Assert.Equal(("×0", 0f, new Vector3(0, 520, 0)), (TextOf("Bars"), Fill(0), head.transform.localPosition));
	}
}
