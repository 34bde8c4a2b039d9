/*
 * Exercises the hero select, hero upgrade, equipment, purchase offer, shop label and ranking
 * screens. Each test stages stored values with Set, builds the UI objects a component expects, and
 * runs one Step before calling its public methods. The asserts then read stored values, label
 * text, sprites and transforms. Hidden panels are recognised by parked positions such as (0, 1000,
 * 0) or (2000, 2000, 0), and offers by scale 0 or 1. Gold and Diamonds combine the two stored keys
 * of each currency, which the arithmetic in several tests relies on.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HeroEquipTests : SceneTest
{
	[Fact]
	public void HeroSelectShowsChoosesAndTurnsThePreview()
	{
		Set(("hero_Id", 1));
		// Frames are spaced 100 apart on x, hero panels are parked at y -1500, and equipment
		// boards at (2000, 2000); these are the hidden positions the chosen hero's panels leave
		// and return to.
		for (int i = 0; i < 4; i++)
		{
			Obj("heroKuang" + i).transform.position = new Vector3(100 * i, 50, 0);
			Obj("heroGaine" + i).transform.localPosition = new Vector3(0, -1500, 0);
			Obj("equipBoard_" + i).transform.localPosition = new Vector3(2000, 2000, 0);
		}
		Obj("heroKuangC").transform.position = new Vector3(0, 0, 5);
		Obj("heroKuangC2");
		var heroes = Add<ChooseHero>("Heroes");
		heroes.heroV = Enumerable.Range(0, 4).Select(i => Add<Animator>("view" + i).transform).ToArray();
		// With hero_Id 1, four steps show panel 1 at zero and its board at (260, 40), put
		// heroKuangC2 at frame 1's x and y with z 5, and turn preview 1 to yaw 4.
		Host.Step(4);
		Assert.Equal(Vector3.zero, GameObject.Find("heroGaine1").transform.localPosition);
		Assert.Equal(new Vector3(260, 40, 0), GameObject.Find("equipBoard_1").transform.localPosition);
		Assert.Equal(new Vector3(100, 50, 5), GameObject.Find("heroKuangC2").transform.position);
		Assert.Equal(4, heroes.heroV[1].eulerAngles.y, 3);
		// AnimatorId reads 1 on the next step, 0 after 50 more, and 1 again after a further 200,
		// so the preview animation cycles on its own.
		Animator animator = heroes.heroV[1].GetComponent<Animator>();
		Host.Step();
		Assert.Equal(1, animator.GetInteger("AnimatorId"));
		Host.Step(50);
		Assert.Equal(0, animator.GetInteger("AnimatorId"));
		Host.Step(200);
		Assert.Equal(1, animator.GetInteger("AnimatorId"));
		// Choose(3) parks panel 1 and board 1 again, stores hero_Id 3, shows panel 3 and board 3,
		// moves heroKuangC to frame 3's x and y, and resets preview 3 to yaw 180.
		heroes.Choose(3);
		Assert.Equal(new Vector3(0, -1500, 0), GameObject.Find("heroGaine1").transform.localPosition);
		Assert.Equal(new Vector3(2000, 2000, 0), GameObject.Find("equipBoard_1").transform.localPosition);
		Assert.Equal((3, Vector3.zero), (Get("hero_Id"), GameObject.Find("heroGaine3").transform.localPosition));
		Assert.Equal(new Vector3(260, 40, 0), GameObject.Find("equipBoard_3").transform.localPosition);
		Assert.Equal(new Vector3(300, 50, 5), GameObject.Find("heroKuangC").transform.position);
		Near(new Vector3(0, 180, 0), heroes.heroV[3].eulerAngles);
		// One finger goes down at x 200, then moves to 230 while a second finger lands; two steps
		// later preview 3 is at yaw 151.
		Host.SetTouches(Finger(0, 200, 0));
		Host.Step();
		Host.SetTouches(Finger(0, 230, 0, TouchPhase.Moved), Finger(1, 400, 0));
		Host.Step();
		Assert.Equal(151, heroes.heroV[3].eulerAngles.y, 3);
	}

	[Fact]
	public void TheHeroBoardShowsLevelsCostStatBarsAndPower()
	{
		// Hero 3 is unlocked with skills at levels 4, 2, 2 and 0 and stats 100, 30 and 10, and
		// equipment levels 1 to 3 feed EquipPower.
		Set(("heroOpen_3", 1), ("hero_3_Ap", 100), ("hero_3_Dp", 30), ("hero_3_Sp", 10), ("heroSkill_3_0", 4), ("heroSkill_3_1", 2), ("heroSkill_3_2", 2));
		Set(("equipLev_0", 1), ("equipLev_1", 2), ("equipLev_2", 3));
		HeroDate h = HeroBoard(3);
		Host.Step();
		Assert.Equal(new[] { "4", "2", "2", "0" }, h.skillNums.Select(s => s.GetComponent<Text>().text));
		// The next level of skill 0 at level 4 costs 8 and shows the diamond sprite.
		Assert.Equal(("8", h.diamondSprite), (TextOf("Cost"), h.LevelUpType.GetComponent<Image>().sprite));
		// Each bar keeps its left edge at x -101.5, since its x is width / 2 - 101.5: 275 / 2 -
		// 101.5 = 36 and 90 / 2 - 101.5 = -56.5.
		Assert.Equal((275f, 36f), (h.apLine.sizeDelta.x, h.apLine.localPosition.x));
		Assert.Equal((90f, -56.5f), (h.dpLine.sizeDelta.x, h.dpLine.localPosition.x));
		Assert.Equal((30f, -86.5f), (h.spLine.sizeDelta.x, h.spLine.localPosition.x));
		Assert.Equal(("1620", "556"), (TextOf("Power"), TextOf("EquipPower")));
		Assert.Equal(0.2221f, GameObject.Find("PowerLine").GetComponent<Image>().fillAmount, 4);
		// An unlocked hero has no lock_3 object, and with no skill at 20 the full-level text stays
		// parked at y 1000.
		Assert.Null(GameObject.Find("lock_3"));
		Assert.Equal(new Vector3(0, 1000, 0), h.levFullText.transform.localPosition);
	}

	[Fact]
	public void ChoosingASkillMovesTheFramePricesItAndUpdatesTheOffer()
	{
		Set(("heroOpen_2", 1), ("heroSkill_2_1", 2), ("heroSkill_2_3", 20));
		HeroDate h = HeroBoard(2);
		Host.Step();
		// chooseSkill(1) stores chooseSkillId_2, moves the frame to x -75, and prices level 2 to 3
		// at 160 gold; with no gold the Need text offers the cheapest gold pack, buyId 0.
		h.chooseSkill(1);
		Assert.Equal((1, -75f), (Get("chooseSkillId_2"), h.skillNowKuang.localPosition.x));
		Assert.Equal(("160", h.goldSprite), (TextOf("Cost"), h.LevelUpType.GetComponent<Image>().sprite));
		Assert.Equal("当前金币不足，\r\n是否花4元\r\n购买2000金币？", TextOf("Need"));
		Assert.Equal(0, GameObject.Find("BuyButton").GetComponent<CreateUIObj>().buyId);
		// Skill 3 is at level 20, so choosing it parks the Buttons and shows the full-level text
		// at y -140.
		h.chooseSkill(3);
		Assert.Equal(new Vector3(0, 1000, 0), h.Buttons.transform.localPosition);
		Assert.Equal(new Vector3(0, -140, 0), h.levFullText.transform.localPosition);
	}

	[Fact]
	public void LevelUpPaysInGoldOrDiamondsAndRaisesTheSkillAndStats()
	{
		// Skill 1 going from level 3 to 4 costs 260 gold (300 to 40) and adds 1 Ap and 2 Dp; each
		// level-up also adds 1 to achiDate_4.
		Set(("heroOpen_2", 1), ("hero_2_Ap", 10), ("hero_2_Dp", 10), ("heroSkill_2_1", 3), ("gold_0", 300), ("diamand_0", 10));
		HeroDate h = HeroBoard(2);
		Host.Step();
		h.chooseSkill(1);
		h.LevelUp();
		Assert.Equal((40, 4, 11, 12, 1), (Gold, Get("heroSkill_2_1"), Get("hero_2_Ap"), Get("hero_2_Dp"), Get("achiDate_4")));
		Assert.True(GameObject.Find("musicLevelUp").GetComponent<AudioSource>().isPlaying);
		// The next price switches to 8 diamonds, and the Dp bar widens to 36 for Dp 12.
		Assert.Equal(("8", 36f), (TextOf("Cost"), h.dpLine.sizeDelta.x));
		// Level 4 to 5 takes the 8 diamonds (10 to 2) and adds another 2 Dp; the following level
		// is priced at 580.
		h.LevelUp();
		Assert.Equal((2, 5, 14, 2), (Diamonds, Get("heroSkill_2_1"), Get("hero_2_Dp"), Get("achiDate_4")));
		Assert.Equal("580", TextOf("Cost"));
	}

	[Fact]
	public void EachSkillRaisesItsOwnStats()
	{
		Set(("heroOpen_0", 1), ("gold_0", 1000));
		HeroDate h = HeroBoard(0);
		Host.Step();
		// Per-level stat gains (Ap, Dp, Sp) for skills 0 to 3, measured from a single level-up of
		// each.
		var gains = new[] { (3, 0, 0), (1, 2, 0), (0, 2, 1), (0, 0, 3) };
		for (int skill = 0; skill < 4; skill++)
		{
			var before = (Get("hero_0_Ap"), Get("hero_0_Dp"), Get("hero_0_Sp"));
			h.chooseSkill(skill);
			h.LevelUp();
			Assert.Equal(gains[skill], (Get("hero_0_Ap") - before.Item1, Get("hero_0_Dp") - before.Item2, Get("hero_0_Sp") - before.Item3));
		}
	}

	[Fact]
	public void ShortOfFundsLevelUpOffersAPackAndALockedHeroDoesNothing()
	{
		// Diamonds are set at 200 for the first Step and only then cleared, so the LevelUp call
		// below reads the current stored value.
		Set(("heroOpen_2", 1), ("heroSkill_2_0", 9), ("heroSkill_2_1", 10), ("heroSkill_2_2", 19), ("diamand_1", 200));
		HeroDate h = HeroBoard(2);
		Host.Step();
		Set(("diamand_1", 0));
		// Without diamonds, levelling skill 0 opens the BuyDia1 offer under the board at x 130,
		// with its Board child at full scale.
		h.LevelUp();
		Transform offer = GameObject.Find("BuyDia1(Clone)").transform;
		Assert.Equal((h.transform, new Vector3(130, 0, 0)), (offer.parent, offer.localPosition));
		Assert.Equal(new Vector3(1, 1, 1), offer.Find("Board").localScale);
		// Skill 1 is paid in gold, so it opens BuyGold1; neither skill level changes.
		h.chooseSkill(1);
		h.LevelUp();
		Assert.NotNull(GameObject.Find("BuyGold1(Clone)"));
		Assert.Equal((9, 10), (Get("heroSkill_2_0"), Get("heroSkill_2_1")));
		Set(("diamand_1", 200));
		// Skill 2 going from 19 to 20 costs 146 diamonds (200 to 54) and switches the board to its
		// full-level state.
		h.chooseSkill(2);
		h.LevelUp();
		Assert.Equal((20, 54), (Get("heroSkill_2_2"), Diamonds));
		Assert.Equal(new Vector3(0, 1000, 0), h.Buttons.transform.localPosition);
		Assert.Equal(new Vector3(0, -140, 0), h.levFullText.transform.localPosition);
		// Once heroOpen_2 is cleared, LevelUp does nothing even with 100000 gold.
		Set(("heroOpen_2", 0), ("gold_0", 100000));
		h.chooseSkill(0);
		h.LevelUp();
		Assert.Equal((9, 100000), (Get("heroSkill_2_0"), Gold));
	}

	[Fact]
	public void FullLevelGivesEveryLevelsStatsAndUnlockAndGoldWork()
	{
		Set(("heroOpen_1", 1), ("heroSkill_1_2", 7), ("hero_1_Dp", 10), ("hero_1_Sp", 10), ("gold_0", 100), ("gold_1", 23));
		HeroDate h = HeroBoard(1);
		HeroDate locked = HeroBoard(0);
		Host.Step();
		h.chooseSkill(2);
		// LevelUpFull takes skill 2 from 7 to 20, 13 levels at +2 Dp and +1 Sp each: Dp 10 to 36,
		// Sp 10 to 23, and 13 added to achiDate_4.
		h.LevelUpFull();
		Assert.Equal((20, 36, 23, 13), (Get("heroSkill_1_2"), Get("hero_1_Dp"), Get("hero_1_Sp"), Get("achiDate_4")));
		Assert.True(GameObject.Find("musicLevelUpFull").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(new Vector3(0, -140, 0), h.levFullText.transform.localPosition);
		// A locked hero's LevelUpFull changes nothing; OpenHero then sets heroOpen_0 and removes
		// lock_0 on the next step.
		locked.LevelUpFull();
		Assert.Equal((0, 13), (Get("heroSkill_0_0"), Get("achiDate_4")));
		locked.OpenHero();
		Host.Step();
		Assert.Equal(1, Get("heroOpen_0"));
		Assert.Null(GameObject.Find("lock_0"));
		// 623 is 100 + 23 from the two stored gold keys plus the 500 added.
		h.AddGold(500);
		Assert.Equal(623, Gold);
	}

	/// <summary>
	/// Builds the equipment screen: five boards, five rows placed 50 apart from y 100 down to -100,
	/// an Arrow marker, and the RihoPanel_0 prefab it can open.
	/// </summary>
	static ChooseEquip Equips()
	{
		var equips = Add<ChooseEquip>("Equips");
		equips.eBoard = Enumerable.Range(0, 5).Select(i => Obj("board" + i).transform).ToArray();
		equips.eEquip = Enumerable.Range(0, 5).Select(i => Obj("row" + i).transform).ToArray();
		for (int i = 0; i < 5; i++) equips.eEquip[i].localPosition = new Vector3(0, 100 - 50 * i, 0);
		equips.eChoose = Obj("Arrow").transform;
		equips.objRiho = Prefab("RihoPanel_0");
		return equips;
	}

	[Fact]
	public void EquipmentSelectOpensTheFirstPackAndSwitchesBoards()
	{
		Set(("equip_Id", 3));
		ChooseEquip equips = Equips();
		Host.Step();
		// On the first Step the pack panel opens under the screen, and the stored equip_Id 3 is
		// reset to 0.
		Assert.Equal((equips.transform, 0), (GameObject.Find("RihoPanel_0(Clone)").transform.parent, Get("equip_Id")));
		// ChooseE(2) parks board 0 at y 1000, shows board 2, and puts the arrow at x -368 level
		// with row 2, whose y is 0.
		equips.ChooseE(2);
		Assert.Equal(new Vector3(0, 1000, 0), equips.eBoard[0].localPosition);
		Assert.Equal(Vector3.zero, equips.eBoard[2].localPosition);
		Assert.Equal((new Vector3(-368, 0, 0), 2), (equips.eChoose.localPosition, Get("equip_Id")));
		// Leaving a board parks it at (2000, 1000), not at the position board 0 was given.
		equips.ChooseE(4);
		Assert.Equal(new Vector3(2000, 1000, 0), equips.eBoard[2].localPosition);
		// With simType 2, or with rihoGet_0 already 1, the pack panel is not opened.
		foreach (var pref in new[] { ("simType", 2), ("rihoGet_0", 1) })
		{
			Host.Reset();
			Set(pref);
			Equips();
			Host.Step();
			Assert.Null(GameObject.Find("RihoPanel_0(Clone)"));
		}
	}

	[Fact]
	public void EquipmentUpgradeShowsFiguresAndPaysPerLevel()
	{
		Set(("equipLev_2", 3), ("gold_0", 400));
		EquipDate e = EquipBoard(2);
		Host.Step();
		// At level 3 the board shows figures 800 and 140 and a price of 300 gold, with the
		// full-level text parked at y 700.
		Assert.Equal(("3", "800", "140", "300"), (TextOf("Level"), TextOf("Figure0"), TextOf("Figure1"), TextOf("Cost")));
		Assert.Equal(new Vector3(0, 700, 0), e.levFullText.transform.localPosition);
		// Level 3 to 4 costs 300 gold (400 to 100); the next level is priced at 9 diamonds.
		e.LevelUp();
		Assert.Equal((100, 4, 1), (Gold, Get("equipLev_2"), Get("achiDate_4")));
		Assert.True(GameObject.Find("musicLevelUp").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(("9", e.diamondSprite), (TextOf("Cost"), e.equipLevelUpType.GetComponent<Image>().sprite));
		// With no diamonds, LevelUp opens BuyDia0 under the board and the level stays 4.
		e.LevelUp();
		Assert.Equal((e.transform, 4), (GameObject.Find("BuyDia0(Clone)").transform.parent, Get("equipLev_2")));
		Host.Reset();
		Set(("equipLev_2", 19), ("diamand_0", 200));
		e = EquipBoard(2);
		Host.Step();
		// Level 19 to 20 costs 182 diamonds (200 to 18), then parks the buttons and shows the
		// full-level text at y -100.
		e.LevelUp();
		Assert.Equal((20, 18), (Get("equipLev_2"), Diamonds));
		Assert.Equal(new Vector3(0, 700, 0), e.buttles.transform.localPosition);
		Assert.Equal(new Vector3(0, -100, 0), e.levFullText.transform.localPosition);
	}

	[Fact]
	public void FullEquipmentCostsOneHundredFiftyDiamondsAndUnlimitsTheGun()
	{
		Set(("equipLev_0", 12), ("equipLev_1", 5), ("diamand_0", 100), ("equipNum_0", 300));
		EquipDate gun = EquipBoard(0), medkit = EquipBoard(1);
		Host.Step();
		// Full upgrade of the gun costs 150 diamonds, so 100 is not enough: the level stays 12 and
		// BuyDia2 is offered.
		gun.LevelUpFullDia();
		Assert.Equal((12, 100), (Get("equipLev_0"), Diamonds));
		Assert.NotNull(GameObject.Find("BuyDia2(Clone)"));
		Set(("diamand_1", 100));
		// With 100 more on diamand_1 it succeeds: 200 - 150 leaves 50, the 8 levels from 12 to 20
		// add 8 to achiDate_4, and equipNum_0 becomes 1000000.
		gun.LevelUpFullDia();
		Assert.Equal((20, 50, 8, 1000000), (Get("equipLev_0"), Diamonds, Get("achiDate_4"), Get("equipNum_0")));
		Assert.True(GameObject.Find("musicLevelUpFull").GetComponent<AudioSource>().isPlaying);
		Set(("equipNum_0", 300));
		// LevelUpFull on equipment 1 adds its 15 levels (5 to 20) to achiDate_4, giving 23, and
		// leaves equipNum_0 at 300.
		medkit.LevelUpFull();
		Assert.Equal((20, 23, 300), (Get("equipLev_1"), Get("achiDate_4"), Get("equipNum_0")));
	}

	[Fact]
	public void FullLevelAndUnlockButtonsActOnTheChosenBoard()
	{
		// equip_Id and hero_Id choose which boards the three buttons act on, and skill 0 is the
		// one that is filled.
		Set(("equip_Id", 1), ("hero_Id", 2));
		EquipBoard(1);
		HeroBoard(2);
		var unlock = Add<UnlockHero>("Unlock");
		var skill = Add<UpFullSkill>("FullSkill");
		var equip = Add<UpFullEquip>("FullEquip");
		(unlock.destroyObj, skill.destroyObj, equip.destroyObj) = (Obj("UnlockPanel"), Obj("SkillPanel"), Obj("EquipPanel"));
		Host.Step();
		Host.Click(unlock.gameObject);
		Host.Click(skill.gameObject);
		Host.Click(equip.gameObject);
		// After the clicks and one step, each button's destroyObj panel is gone.
		Host.Step();
		Assert.Equal((1, 20, 20), (Get("heroOpen_2"), Get("heroSkill_2_0"), Get("equipLev_1")));
		Assert.All(new[] { "UnlockPanel", "SkillPanel", "EquipPanel" }, n => Assert.Null(GameObject.Find(n)));
	}

	[Fact]
	public void TheOfferPicksTheFirstPackThatCoversWhatIsMissing()
	{
		Set(("gold_0", 1000));
		BuyAnyByRmb offer = BuyAny(Obj("Board"));
		(offer.buyType, offer.needRes, offer.lineNum) = (0, 4000, 1);
		Host.Step();
		Assert.Equal(("当前金币不足，是否花8元购买5000金币？", 1), (TextOf("Need"), offer.buyButton.GetComponent<CreateUIObj>().buyId));
		Assert.Equal(1, offer.transform.localScale.x);
		// Once gold_1 brings the total to 4000, the offer still shows after 24 steps and hides on
		// the 25th; removing the gold shows it again within 25 steps.
		Set(("gold_1", 3000));
		Host.Step(24);
		Assert.Equal(1, offer.transform.localScale.x);
		Host.Step();
		Assert.Equal(0, offer.transform.localScale.x);
		Set(("gold_1", 0));
		Host.Step(25);
		Assert.Equal(1, offer.transform.localScale.x);
		// With lineNum 2 the text carries a line break, and SetText(1, 400) switches to a diamond
		// pack, buyId 7.
		offer.lineNum = 2;
		offer.SetText(1, 400);
		Assert.Equal(("当前钻石不足，是否花\r\n19元购买315钻石？", 7), (TextOf("Need"), offer.buyButton.GetComponent<CreateUIObj>().buyId));
	}

	[Fact]
	public void ShopLabelsNameTheAmountAndPrice()
	{
		var gold = Add<BuyRes>("Gold");
		(gold.buyNum, gold.postNum, gold.buyNumText, gold.postNumText) = (2000, 4, Label("Amount").gameObject, Label("Price").gameObject);
		var dia = Add<BuyRes>("Dia");
		(dia.buyType, dia.buyNum, dia.postNum, dia.buyNumText, dia.postNumText) = (BuyRes.BuyType.diamond, 20, 4, Label("DiaAmount").gameObject, Label("DiaPrice").gameObject);
		Host.Step();
		Assert.Equal(("2000金币", "4元", "20钻石"), (TextOf("Amount"), TextOf("Price"), TextOf("DiaAmount")));
	}

	[Fact]
	public void RankingSumsPowerAndPlacesThePlayerInTheMiddleRow()
	{
		// Equipment levels 1 and 2 together with the unlocked hero 2's skill give the player's
		// power of 1025; hero 0's skill is not counted because that hero is locked.
		Set(("equipLev_0", 1), ("equipLev_1", 2), ("heroOpen_2", 1), ("heroSkill_2_0", 1), ("heroSkill_0_0", 9));
		for (int i = 0; i < 25; i++) { GameObject row = Obj("Image" + i); Label("TextIndex", row); Label("TextNum", row); }
		var rank = Add<RankingDate>("Ranking");
		(rank.indexPlayerText, rank.numPlayerText) = (Label("PlayerRank").transform, Label("PlayerPower").transform);
		Host.Step();
		// The player's row is row 12 of 25, so the indices run from 4547 - 12 = 4535 at row 0 to
		// 4547 + 12 = 4559 at row 24.
		Assert.Equal(("1025", "4547"), (TextOf("PlayerPower"), TextOf("PlayerRank")));
		string Row(int i, string t) => GameObject.Find("Image" + i).transform.Find(t).GetComponent<Text>().text;
		Assert.Equal(("1025", "4535", "4559"), (Row(12, "TextNum"), Row(0, "TextIndex"), Row(24, "TextIndex")));
		int[] scores = Enumerable.Range(0, 25).Select(i => int.Parse(Row(i, "TextNum"))).ToArray();
		// Scores never rise down the list, and neighbouring scores differ by a multiple of 5.
		Assert.All(Enumerable.Range(1, 24), i => { Assert.True(scores[i - 1] >= scores[i]); Assert.Equal(0, (scores[i - 1] - scores[i]) % 5); });
		Host.Reset();
		rank = Add<RankingDate>("Ranking");
		(rank.indexPlayerText, rank.numPlayerText, rank.OnlyPlayer) = (Label("PlayerRank").transform, Label("PlayerPower").transform, true);
		Host.Step();
		Assert.Equal(("500", "4600"), (TextOf("PlayerPower"), TextOf("PlayerRank")));
	}
}
