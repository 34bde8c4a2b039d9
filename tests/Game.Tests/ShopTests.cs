/*
 * Tests the shop, pack, real-money purchase, achievement and daily sign-in components. Each test
 * seeds stored integer values with Set, builds a small scene with SceneTest helpers and prefabs,
 * then drives clicks and frames through Host. It then asserts on stored values, gold and diamond
 * totals, label text and object scales. The static builders wire each component's fields to new
 * objects, and tests Set values before building. Host.Reset between phases empties the scene and
 * the stored values, as the sign test's gold falling from 10005 to 0 shows, so later phases Set
 * their currency again.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : SceneTest
{
	/// <summary>
	/// Collects every GiveView popup under Canvas, so a count of zero means no reward was shown.
	/// </summary>
	static GiveView[] Popups() => GameObject.Find("Canvas").GetComponentsInChildren<GiveView>();
	static string PopupText(GiveView v) => v.GiveText.GetComponent<Text>().text;
	/// <summary>
	/// Joins equipNum_0 to equipNum_3 with commas, so a whole reward row can be compared at once,
	/// for example "5000,5,0,10".
	/// </summary>
	static string Items() => string.Join(",", Enumerable.Range(0, 4).Select(i => Get("equipNum_" + i)));

	[Fact]
	public void TheItemShopSellsForFiveHundredGoldWithAPopup()
	{
		// 1100 gold covers a 500 purchase twice, leaving 100, which the last Buy cannot cover.
		Set(("gold_0", 1100));
		var shop = Add<BuyEquips>("Shop", Obj("Canvas"));
		shop.objGiveView = GiveViewPrefab();
		shop.Buy(0);
		// 1100 - 600 = 500 gold for 1000 rounds in slot 0.
		Assert.Equal((600, 1000), (Gold, Get("equipNum_0")));
		GiveView popup = Popups().Single();
		Assert.Equal(("type1", "您获得了 1000 子弹"), (popup.GiveImage.GetComponent<Image>().sprite.name, PopupText(popup)));
		shop.Buy(4);
		// Subtracts the 1000 that Buy(0) put in slot 0, so the array holds only what Buy(4) added.
		int[] gained = Enumerable.Range(0, 4).Select(i => Get("equipNum_" + i) - (i == 0 ? 1000 : 0)).ToArray();
		// Buy(4) changes exactly one slot, and by one of three amounts, so the test accepts any of
		// them instead of fixing the draw.
		Assert.Single(gained, g => g != 0);
		Assert.Contains(gained.Max(), new[] { 1200, 6, 12 });
		shop.Buy(1);
		// Gold ends at 100 and slot 1 holds only what Buy(4) gave, so Buy(1) added nothing with
		// 100 gold left.
		Assert.Equal((100, 0), (Gold, Get("equipNum_1") - gained[1]));
	}

	/// <summary>
	/// Builds a hero, a gun fire button and a BuyBullets inside AmmoPanel under Canvas, with gold
	/// and diamond warning prefabs. The panel is given as the object to destroy and Canvas as the
	/// warning parent.
	/// </summary>
	static BuyBullets AmmoPanel(int rounds)
	{
		Hero();
		Button(0, FireButton.ButtonName.gun, 0, 0);
		var buy = Add<BuyBullets>("Buy", Obj("AmmoPanel", Obj("Canvas")));
		(buy.buyBulletsNum, buy.destroyObj, buy.objParent) = (rounds, GameObject.Find("AmmoPanel"), GameObject.Find("Canvas"));
		(buy.objCreateBuyGold, buy.objCreateBuyDia) = (Prefab("BuyGold", "Board"), Prefab("BuyDia", "Board"));
		// Runs one frame before returning, so callers start after the component's first update.
		Host.Step();
		return buy;
	}

	[Fact]
	public void AmmoCostsGoldUpToTenThousandRoundsAndLoadsTheGun()
	{
		Set(("equipNum_0", 50), ("gold_0", 600));
		BuyBullets buy = AmmoPanel(1000);
		Host.Click(buy.gameObject);
		Host.Step();
		// 600 - 500 leaves 100 gold. The gun's stored count goes from 50 to 1050, while the label
		// shows "50/1000".
		Assert.Equal((100, "50/1000", 1050), (Gold, TextOf("fireNum0"), Get("fireNum_0")));
		Assert.Null(GameObject.Find("AmmoPanel"));
		// With only 100 gold the second click opens the gold warning instead of buying.
		Host.Click(buy.gameObject);
		Transform warning = GameObject.Find("BuyGold(Clone)").transform;
		// The warning is parented to objParent (Canvas) and its Board ends at full scale.
		Assert.Equal((buy.objParent.transform, new Vector3(1, 1, 1)), (warning.parent, warning.Find("Board").localScale));
	}

	[Fact]
	public void UnlimitedAmmoCostsOneHundredFiftyDiamonds()
	{
		// Diamonds sit only on diamand_1 here, and that is not enough for the unlimited pack.
		Set(("equipNum_0", 50), ("diamand_1", 100));
		BuyBullets buy = AmmoPanel(100000);
		Host.Click(buy.gameObject);
		Assert.NotNull(GameObject.Find("BuyDia(Clone)"));
		// Adding 100 on diamand_0 lets the next click succeed, leaving 50.
		Set(("diamand_0", 100));
		Host.Click(buy.gameObject);
		Assert.Equal((50, "50/无限"), (Diamonds, TextOf("fireNum0")));
	}

	static BuyRiho Pack(int id)
	{
		var buy = Add<BuyRiho>("Buy", Obj("PackPanel", Obj("Canvas")));
		(buy.buyRihoId, buy.objParent, buy.objGiveView) = (id, GameObject.Find("PackPanel"), GiveViewPrefab());
		// Pack 6 gets the Notice popup in place of the diamond warning, which the first-charge
		// test reads.
		buy.objCreateBuyDia = id == 6 ? GiveViewPrefab("Notice") : Prefab("BuyDia", "Board");
		return buy;
	}

	[Fact]
	public void AGiftPackCostsOneHundredFiftyDiamondsGrantsItsRowAndOpensTheNext()
	{
		Set(("diamand_0", 200));
		Host.Click(Pack(0).gameObject);
		Host.Step();
		// 200 - 150 = 50 diamonds. Pack 0 grants its row, opens hero 0 and marks pack 1 as
		// available.
		Assert.Equal((50, "5000,5,0,10", 1, 1), (Diamonds, Items(), Get("heroOpen_0"), Get("rihoGet_1")));
		Assert.Equal(new[] { "您获得了 5000 子弹", "您获得了 5 医疗箱", "您获得了 10 火箭弹", "您开启了角色凌凌漆" }, Popups().Select(PopupText));
		Assert.Null(GameObject.Find("PackPanel"));
		// Each tuple is pack id, the hero flag it should set (null for none) and the next pack's
		// flag. Pack 3 is the last and leaves rihoGet_4 at 0.
		foreach (var (id, hero, next) in new[] { (1, "heroOpen_1", "rihoGet_2"), (2, "heroOpen_3", "rihoGet_3"), (3, null, "rihoGet_4") })
		{
			// Clears the scene and stored values so each pack starts from exactly 150 diamonds.
			Host.Reset();
			Set(("diamand_1", 150));
			Host.Click(Pack(id).gameObject);
			Assert.Equal((hero == null ? 0 : 1, id == 3 ? 0 : 1), (hero == null ? 0 : Get(hero), Get(next)));
		}
	}

	[Fact]
	public void ShortOfDiamondsAPackOpensTheWarning()
	{
		Set(("diamand_0", 149));
		BuyRiho buy = Pack(2);
		Host.Click(buy.gameObject);
		Transform warning = GameObject.Find("BuyDia(Clone)").transform;
		// At 149 diamonds pack 2 opens the warning under PackPanel at x = 100, spends nothing and
		// leaves pack 3 closed.
		Assert.Equal((buy.objParent.transform, new Vector3(100, 0, 0)), (warning.parent, warning.localPosition));
		Assert.Equal((149, 0), (Diamonds, Get("rihoGet_3")));
	}

	[Fact]
	public void FoodPackTurnsTwentyFiveDiamondsIntoSixtyFood()
	{
		Set(("diamand_0", 30), ("food", 4));
		Host.Click(Pack(5).gameObject);
		// 30 - 25 = 5 diamonds, and food goes 4 + 60 = 64.
		Assert.Equal((5, 64, "您获得了 60 体力"), (Diamonds, Get("food"), PopupText(Popups().Single())));
		Host.Reset();
		Set(("diamand_0", 24));
		Host.Click(Pack(5).gameObject);
		// At 24 diamonds the warning sits at the origin, unlike the x = 100 placement for pack 2.
		Assert.Equal(Vector3.zero, GameObject.Find("BuyDia(Clone)").transform.localPosition);
	}

	[Fact]
	public void TheFirstChargePackShowsItsNoticeThenGrantsOnce()
	{
		// A value of -1 makes the click show the notice instead of granting.
		Set(("rihoGet_6", -1));
		BuyRiho buy = Pack(6);
		Host.Click(buy.gameObject);
		Assert.Equal("首次充值任意金额，获得超值礼包", PopupText(GameObject.Find("Notice(Clone)").GetComponent<GiveView>()));
		Set(("rihoGet_6", 0));
		Host.Click(buy.gameObject);
		// Clicks twice at 0. The single row and the flag of 1 show the second click grants nothing
		// more.
		Host.Click(buy.gameObject);
		Assert.Equal(("500,15,20,20", 1), (Items(), Get("rihoGet_6")));
	}

	[Fact]
	public void TheFreeGiftAddsItsRowAndCloses()
	{
		Set(("gold_0", 10), ("equipNum_1", 1));
		var gift = Add<GiveRiho>("Gift");
		gift.destroyObj = Obj("GiftPanel");
		Host.Click(gift.gameObject);
		Host.Step();
		// The gift adds 3, 5 and 3 to slots 1 to 3 and 3000 gold (1 + 3 = 4, 10 + 3000 = 3010),
		// with no diamonds.
		Assert.Equal(("0,4,5,3", 3010, 0), (Items(), Gold, Diamonds));
		Assert.Null(GameObject.Find("GiftPanel"));
	}

	/// <summary>
	/// Stores the purchase id under buyIdKey, then builds a BuyAndGive that destroys its own object
	/// and has a normal popup and a toast popup.
	/// </summary>
	static BuyAndGive Purchase(int id)
	{
		Set(("buyIdKey", id));
		Obj("Canvas");
		var buy = Add<BuyAndGive>("BuyPanel");
		(buy.destroyObj, buy.objGiveView, buy.objGiveViewToast) = (buy.gameObject, GiveViewPrefab(), GiveViewPrefab("Toast", true));
		return buy;
	}

	[Fact]
	public void ARealMoneyPurchaseIsUnpaidSoNothingIsGranted()
	{
		Set(("gold_0", 10));
		Purchase(3);
		// The first frame shows the WaitGive object and records one billing call with the id as
		// text.
		Host.Step();
		Assert.NotNull(GameObject.Find("WaitGive"));
		Assert.Equal(new[] { "3" }, Calls("buy"));
		Host.Step();
		Assert.Null(GameObject.Find("WaitGive"));
		// Billing was not marked paid, so the waiting object goes away with gold unchanged and no
		// popups.
		Assert.Equal((10, 0), (Gold, Popups().Length));
	}

	[Fact]
	public void APaidFirstChargeGrantsItsRowAndClosesThePackPanels()
	{
		Host.BillingPaid = true;
		Set(("rihoGet_6", -1));
		Obj("RihoPanel_0(Clone)");
		Obj("riho");
		Purchase(10);
		Host.Step(2);
		// Purchase 10 adds 3, 5 and 3 to slots 1 to 3 and 3000 gold, sets rihoGet_0 and moves
		// rihoGet_6 from -1 to 0. It shows four popups and closes both pack panels and the waiting
		// object.
		Assert.Equal(("0,3,5,3", 3000, 0, 1, 0), (Items(), Gold, Diamonds, Get("rihoGet_0"), Get("rihoGet_6")));
		Assert.Equal(4, Popups().Length);
		Assert.All(new[] { "RihoPanel_0(Clone)", "riho", "WaitGive" }, n => Assert.Null(GameObject.Find(n)));
	}

	[Fact]
	public void PaidPacksGrantCurrencyFullLevelsOrAHero()
	{
		Host.BillingPaid = true;
		Purchase(5);
		Host.Step(2);
		Assert.Equal((50, "您获得了 50 钻石"), (Diamonds, PopupText(Popups().Single())));
		// The popup is still there 61 frames after the grant and gone on the next frame.
		Host.Step(61);
		Assert.NotEmpty(Popups());
		Host.Step();
		Assert.Empty(Popups());
		Host.Reset();
		Host.BillingPaid = true;
		// Selects equip 3 and hero 1 so purchases 12 and 16 raise those two to level 20.
		Set(("equip_Id", 3), ("hero_Id", 1), ("heroOpen_1", 1));
		EquipBoard(3);
		HeroBoard(1);
		Purchase(12);
		Host.Step(2);
		Purchase(16);
		Host.Step(2);
		Assert.Equal((20, 20), (Get("equipLev_3"), Get("heroSkill_1_0")));
		Set(("hero_Id", 3));
		HeroBoard(3);
		Obj("UnlockPanel(Clone)");
		// Purchase 9 opens hero 3 and closes the open unlock panel.
		Purchase(9);
		Host.Step(2);
		Assert.Equal((1, "您开启了角色小师妹"), (Get("heroOpen_3"), PopupText(Popups().Single())));
		Assert.Null(GameObject.Find("UnlockPanel(Clone)"));
	}

	[Fact]
	public void ThePopupBouncesInAndWritesWhatWasGiven()
	{
		var canvas = Obj("Canvas");
		GiveView v = UnityEngine.Object.Instantiate(GiveViewPrefab()).GetComponent<GiveView>();
		Transform board = v.transform.Find("Board");
		Assert.Equal(0, board.localScale.x);
		// The board starts at scale 0, overshoots to 1.25 on frame 5 and settles at 1 on frame 6.
		Host.Step(5);
		Assert.Equal(1.25f, board.localScale.x);
		Host.Step();
		Assert.Equal(1f, board.localScale.x);
		v.SetType(3);
		v.SetNum(8);
		Assert.Equal(("type3", "您获得了 8 手雷"), (v.GiveImage.GetComponent<Image>().sprite.name, PopupText(v)));
		v.SetType(1);
		// With bulletsMost set, an amount of 1000000 is shown as unlimited instead of as a number.
		v.bulletsMost = true;
		v.SetNum(1000000);
		Assert.Equal("您获得了无限的子弹", PopupText(v));
		v.SetType(8);
		v.SetNum(1);
		Assert.Equal("您开启了角色金枪客", PopupText(v));
		v.SetType(10);
		// Type 10 hides both the image and the title by scaling them to 0.
		Assert.Equal((0f, 0f), (v.GiveImage.transform.localScale.x, v.GiveTitle.transform.localScale.x));
	}

	[Fact]
	public void OwnedPacksMoveTheMarkerAndRemoveTheirPanel()
	{
		Set(("rihoGet_2", 1));
		var been = Add<RihoGetBeen>("Been");
		(been.rihoId, been.buyButton) = (2, Obj("BuyButton"));
		// RihoGetBeen for an owned pack moves itself to its button's position and hides the
		// button.
		been.buyButton.transform.localPosition = new Vector3(30, 40, 0);
		var have = Add<RihoHave>("Have");
		(have.rihoId, have.destroyObj) = (2, Obj("Offer"));
		var notYet = Add<RihoHave>("NotYet");
		(notYet.rihoId, notYet.destroyObj) = (3, Obj("Offer3"));
		// RihoHave destroys its offer only when its pack flag is set: id 2 is owned, id 3 is not.
		Host.Step();
		Assert.Equal((new Vector3(30, 40, 0), Vector3.zero), (been.transform.localPosition, been.buyButton.transform.localScale));
		Assert.Null(GameObject.Find("Offer"));
		Assert.NotNull(GameObject.Find("Offer3"));
	}

	static AchiDate Achievements()
	{
		Obj("Canvas");
		// Eight achievement rows, each with a goal label, a claim button and a progress label
		// inside a box that is hidden while a claim is possible.
		for (int i = 0; i < 8; i++) { Label("Need_" + i); Obj("GiveButton_" + i); Label("Have_" + i, Obj("HaveBox" + i)); }
		var a = Add<AchiDate>("Achievements");
		a.objGiveView = GiveViewPrefab();
		// Two badges count claimable rows, Half0 for rows 0 to 3 and Half1 for rows 4 to 7.
		a.achiText = new[] { Label("Half0", Obj("Badge0")).gameObject, Label("Half1", Obj("Badge1")).gameObject };
		return a;
	}

	[Fact]
	public void TheAchievementScreenShowsGoalsAndClaimableCounts()
	{
		// Row 0 at level 2 needs 40 and has 45, row 1 has 9 of 10, row 4 has 10 of 10 and row 7
		// has 4 of 4. That gives claimable counts of 1 and 2 for the two halves.
		Set(("achiLev_0", 2), ("achiDate_0", 45), ("achiDate_1", 9), ("achiLev_4", 1), ("achiDate_4", 10), ("achiLev_7", 3), ("achiDate_7", 4));
		Achievements();
		Host.Step();
		Assert.Equal(("消灭40名敌军", "45/40", "使用10次医疗箱"), (TextOf("Need_0"), TextOf("Have_0"), TextOf("Need_1")));
		Assert.Equal(("进行10次升级", "完成第4张地图", "完成第1关"), (TextOf("Need_4"), TextOf("Need_7"), TextOf("Need_6")));
		Assert.Equal((0f, 1f, 0f), (GameObject.Find("GiveButton_1").transform.localScale.x, GameObject.Find("GiveButton_0").transform.localScale.x, GameObject.Find("HaveBox0").transform.localScale.x));
		Assert.Equal(("1", "2"), (TextOf("Half0"), TextOf("Half1")));
		Assert.Equal(1f, GameObject.Find("Badge0").transform.localScale.x);
	}

	[Fact]
	public void ClaimingRaisesTheLevelPaysAndUpdatesTheBadge()
	{
		Set(("achiLev_0", 2), ("achiDate_0", 45), ("achiDate_1", 10), ("achiDate_7", 9));
		AchiDate a = Achievements();
		Host.Step();
		a.getAchi(0);
		// The claim raises row 0 to level 3, doubles the goal to 80 and pays 500 gold.
		Assert.Equal((3, "消灭80名敌军", "45/80", 500), (Get("achiLev_0"), TextOf("Need_0"), TextOf("Have_0"), Gold));
		Assert.Equal((0f, 1f), (GameObject.Find("GiveButton_0").transform.localScale.x, GameObject.Find("HaveBox0").transform.localScale.x));
		// Half0 still reads 1 because row 1 now has 10 of 10.
		Assert.Equal("1", TextOf("Half0"));
		a.getAchi(1);
		Assert.Equal((5, 0f), (Diamonds, GameObject.Find("Badge0").transform.localScale.x));
		a.getAchi(7);
		Assert.Equal((35, "您获得了 30 钻石"), (Diamonds, PopupText(Popups().Last())));
		// Row 7's button stays shown, since 9 still meets the next goal.
		Assert.Equal(1f, GameObject.Find("GiveButton_7").transform.localScale.x);
		a.getAchi(4);
		// 500 + 750 = 1250 gold.
		Assert.Equal(1250, Gold);
	}

	[Fact]
	public void TheBadgeCountsClaimableAchievementsEveryTwelveFrames()
	{
		Set(("achiDate_0", 10), ("achiDate_6", 1));
		var badge = Add<Text>("Count", Obj("Badge")).gameObject.AddComponent<AchiView>();
		Host.Step();
		Assert.Equal(("2", 1f), (TextOf("Count"), GameObject.Find("Badge").transform.localScale.x));
		Set(("achiDate_0", 0), ("achiDate_6", 0));
		// The count is refreshed only after 12 frames, so the badge stays shown for 11 more frames
		// even though nothing is claimable.
		Host.Step(11);
		Assert.Equal(1f, GameObject.Find("Badge").transform.localScale.x);
		Host.Step();
		Assert.Equal(0f, GameObject.Find("Badge").transform.localScale.x);
	}

	static CreateUiAchi AchievementButton()
	{
		var b = Add<CreateUiAchi>("AchiButton");
		(b.objCreate, b.objParent, b.lightCan) = (Prefab("AchiPanel", "Board"), Obj("Canvas"), Obj("Light"));
		return b;
	}

	[Fact]
	public void TheAchievementButtonOpensThePopupAndResetsTheDailyOnesOnANewDay()
	{
		// Last counted on a later day of the year: last year.
		Set(("achiDayLast", DateTime.Now.DayOfYear + 1), ("achiLev_0", 3), ("achiDate_3", 50), ("achiDate_4", 7));
		CreateUiAchi b = AchievementButton();
		Host.Step();
		// On a new day the daily rows reset: achiLev_0 and achiDate_3 go to 0, achiDate_4 keeps 7,
		// and the stored day becomes today.
		Assert.Equal((0, 0, 7, DateTime.Now.DayOfYear), (Get("achiLev_0"), Get("achiDate_3"), Get("achiDate_4"), Get("achiDayLast")));
		Host.Click(b.gameObject);
		Transform board = GameObject.Find("AchiPanel(Clone)").transform.Find("Board");
		// The panel clone is placed under objParent, with Board as its child.
		Assert.Same(b.objParent.transform, board.parent.parent);
		Host.Step(5);
		Assert.Equal(1f, board.localScale.x, 4);
	}

	[Fact]
	public void TheAchievementLightShowsWhileADailyOneCanBeClaimed()
	{
		Set(("achiDayLast", DateTime.Now.DayOfYear), ("achiDate_2", 10));
		CreateUiAchi b = AchievementButton();
		Host.Step();
		Assert.True(b.lightCan.activeSelf);
		Set(("achiLev_2", 1));
		// Claiming row 2 turns the light off only after 49 further frames.
		Host.Step(48);
		Assert.True(b.lightCan.activeSelf);
		Host.Step();
		Assert.False(b.lightCan.activeSelf);
	}

	[Fact]
	public void TheSignInPopupOpensByItselfOnANewDayOrOnClick()
	{
		// Signed in on a later day of the year: last year.
		Set(("guideStep", 1), ("signDayLast", DateTime.Now.DayOfYear + 1), ("signIf", 1));
		var sign = Add<CreateUiSign>("Sign");
		(sign.objCreate, sign.objParent) = (Prefab("SignPanel", "Board"), Obj("Canvas"));
		Host.Step();
		// On a new day, with the guide started, the panel opens by itself and signIf is cleared.
		Assert.Equal(0, Get("signIf"));
		Transform board = GameObject.Find("SignPanel(Clone)").transform.Find("Board");
		Host.Step(4);
		Assert.Equal(1f, board.localScale.x, 4);
		Host.Reset();
		Set(("guideStep", 1), ("signDayLast", DateTime.Now.DayOfYear));
		sign = Add<CreateUiSign>("Sign");
		(sign.objCreate, sign.objParent) = (Prefab("SignPanel", "Board"), Obj("Canvas"));
		Host.Step();
		Assert.Null(GameObject.Find("SignPanel(Clone)"));
		Host.Click(sign.gameObject);
		Assert.NotNull(GameObject.Find("SignPanel(Clone)"));
	}

	static GetSign SignPanel()
	{
		Obj("Canvas");
		for (int i = 0; i < 10; i++) { Add<SmallBigLoop>("Day_" + i).smallNum = 1; Obj("DayYes_" + i); }
		var sign = Add<GetSign>("Claim");
		(sign.destroyObj, sign.objGiveView) = (Obj("SignPanel"), GiveViewPrefab());
		return sign;
	}

	[Fact]
	public void SignInGivesTheDaysRewardOncePerDay()
	{
		int today = DateTime.Now.DayOfYear;
		Set(("daysSign", 4), ("signDayLast", today - 1), ("gold_0", 5));
		GetSign sign = SignPanel();
		Host.Step();
		// Day 4 is the one to claim, so it pulses to 1.1. Day 3 is ticked and days 4 and up are
		// not.
		Assert.Equal(1.1f, GameObject.Find("Day_4").GetComponent<SmallBigLoop>().bigNum);
		Assert.Equal((1f, 0f, 0f), (GameObject.Find("DayYes_3").transform.localScale.x, GameObject.Find("DayYes_4").transform.localScale.x, GameObject.Find("DayYes_9").transform.localScale.x));
		Host.Click(sign.gameObject);
		Host.Step();
		// Claiming pays 10000 gold (5 + 10000), sets signIf, advances daysSign to 5 and stores
		// today.
		Assert.Equal((10005, 1, 5, today), (Gold, Get("signIf"), Get("daysSign"), Get("signDayLast")));
		Assert.Equal("您获得了 10000 金币", PopupText(Popups().Single()));
		Assert.Null(GameObject.Find("SignPanel"));
		Host.Reset();
		Set(("daysSign", 5), ("signDayLast", today));
		sign = SignPanel();
		Host.Step();
		Assert.Equal(0f, GameObject.Find("Day_5").GetComponent<SmallBigLoop>().bigNum);
		Host.Click(sign.gameObject);
		Host.Step();
		// Signed today already, so the click pays nothing but still closes the panel.
		Assert.Equal((0, 5), (Gold, Get("daysSign")));
		Assert.Null(GameObject.Find("SignPanel"));
		// Signed in on a later day of the year: last year.
		Set(("daysSign", 15), ("signDayLast", today + 1));
		sign = SignPanel();
		Host.Step();
		Host.Click(sign.gameObject);
		// At day 15 the claim pays 1000 diamonds and leaves daysSign at 15.
		Assert.Equal((1000, 15), (Diamonds, Get("daysSign")));
	}
}
