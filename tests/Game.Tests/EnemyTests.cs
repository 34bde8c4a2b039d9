/*
 * Drives enemies, the hero, enemy shots and pickups in a stepped scene and checks the results.
 * Each test builds objects through the SceneTest helpers and advances time with Host.Step. Trigger
 * callbacks are delivered by SendMessage rather than by physics, so the order of steps and
 * messages is what produces each asserted position, count or stored value. Tests that loop over
 * cases call Host.Reset first in each pass, so objects from the previous case do not carry over.
 * The hit points, damage and step counts asserted here fix the game's tuning, so changing them in
 * game code means changing them here too.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests : SceneTest
{
	/// <summary>
	/// Reads whether each of the audio sources named line0 to line4 is playing, in that order, so
	/// index i of the result is voice line i.
	/// </summary>
	static bool[] Speaking() => Enumerable.Range(0, 5).Select(i => GameObject.Find("line" + i).GetComponent<AudioSource>().isPlaying).ToArray();

	[Fact]
	public void TheHeroSpeaksItsVoiceLines()
	{
		PlayerControl hero = Hero();
		Host.Step(99);
		Assert.DoesNotContain(true, Speaking());
		Host.Step();
		hero.GameOver();
		hero.GameOk();
		Assert.Equal(new[] { true, true, true, false, false }, Speaking());
		hero.Fire(2);
		Assert.True(Speaking()[3]);
	}

	/// <summary>
	/// Sends the named trigger message once per step and advances the host after each one, so steps
	/// counts both callbacks and frames; enter and exit messages reuse it through the message
	/// argument.
	/// </summary>
	static void Stay(MonoBehaviour sight, Collider other, int steps, string message = "OnTriggerStay")
	{
		for (int i = 0; i < steps; i++) { sight.gameObject.SendMessage(message, other); Host.Step(); }
	}

	[Fact]
	public void AnEnemyChasesTheHeroInSightAimsAndFires()
	{
		PlayerControl hero = Hero();
		NpcControl robot = Enemy(NpcControl.NpcType.NPC_6, new Vector3(0, 0, 9.05f));
		robot.GunTower.transform.eulerAngles = new Vector3(0, 180, 0);
		NpcSeeCollider sight = robot.GetComponentInChildren<NpcSeeCollider>();
		// This bare Collider is the 'other' every trigger message below carries for the hero.
		Collider body = hero.gameObject.AddComponent<Collider>();
		Host.Step();
		// The hero is still untagged here, so three enter messages leave the robot at z 9.05 and
		// not running; the reaction begins only after the Player tag is set.
		Stay(sight, body, 3, "OnTriggerEnter");
		Assert.Equal((9.05f, false), (robot.transform.position.z, robot.GetRunning()));
		hero.tag = "Player";
		sight.gameObject.SendMessage("OnTriggerEnter", body);
		// One enter and twelve stay steps move the robot from z 9.05 to 7.95, 1.1 closer, and fire
		// exactly two shots.
		Stay(sight, body, 12);
		Assert.Equal(7.95f, robot.transform.position.z, 4);
		GameObject[] shots = Clones("Bullet_Npc(Clone)");
		// The two shots start at x 1.5 and 1, and the first travels at speed 7.
		Assert.Equal((2, 1.5f, 1f), (shots.Length, shots[0].transform.position.x, shots[1].transform.position.x));
		Assert.Equal(7f, shots[0].GetComponent<Rigidbody>().velocity.magnitude, 3);
		// With the hero moved to x 10, a single stay step turns the robot's yaw to 358.75, which
		// is 1.25 degrees below zero.
		hero.transform.position = new Vector3(10, 0, 0);
		Stay(sight, body, 1);
		Near(new Vector3(0, 358.75f, 0), robot.transform.eulerAngles);
		// Six exit steps clear the running flag, and the shot count stays at 2, so no shots are
		// fired after exit.
		Stay(sight, body, 6, "OnTriggerExit");
		Assert.Equal((false, 2), (robot.GetRunning(), Count("Bullet_Npc(Clone)")));
	}

	[Fact]
	public void EnemyHealthGrowsWithMapMissionAndRank()
	{
		// Each row is type, rank, map, mission and exact hit points. Damage of hp minus 1 leaves
		// the enemy alive and one more point kills it and retags it NPC_death; for example an
		// NPC_3 common on map 0, mission 2 dies at exactly 630.
		foreach (var (type, lev, map, miss, hp) in new[] {
			(NpcControl.NpcType.NPC_0, NpcControl.NpcLev.elite, 0, 0, 900), (NpcControl.NpcType.NPC_1, NpcControl.NpcLev.common, 1, 4, 980),
			(NpcControl.NpcType.NPC_3, NpcControl.NpcLev.common, 0, 2, 630), (NpcControl.NpcType.NPC_4, NpcControl.NpcLev.common, 2, 0, 1800) })
		{
			Host.Reset();
			// map_Id and miss_Id are set before the enemy is created and before the first Step, so
			// the enemy is set up with this case's values.
			Set(("map_Id", map), ("miss_Id", miss));
			Hero();
			NpcControl e = Enemy(type, Vector3.zero, lev);
			Host.Step();
			e.DecHP(hp - 1);
			Assert.True(e.GetHpHave());
			e.DecHP(1);
			Assert.Equal((false, "NPC_death"), (e.GetHpHave(), e.tag));
		}
		// For a boss on map 1, mission 3, 520 damage leaves the boss bar reading ×9 with segment 9
		// half filled.
		Set(("map_Id", 1), ("miss_Id", 3));
		NpcControl boss = Enemy(NpcControl.NpcType.NPC_5, Vector3.zero, NpcControl.NpcLev.boss);
		NpcHead head = BossBar();
		Host.Step();
		boss.DecHP(520);
		Assert.Equal(("×9", 0.5f), (TextOf("Bars"), head.hpLine[9].GetComponent<Image>().fillAmount));
	}

	[Fact]
	public void AKilledEnemyLeavesRuinsAndCoinsAndCountsTowardTheMission()
	{
		Set(("miss_Id", 1));
		GameObject camp = Obj("Camp");
		PlayerControl hero = Hero();
		GameDate game = MainCamera();
		// Both enemies sit under Camp, and the first step counts both in targer_Num_Need.
		NpcControl a = Enemy(NpcControl.NpcType.NPC_3, new Vector3(4, 0, 0)), b = Enemy(NpcControl.NpcType.NPC_3, Vector3.zero);
		(a.transform.parent, b.transform.parent) = (camp.transform, camp.transform);
		Host.Step();
		Assert.Equal(2, Get("targer_Num_Need"));
		hero.SetSee(true);
		a.DecHP(10000);
		// SetPlayerRotate toward +x, with sight on and an enemy just killed, leaves the hero at
		// yaw 30.
		hero.SetPlayerRotate(Vector3.right);
		Near(new Vector3(0, 30, 0), hero.transform.eulerAngles);
		Transform ruins = GameObject.Find("Ruins(Clone)").transform;
		// The ruins are placed under the dead enemy's parent at scale 1.1, while the enemy itself
		// is shrunk to zero scale.
		Assert.Equal((camp.transform, new Vector3(1.1f, 1.1f, 1.1f), Vector3.zero), (ruins.parent, ruins.localScale, a.transform.localScale));
		GameObject[] coins = Clones("Coin(Clone)");
		// Eight coins spawn under the camp, and the last is launched upward at 10.
		Assert.Equal((8, camp.transform, 10f), (coins.Length, coins[7].transform.parent, coins[7].GetComponent<Rigidbody>().velocity.y));
		Assert.Equal((1, 1, "NPC_death"), (Get("targer_Num"), Get("achiDate_0"), a.tag));
		// Dead enemies are removed within 100 steps while the ruins remain; the ruins are gone
		// within a further 50.
		Host.Step(100);
		Assert.Empty(GameObject.FindGameObjectsWithTag("NPC_death"));
		Assert.NotNull(GameObject.Find("Ruins(Clone)"));
		Host.Step(50);
		Assert.Null(GameObject.Find("Ruins(Clone)"));
		// These tests read a field of view of 60 as still playing and 59 as the mission won;
		// killing b, the second of the two needed kills, switches it after one step.
		Assert.Equal(60f, game.GetComponent<Camera>().fieldOfView);
		b.DecHP(10000);
		Host.Step();
		Assert.Equal(59f, game.GetComponent<Camera>().fieldOfView);
	}

	[Fact]
	public void OnlyTargetsCountInTheFirstMissionAndTheBossEndsTheLast()
	{
		// Each row gives mission, rank of e, whether e is a target, and whether the kills win. In
		// mission 0 the needed count equals the enemies flagged targerIf, so killing only an
		// untargeted e does not win. In mission 6 the count is 0 and killing a boss wins.
		foreach (var (miss, lev, target, wins) in new[] { (0, NpcControl.NpcLev.common, false, false), (0, NpcControl.NpcLev.common, true, true), (6, NpcControl.NpcLev.boss, false, true) })
		{
			Host.Reset();
			Set(("miss_Id", miss));
			Hero();
			GameDate game = MainCamera();
			Enemy(NpcControl.NpcType.NPC_0, Vector3.zero).targerIf = true;
			NpcControl e = Enemy(NpcControl.NpcType.NPC_0, Vector3.zero, lev);
			e.targerIf = target;
			BossBar();
			Host.Step();
			Assert.Equal(miss == 0 ? (target ? 2 : 1) : 0, Get("targer_Num_Need"));
			e.DecHP(100000);
			// When e is a target, the other flagged enemy must die as well; it is found by its
			// NPC_0 tag because e now carries NPC_death.
			if (target) GameObject.FindGameObjectWithTag("NPC_0").GetComponent<NpcControl>().DecHP(100000);
			Host.Step();
			Assert.Equal(wins ? 59f : 60f, game.GetComponent<Camera>().fieldOfView);
		}
	}

	[Fact]
	public void EnemyShotsHurtThePlayerByTypeAndOnlyMarkEverythingElse()
	{
		// Hero defence 20 on map 2, mission 1 are the settings the damage table is measured
		// against.
		Set(("map_Id", 2), ("miss_Id", 1), ("hero_0_Dp", 20));
		PlayerControl hero = Hero();
		HpLine(MainCamera());
		Collider body = hero.gameObject.AddComponent<Collider>();
		Host.Step();
		// Expected hit-point loss per shot type at these settings; for example Bullet_Npc_4 costs
		// 38.
		var damage = new[] { (BulletNpcControl.BulletType.Bullet_Npc_1, 3), (BulletNpcControl.BulletType.Bullet_Npc_3, 36), (BulletNpcControl.BulletType.Bullet_Npc_4, 38), (BulletNpcControl.BulletType.Bullet_Npc_5, 36), (BulletNpcControl.BulletType.Bullet_Npc_6, 3) };
		// Makes a fresh shot of the given type, with Blow as its hit effect, and steps once before
		// it is used.
		BulletNpcControl Shot(BulletNpcControl.BulletType type)
		{
			var s = Add<BulletNpcControl>("EnemyShot");
			(s.bulletType, s.blowPart) = (type, Prefab("Blow"));
			Host.Step();
			return s;
		}
		foreach (var (type, ap) in damage)
		{
			int before = Get("hero_Hp");
			Shot(type).gameObject.SendMessage("OnTriggerEnter", body);
			Assert.Equal(ap, before - Get("hero_Hp"));
		}
		// The hit effect is parented to the hero, and each shot object is gone after the next
		// step.
		Assert.Equal(hero.transform, GameObject.Find("Blow(Clone)").transform.parent);
		Host.Step();
		Assert.Null(GameObject.Find("EnemyShot"));
		// Shots hitting Ground, a SuperTank or a wall under a FangZi house change no hit points
		// but still leave a Blow effect.
		foreach (Collider other in new[] { Add<Collider>("Ground", null, "Ground"), Add<Collider>("Tank", null, "SuperTank"), Add<Collider>("Wall", Obj("House", null, "FangZi")) })
			Shot(BulletNpcControl.BulletType.Bullet_Npc_4).gameObject.SendMessage("OnTriggerEnter", other);
		Host.Step();
		// hero_Hp stays 334 after the last player hit, and the 8 Blow effects are five from player
		// hits plus three from the other targets.
		Assert.Equal((334, 8, null), (Get("hero_Hp"), Count("Blow(Clone)"), GameObject.Find("EnemyShot")));
	}

	[Fact]
	public void TheHeroLocksTheFirstEnemyInSightAndPullsCoins()
	{
		PlayerControl hero = Hero();
		PlayerSeeCollider sight = hero.GetComponentInChildren<PlayerSeeCollider>();
		Collider tank = Add<Collider>("Tank", null, "NPC_4"), truck = Add<Collider>("Truck", null, "NPC_0");
		tank.transform.position = new Vector3(10, 0, 0);
		var coin = Add<PropControl>("Coin", null, "Prop_coin");
		coin.transform.position = new Vector3(7, 0, 0);
		Host.Step();
		// With autoEat off, a stay message from the sight leaves the coin at x 7.
		sight.gameObject.SendMessage("OnTriggerStay", coin.gameObject.AddComponent<Collider>());
		Assert.Equal(new Vector3(7, 0, 0), coin.transform.position);
		coin.autoEat = true;
		// One stay pass locks the tank, the first enemy seen, by retagging it seeNpc, leaves the
		// truck's NPC_0 tag alone, and pulls the coin one unit from x 7 to 6.
		foreach (Collider c in new[] { tank, truck, coin.GetComponent<Collider>() }) sight.gameObject.SendMessage("OnTriggerStay", c);
		Assert.Equal(("seeNpc", "NPC_0", new Vector3(6, 0, 0)), (tank.tag, truck.tag, coin.transform.position));
		// Two steps with the tank locked turn the hero to yaw 60.
		Host.Step(2);
		Near(new Vector3(0, 60, 0), hero.transform.eulerAngles);
		// An exit from the unlocked truck changes nothing, while the tank's exit restores its
		// NPC_4 tag, and the yaw stays at 60 after release.
		sight.gameObject.SendMessage("OnTriggerExit", truck);
		sight.gameObject.SendMessage("OnTriggerExit", tank);
		Host.Step();
		Assert.Equal("NPC_4", tank.tag);
		Near(new Vector3(0, 60, 0), hero.transform.eulerAngles);
		// SetPlayerRotate(Vector3.back) then sets yaw 90.
		hero.SetPlayerRotate(Vector3.back);
		Near(new Vector3(0, 90, 0), hero.transform.eulerAngles);
	}

	[Fact]
	public void PickupsFillTheButtonsOnceAndTheTargetCratesWinTheCrateMission()
	{
		Set(("map_Id", 1), ("miss_Id", 2));
		PlayerControl hero = Hero();
		GameDate game = MainCamera();
		// Buttons 1 to 3 give the text labels fireNum1 to fireNum3 that the pickups fill.
		Button(1, FireButton.ButtonName.hp, 0, 0);
		Button(2, FireButton.ButtonName.bomb, 0, 0);
		Button(3, FireButton.ButtonName.rocket, 0, 0);
		var touch = Add<PlayerTouchCollider>("Touch", hero.gameObject);
		(touch.boxPart, touch.boxPartCoin) = (Prefab("BoxPart"), Prefab("CoinPart"));
		Collider Crate(string tag) => Add<PropControl>("Crate" + tag, null, tag).gameObject.AddComponent<Collider>();
		Collider medkit = Crate("Prop_1"), rockets = Crate("Prop_3"), coin = Crate("Prop_coin"), target1 = Crate("Prop_2"), target2 = Crate("Prop_2");
		coin.gameObject.AddComponent<Rigidbody>();
		Host.Step();
		// With map 1, mission 2, the two Prop_2 crates are counted as needed.
		Assert.Equal(2, Get("getBox_Num_Need"));
		// The second touch of the same medkit adds nothing, so fireNum1 reads 1; the coin adds 2
		// to gameCoin and target1 brings getBox_Num_ to 1.
		foreach (Collider c in new[] { medkit, medkit, rockets, coin, target1 }) touch.gameObject.SendMessage("OnTriggerEnter", c);
		Assert.Equal(("1", "2", "1", 2, 1), (TextOf("fireNum1"), TextOf("fireNum2"), TextOf("fireNum3"), Get("gameCoin"), Get("getBox_Num_")));
		// A touched crate is flattened to x scale 0 at once and destroyed later.
		Assert.Equal(0f, medkit.transform.localScale.x);
		// The crate still exists after 74 steps and is gone after the 75th; with only one target
		// taken, the view stays at 60.
		Host.Step(74);
		Assert.NotNull(GameObject.Find("CrateProp_1"));
		Host.Step();
		Assert.Equal((null, 60f), (GameObject.Find("CrateProp_1"), game.GetComponent<Camera>().fieldOfView));
		// Touching the second target crate completes the count, and the next step switches the
		// view to the winning 59.
		touch.gameObject.SendMessage("OnTriggerEnter", target2);
		Host.Step();
		Assert.Equal(59f, game.GetComponent<Camera>().fieldOfView);
	}

	[Fact]
	public void CoinsBecomePullableAfterFiftySteps()
	{
		// A coin keeps autoEat off and mass 1 through 49 steps; on step 50 autoEat turns on and
		// its mass drops to 0.1.
		var coin = Add<Rigidbody>("Coin", null, "Prop_coin").gameObject.AddComponent<PropControl>();
		Host.Step(49);
		Assert.Equal((false, 1f), (coin.autoEat, coin.GetComponent<Rigidbody>().mass));
		Host.Step();
		Assert.Equal((true, 0.1f), (coin.autoEat, coin.GetComponent<Rigidbody>().mass));
	}
}
