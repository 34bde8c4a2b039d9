/*
 * Drives menu, loading, counter, payment and tutorial components through Host clicks, steps, key
 * presses and touches. It then checks what they leave behind: the PlayerPrefs save, loaded level
 * names, Android calls and transforms. Each test builds its objects with the SceneTest helpers,
 * seeds the save with Set, acts, then asserts, and the base constructor's reset keeps tests from
 * sharing state. The small helpers each build one component; Battle and TouchStickAndGrenade set
 * up and play a battle for the tutorial tests.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
	/// <summary>
	/// Builds a CreateUIObj under Canvas/Parent whose prefab is the named panel with a Board child;
	/// objParent is Parent and pos is (10, 20, z), and the tests vary z between gate cases.
	/// </summary>
	static CreateUIObj Button(float z, string panel = "Panel")
	{
		var b = Add<CreateUIObj>("Button", Obj("Parent", Obj("Canvas")));
		b.objCreate = Prefab(panel, "Board");
		b.objParent = b.transform.parent.gameObject;
		b.pos = new Vector3(10, 20, z);
		return b;
	}

	/// <summary>
	/// Clicks a fresh button, then destroys any clone and steps once so a destroyed panel is gone
	/// before the next call searches for "Panel(Clone)"; the result is whether a clone was found.
	/// </summary>
	static bool Opens(float z)
	{
		Host.Click(Button(z).gameObject);
		GameObject panel = GameObject.Find("Panel(Clone)");
		UnityEngine.Object.Destroy(panel);
		Host.Step();
		return panel != null;
	}

	[Fact]
	public void StartWithALockedHeroOpensThePanelAndGrowsItsBoard()
	{
		// With hero 1 chosen and no heroOpen key, the start button opens the panel instead of
		// spending food, so food stays 30.
		Set(("hero_Id", 1), ("food", 30));
		CreateUIObj start = Button(-1);
		Host.Click(start.gameObject);
		Transform panel = GameObject.Find("Panel(Clone)").transform;
		Assert.Same(start.objParent.transform, panel.parent);
		Assert.Equal(new Vector3(10, 20, -1), panel.localPosition);
		// The asserts trace 0.1 of full scale per step: 5 steps reach 0.5 and 10 reach 1.
		Host.Step(5);
		Assert.Equal(0.5f, panel.Find("Board").localScale.x, 4);
		Host.Step(5);
		Assert.Equal(1f, panel.Find("Board").localScale.x, 4);
		Assert.Equal(30, Get("food"));
	}

	[Fact]
	public void StartWithAnUnlockedHeroSpendsSixFood()
	{
		// heroOpen_0 unlocks hero 0, yet with only 5 food the click changes nothing and loads no
		// level.
		Set(("heroOpen_0", 1), ("food", 5), ("toScene", 1));
		CreateUIObj start = Button(-1);
		Host.Click(start.gameObject);
		Assert.Equal((5, ""), (Get("food"), Application.loadedLevelName));
		// At 6 food the click spends all six, clears toScene back to 0 and asks for LoadScene
		// without opening a panel.
		Set(("food", 6));
		Host.Click(start.gameObject);
		Assert.Equal((0, 0, "LoadScene"), (Get("food"), Get("toScene"), Application.loadedLevelName));
		Assert.Null(GameObject.Find("Panel(Clone)"));
	}

	[Fact]
	public void GatedPanelsOpenOnlyWhenTheirRuleAllows()
	{
		// Levels of 19 sit just under the threshold these asserts probe; raising them to 20 later
		// closes the -2 and -3 gates.
		Set(("hero_Id", 1), ("chooseSkillId_1", 2), ("heroSkill_1_2", 19), ("equip_Id", 3), ("equipLev_3", 19));
		// While hero 1 is locked, z -2 stays shut and z 1 opens; after heroOpen_1 the two swap,
		// and -3 and 7 open too.
		Assert.False(Opens(-2));
		Assert.True(Opens(1));
		Set(("heroOpen_1", 1));
		Assert.True(Opens(-2));
		Assert.False(Opens(1));
		Assert.True(Opens(-3));
		Assert.True(Opens(7));
		Set(("heroSkill_1_2", 20), ("equipLev_3", 20));
		Assert.False(Opens(-2));
		Assert.False(Opens(-3));
	}

	[Fact]
	public void APanelCanRemoveItsParentAndOpenAGiftTab()
	{
		// destoryMe and rihoIf make the click also remove Parent and select gift tab rihoId.
		CreateUIObj b = Button(0, "RihoPanel");
		b.destoryMe = true;
		b.rihoIf = true;
		b.rihoId = 2;
		GameObject prefab = b.objCreate;
		var tabs = prefab.AddComponent<ChooseNotic>();
		tabs.noticTextBoard = new[] { Obj("Tab0", prefab), Obj("Tab1", prefab), Obj("Tab2", prefab) };
		tabs.buttonKuang = Obj("Frame", prefab);
		(tabs.startXY, tabs.lengthXY) = (100, 30);
		// Prefab registered the object before the tabs existed, so it is registered again with
		// them attached.
		Host.MakePrefab(prefab);
		Host.Click(b.gameObject);
		// Tab rihoId shows at full scale and the others flatten to zero width; the Frame lands at
		// startXY plus rihoId times lengthXY, 100 + 2 × 30 = 160.
		Transform panel = GameObject.Find("RihoPanel(Clone)").transform;
		Assert.Equal(new Vector3(1, 1, 1), panel.Find("Tab2").localScale);
		Assert.Equal(new Vector3(0, 1, 1), panel.Find("Tab0").localScale);
		Assert.Equal(new Vector3(160, 0, 0), panel.Find("Frame").localPosition);
		// Parent survives 99 steps and is removed on the hundredth.
		GoneAfter("Parent", 100);
	}

	[Fact]
	public void ARealMoneyPanelOpensBesideItsParentWithTheBuyId()
	{
		CreateUIObj b = Button(0);
		// With buyIf set the click stores a derived id in buyIdKey; the loop records buyId 8
		// giving 9 for hero 1, 19 for hero 3 and 8 for hero 0.
		b.buyIf = true;
		b.buyId = 8;
		foreach (var (hero, stored) in new[] { (1, 9), (3, 19), (0, 8) })
		{
			Set(("hero_Id", hero));
			Host.Click(b.gameObject);
			Assert.Equal(stored, Get("buyIdKey"));
		}
		// Hero 2 with chooseSkillId_2 3 turns buyId 16 into 18, and this panel is parented to
		// Canvas, the parent of objParent, not to objParent itself.
		Set(("hero_Id", 2), ("chooseSkillId_2", 3));
		b.buyId = 16;
		Host.Click(b.gameObject);
		Assert.Equal(18, Get("buyIdKey"));
		Assert.Same(GameObject.Find("Canvas").transform, GameObject.Find("Panel(Clone)").transform.parent);
	}

	[Fact]
	public void OutOfFoodOpensTheFoodPanelBelowSix()
	{
		// The food panel opens only below six: 6 food opens nothing, 5 opens FoodPanel under
		// objParent, and its Board reaches full scale after 10 steps.
		var need = Add<NeedBuyFood>("Food", Obj("Canvas"));
		need.objCreate = Prefab("FoodPanel", "Board");
		need.objParent = GameObject.Find("Canvas");
		Set(("food", 6));
		Host.Click(need.gameObject);
		Assert.Null(GameObject.Find("FoodPanel(Clone)"));
		Set(("food", 5));
		Host.Click(need.gameObject);
		Transform panel = GameObject.Find("FoodPanel(Clone)").transform;
		Assert.Same(need.objParent.transform, panel.parent);
		Host.Step(10);
		Assert.Equal(1f, panel.Find("Board").localScale.x, 4);
	}

	static SceneLoadLine LoadScreen()
	{
		// SceneLoadLine sits on the Image it fills; loadText is a separate Text named Tip.
		var line = Add<Image>("Line").gameObject.AddComponent<SceneLoadLine>();
		line.loadText = Add<Text>("Tip").gameObject;
		return line;
	}

	[Fact]
	public void TheLoadingScreenFillsItsBarThenAsksForTheMissionScene()
	{
		// loadTextId 7 picks the tip shown on the first step and is then advanced to 8.
		Set(("loadTextId", 7), ("map_Id", 4), ("miss_Id", 3));
		LoadScreen();
		Host.Step();
		Assert.Equal("wuli的小师妹，记得升级武器等级呦", TextOf("Tip"));
		Assert.Equal(8, Get("loadTextId"));
		// The first step fills 0.04 of the bar; no level is requested after 48 steps, and the
		// mission scene for map 4 and miss 3 is by step 50.
		Assert.Equal(0.04f, GameObject.Find("Line").GetComponent<Image>().fillAmount, 4);
		Host.Step(47);
		Assert.Equal("", Application.loadedLevelName);
		Host.Step(2);
		Assert.Equal("GameScene_1_2", Application.loadedLevelName);
		// With toScene 1 the same screen loads MapScene instead.
		Set(("toScene", 1));
		LoadScreen();
		Host.Step(50);
		Assert.Equal("MapScene", Application.loadedLevelName);
	}

	/// <summary>
	/// Builds a SceneToScene with missId 5 and returns whatever level name the click asks for.
	/// </summary>
	static string Go(SceneToScene.ToScene to, bool chooseMiss = false)
	{
		var b = Add<SceneToScene>("Go");
		(b.toScene, b.chooseMiss, b.missId) = (to, chooseMiss, 5);
		Host.Click(b.gameObject);
		return Application.loadedLevelName;
	}

	[Fact]
	public void SceneButtonsAskForTheirLevels()
	{
		Set(("map_Id", 1), ("miss_Id", 4));
		Assert.Equal("MapScene", Go(SceneToScene.ToScene.toMap));
		Assert.Equal("EquipScene", Go(SceneToScene.ToScene.toEquip));
		Assert.Equal("CoverScene", Go(SceneToScene.ToScene.toCover));
		Assert.Equal("GameScene_1_3", Go(SceneToScene.ToScene.toGame));
		// toMain keeps miss_Id 4 unless chooseMiss is set, in which case missId 5 is stored.
		Assert.Equal(("MainScene", 4), (Go(SceneToScene.ToScene.toMain), Get("miss_Id")));
		Assert.Equal(("MainScene", 5), (Go(SceneToScene.ToScene.toMain, true), Get("miss_Id")));
		// toLoadMap sets toScene to 1 before asking for LoadScene; calling ToGame directly leaves
		// it 0.
		Assert.Equal(("LoadScene", 1), (Go(SceneToScene.ToScene.toLoadMap), Get("toScene")));
		Add<SceneToScene>("Play").ToGame();
		Assert.Equal(("LoadScene", 0), (Application.loadedLevelName, Get("toScene")));
	}

	[Fact]
	public void TheGameButtonSharesTheSceneSetsOfSixMapsAsTheLoadingScreenDoes()
	{
		// The same map 4 and miss 3 as the loading test yield the same GameScene_1_2.
		Set(("map_Id", 4), ("miss_Id", 3));
		Assert.Equal("GameScene_1_2", Go(SceneToScene.ToScene.toGame));
	}

	static Text Counter(UpdateNum.Type type)
	{
		// The Text and its UpdateNum share one object named Counter plus the type.
		var text = Add<Text>("Counter" + type);
		text.gameObject.AddComponent<UpdateNum>().type = type;
		return text;
	}

	[Fact]
	public void CountersShowTheSaveAndRefreshEveryTwentyFiveSteps()
	{
		// Gold and diamonds show the sum of their two keys, 100 + 23 = 123 and 4 + 5 = 9;
		// equipNum_0 of 100000 shows a fixed word instead of the number.
		Set(("gold_0", 100), ("gold_1", 23), ("diamand_0", 4), ("diamand_1", 5), ("equipNum_0", 100000), ("equipNum_2", 7));
		Text gold = Counter(UpdateNum.Type.gold), dia = Counter(UpdateNum.Type.diamond);
		Text bullets = Counter(UpdateNum.Type.equip_0), grenades = Counter(UpdateNum.Type.equip_2);
		Host.Step();
		Assert.Equal(("123", "9", "无限", "7"), (gold.text, dia.text, bullets.text, grenades.text));
		// After the save changes, 24 steps in total still show the old text; the 25th step
		// refreshes to 100 and 99999.
		Set(("gold_1", 0), ("equipNum_0", 99999));
		Host.Step(23);
		Assert.Equal(("123", "无限"), (gold.text, bullets.text));
		Host.Step();
		Assert.Equal(("100", "99999"), (gold.text, bullets.text));
	}

	/// <summary>
	/// Counts seconds from DayOfYear the way the four time keys are stored; the largest value,
	/// about 366 × 86400, fits in an int.
	/// </summary>
	static int SecondOfYear(DateTime t) => t.DayOfYear * 86400 + t.Hour * 3600 + t.Minute * 60 + t.Second;
	static int StoredStart => Get("timeDayLast") * 86400 + Get("timeHourLast") * 3600 + Get("timeMinuteLast") * 60 + Get("timeSecondsLast");

	static void StoreStart(DateTime t) =>
		Set(("timeDayLast", t.DayOfYear), ("timeHourLast", t.Hour), ("timeMinuteLast", t.Minute), ("timeSecondsLast", t.Second));

	[Fact]
	public void FoodRefillsOnePointPerFiveMinutesUpToItsMaximum()
	{
		// A start 700 s ago earns two five-minute points (600 s), so food goes from 10 to 12 and
		// the stored start advances by exactly 600 s, keeping the leftover 100 s.
		DateTime start = DateTime.Now.AddSeconds(-700);
		Set(("food", 10), ("foodMax", 60));
		StoreStart(start);
		Text food = Counter(UpdateNum.Type.food);
		Host.Step();
		Assert.Equal((12, "12/60"), (Get("food"), food.text));
		Assert.Equal(SecondOfYear(start) + 600, StoredStart);
		Host.Reset();
		// At 59 of 60 only one point fits; food caps at 60 and that step leaves the stored start
		// unchanged.
		Set(("food", 59), ("foodMax", 60));
		StoreStart(start);
		food = Counter(UpdateNum.Type.food);
		Host.Step();
		Assert.Equal((60, SecondOfYear(start)), (Get("food"), StoredStart));
		// After 250 more steps at the cap, the stored start has moved to within two seconds of
		// now.
		Host.Step(250);
		Assert.InRange(StoredStart, SecondOfYear(DateTime.Now) - 2, SecondOfYear(DateTime.Now));
		Assert.Equal("60/60", food.text);
		Host.Reset();
		// Started on a later day of the year: last year.
		Set(("food", 10), ("foodMax", 60));
		StoreStart(DateTime.Now.AddDays(1).AddYears(-1));
		Counter(UpdateNum.Type.food);
		Host.Step();
		// The gap reaching back into last year fills food straight to foodMax 60.
		Assert.Equal(60, Get("food"));
	}

	[Fact]
	public void TheMainMenuResetsTimeQuitsOnBackAndStoresTheLogin()
	{
		// The first step must set timeScale back from 0 to 1; Escape then records one "exit"
		// Android call and a quit request.
		Time.timeScale = 0;
		var menu = Add<MainGameDate>("Menu");
		Host.Step();
		Assert.Equal(1, Time.timeScale);
		Host.KeyDown(KeyCode.Escape);
		Host.Step();
		Assert.Single(Calls("exit"));
		Assert.True(Host.QuitRequested);
		// loginOk stores signOk as 1.
		menu.loginOk();
		Assert.Equal(1, Get("signOk"));
	}

	[Fact]
	public void ChoosingAPaymentMethodMovesTheFrameTellsAndroidAndRegrowsTheShop()
	{
		// payType 1 puts the Frame at x 85 on the first step; choosing 0 moves it to -85, saves 0
		// and sends setPayType "0" after the initial "1".
		Set(("payType", 1));
		Transform shop = Obj("ShopPanel(Clone)").transform;
		var pay = Add<PayTypeData>("Pay");
		pay.buttonKuang = Obj("Frame");
		Host.Step();
		Assert.Equal(85, pay.buttonKuang.transform.localPosition.x);
		pay.ChooseType(0);
		Assert.Equal((-85f, 0), (pay.buttonKuang.transform.localPosition.x, Get("payType")));
		Assert.Equal(new[] { "1", "0" }, Calls("setPayType"));
		// The existing ShopPanel(Clone) is collapsed to 0 and then regrows by 0.1 per step.
		Assert.Equal(0, shop.localScale.x);
		Host.Step(5);
		Assert.Equal(0.5f, shop.localScale.x, 4);
		Host.Step(5);
		Assert.Equal(1f, shop.localScale.x, 4);
	}

	static Guide Overlay(int step, GameObject parent = null)
	{
		// Highlight, Head and the Hint text are children of the Guide, so TextOf("Hint") reads the
		// guide's own text.
		var g = Add<Guide>("Guide", parent);
		g.step = step;
		(g.buttonPanel, g.headImage, g.guideText) = (Obj("Highlight", g.gameObject), Obj("Head", g.gameObject), Label("Hint", g.gameObject).gameObject);
		return g;
	}

	[Fact]
	public void TheMenuTutorialGoesAwayOnceTheFirstMissionIsCleared()
	{
		// With the first mission cleared, step 0 hides itself on the first step and is removed
		// after 49 steps.
		Set(("missDate_0_0", 1), ("guideStep", 2));
		Guide g = Overlay(0);
		Host.Step();
		Assert.Equal(new Vector3(0, 0, 1), g.transform.localScale);
		GoneAfter("Guide", 49);
	}

	[Fact]
	public void TheFirstTutorialStepOpensTheMainSceneAfterItsWait()
	{
		Set(("miss_Id", 5));
		Guide g = Overlay(0);
		// timeWait 3 delays the scene change after goNext: nothing is loaded two steps later, and
		// MainScene loads on the third with miss_Id reset to 0.
		g.timeWait = 3;
		Host.Step();
		g.goNext();
		Host.Step(2);
		Assert.Equal("", Application.loadedLevelName);
		Host.Step();
		Assert.Equal(("MainScene", 0), (Application.loadedLevelName, Get("miss_Id")));
	}

	[Fact]
	public void TheShopTutorialBuysThroughItsShopThenStartsTheGame()
	{
		// Three tutorial purchases take gold from 2000 to 500, while the Highlight moves from y
		// 100 to 195, then to 5, then to (416, -235).
		Set(("gold_0", 2000));
		var shop = Add<BuyEquips>("Shop", Obj("Canvas"));
		shop.objGiveView = GiveViewPrefab();
		Guide g = Overlay(2, Obj("Panel", shop.gameObject));
		g.buttonPanel.transform.localPosition = new Vector3(5, 100, 0);
		Host.Step();
		g.goNext();
		Assert.Equal("再来点补给品以备不时之需，点击获得5个医疗箱，用来战斗中疗伤", TextOf("Hint"));
		Assert.Equal((10, 195f), (Get("equipNum_2"), g.buttonPanel.transform.localPosition.y));
		g.goNext();
		Assert.Equal((5, 5f), (Get("equipNum_1"), g.buttonPanel.transform.localPosition.y));
		g.goNext();
		Assert.Equal((10, 500), (Get("equipNum_3"), Gold));
		Assert.Equal(new Vector3(416, -235, 0), g.buttonPanel.transform.localPosition);
		Assert.Equal(100, g.headImage.transform.localPosition.x);
		g.goNext();
		Assert.Equal(("LoadScene", 0), (Application.loadedLevelName, Get("toScene")));
	}

	[Fact]
	public void AfterTheFirstClearTheTutorialPointsAtTheRewardsAndLeavesAHead()
	{
		// guideStep 1 after the first clear points at the rewards at (-340, -300); the next goNext
		// removes the Guide and leaves a Head clone under Canvas.
		Set(("missDate_0_0", 1), ("guideStep", 1));
		GameObject canvas = Obj("Canvas");
		Guide g = Overlay(0);
		Host.Step();
		Assert.Equal("完成任务后记得领取任务奖励哦", TextOf("Hint"));
		Assert.Equal(new Vector3(-340, -300, 0), g.buttonPanel.transform.localPosition);
		g.goNext();
		Host.Step();
		Assert.Null(GameObject.Find("Guide"));
		Assert.Same(canvas.transform, GameObject.Find("Head(Clone)").transform.parent);
	}

	[Fact]
	public void AfterTheFirstClearTheTutorialLevelsUpTheThirdHero()
	{
		// Guide step 1 disables the CreateUIObj on its Highlight; goNext levels hero 2's skill 0
		// to 1 for 80 gold (1000 to 920) and sets guideStep 2.
		Set(("missDate_0_0", 1), ("guideStep", 1), ("hero_Id", 2), ("heroOpen_2", 1), ("gold_0", 1000));
		HeroBoard(2);
		Guide g = Overlay(1);
		var create = g.buttonPanel.AddComponent<CreateUIObj>();
		Host.Step();
		Assert.False(create.enabled);
		g.goNext();
		Host.Step();
		Assert.Equal((1, 920, 2), (Get("heroSkill_2_0"), Gold, Get("guideStep")));
		Assert.Null(GameObject.Find("Guide"));
	}

	static void Battle()
	{
		// Sets up three grenades, hero 0 and four fire buttons at x 1000 with y from 100 to 700,
		// plus the stick and its frame at (100, 100) and a hidden help panel.
		Set(("equipNum_2", 3));
		Hero();
		Button(0, FireButton.ButtonName.gun, 1000, 100);
		Button(1, FireButton.ButtonName.hp, 1000, 300);
		Button(2, FireButton.ButtonName.bomb, 1000, 500);
		Button(3, FireButton.ButtonName.rocket, 1000, 700);
		Add<CrossMove>("Cross").transform.position = new Vector3(100, 100, 0);
		Obj("CrossKuang").transform.position = new Vector3(100, 100, 0);
		Obj("GameHelpPanel").transform.localScale = new Vector3(0, 0, 1);
	}

	/// <summary>Touches the stick and the grenade button, holds them for a throw, lets go.</summary>
	static (Vector3 stick, int grenades) TouchStickAndGrenade()
	{
		// Finger 0 lands on the stick and finger 1 on the grenade button at (1000, 500); both are
		// held 13 more steps, then lifted.
		Host.SetTouches(Finger(0, 150, 100), Finger(1, 1000, 500));
		Host.Step();
		Host.SetTouches(Finger(0, 150, 100, TouchPhase.Stationary), Finger(1, 1000, 500, TouchPhase.Stationary));
		Host.Step(13);
		Host.SetTouches(Finger(0, 150, 100, TouchPhase.Ended), Finger(1, 1000, 500, TouchPhase.Ended));
		// The frame is read after the lift is set but before any step handles it, and fireNum_2 is
		// returned as the grenade count.
		Vector3 stick = GameObject.Find("CrossKuang").transform.position;
		Host.Step(30);
		return (stick, Get("fireNum_2"));
	}

	[Fact]
	public void TheBattleTutorialHandsTheButtonsOverOneByOne()
	{
		Battle();
		Guide g = Overlay(11);
		Host.Step();
		// During step 11 the stick does not follow the finger and no grenade is thrown; after two
		// goNext calls only the grenade button works, dropping the count to 2.
		Assert.Equal((new Vector3(100, 100, 0), 3), TouchStickAndGrenade());
		g.goNext();
		g.goNext();
		Assert.Equal("点击这里投掷手雷", TextOf("Hint"));
		Assert.Equal(new Vector3(460, -138, 0), g.buttonPanel.transform.localPosition);
		Assert.Equal((new Vector3(100, 100, 0), 2), TouchStickAndGrenade());
		// Five more goNext calls finish the tutorial; after 60 steps the help panel is at full
		// scale, the Guide is gone, and both the stick and the grenade button work.
		for (int i = 0; i < 5; i++) g.goNext();
		Host.Step(60);
		Assert.Equal(new Vector3(1, 1, 1), GameObject.Find("GameHelpPanel").transform.localScale);
		Assert.Null(GameObject.Find("Guide"));
		Assert.Equal((new Vector3(150, 100, 0), 1), TouchStickAndGrenade());
	}

	[Fact]
	public void AfterTheFirstClearTheBattleTutorialTurnsItselfOff()
	{
		// After the first clear the Guide deactivates itself on the first step, so the stick and
		// grenade button work from the start.
		Set(("missDate_0_0", 1));
		Battle();
		Guide g = Overlay(11);
		Host.Step();
		Assert.False(g.gameObject.activeSelf);
		Assert.Equal((new Vector3(150, 100, 0), 2), TouchStickAndGrenade());
	}
}
