/*
 * Scene tests for the player's controls and weapons: the touch joystick, keyboard movement, hero
 * movement and shots, super mode, the gun, medkit, grenade, rocket and super buttons, gun choice,
 * bullet hits and a few small helper scripts. Each test seeds stored values with Set, builds the
 * button or object under test, then drives it with fingers, key presses or button presses and
 * advances with Host.Step, one fiftieth of a second per step. Counts of ammo and items are read
 * both from stored values and from button labels. Several results, such as fire rates and
 * cooldowns, are only visible as the step at which something first changes, so the step counts in
 * these tests are exact.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ControlsTests : SceneTest
{
	/// <summary>
	/// The hero's per-step movement with hero_0_Sp at 10; three steps of running move it 3 × 0.18 =
	/// 0.54.
	/// </summary>
	static float Speed => 0.18f;

	[Fact]
	public void TheJoystickTakesOneFingerAndRunsTheHero()
	{
		Set(("hero_0_Sp", 10));
		PlayerControl hero = Hero();
		GameObject kuang = Obj("CrossKuang");
		kuang.transform.position = new Vector3(100, 100, 0);
		var stick = Add<CrossMove>("Cross", kuang);
		Host.Step();
		// Only the first finger drives the joystick; the second finger is ignored.
		Host.SetTouches(Finger(0, 150, 100), Finger(1, 600, 100));
		// On touch-down the joystick frame jumps to the finger.
		Host.Step();
		Assert.Equal(new Vector3(150, 100, 0), kuang.transform.position);
		// A 30-pixel drag moves the knob but stays under the movement threshold: the hero neither
		// moves nor plays its run animation.
		Host.SetTouches(Finger(0, 180, 100, TouchPhase.Moved), Finger(1, 900, 100, TouchPhase.Moved));
		Host.Step();
		Assert.Equal((new Vector3(30, 0, 0), Vector3.zero, false), (stick.transform.localPosition, hero.transform.position, hero.GetComponent<Animator>().GetBool("run")));
		// A 200-pixel drag upward pins the knob at 80 pixels and runs the hero forward along z at
		// one Speed per step.
		Host.SetTouches(Finger(0, 150, 300, TouchPhase.Moved));
		Host.Step(3);
		Assert.Equal((new Vector3(0, 80, 0), new Vector3(0, 0, 3 * Speed)), (stick.transform.localPosition, hero.transform.position));
		Assert.True(hero.GetComponent<Animator>().GetBool("run"));
		// Dragging to the right turns the hero to face 90°.
		Host.SetTouches(Finger(0, 300, 100, TouchPhase.Moved));
		Host.Step(3);
		Near(new Vector3(0, 90, 0), hero.transform.eulerAngles);
		// With Time.timeScale at 0.9 the hero does not advance this step; only x from the three
		// steps of running has changed.
		Time.timeScale = 0.9f;
		Host.Step();
		Assert.Equal(new Vector3(3 * Speed, 0, 3 * Speed), hero.transform.position);
		Time.timeScale = 1;
		// A finger 300 pixels from the frame drops the knob back to centre and stops the hero.
		Host.SetTouches(Finger(0, 450, 100, TouchPhase.Moved));
		Host.Step(2);
		Assert.Equal((Vector3.zero, new Vector3(3 * Speed, 0, 3 * Speed)), (stick.transform.localPosition, hero.transform.position));
		// Lifting the finger returns the frame to its home position (−490, −210).
		Host.SetTouches(Finger(0, 450, 100, TouchPhase.Ended));
		Host.Step();
		Assert.Equal(new Vector3(-490, -210, 0), kuang.transform.localPosition);
		Host.SetTouches(Finger(0, -480, -210));
		Host.Step();
		Host.SetTouches(Finger(0, -480, -10, TouchPhase.Moved));
		Host.Step();
		Vector3 at = hero.transform.position;
		// Losing every touch stops the hero, clears its run animation and sends the frame home.
		Host.SetTouches();
		Host.Step(2);
		Assert.Equal((at, false, new Vector3(-490, -210, 0)), (hero.transform.position, hero.GetComponent<Animator>().GetBool("run"), kuang.transform.localPosition));
		// In guide mode the joystick no longer follows a new touch.
		stick.SetGuideIf(true);
		Host.SetTouches(Finger(0, -480, -210));
		Host.Step();
		Assert.Equal(new Vector3(-490, -210, 0), kuang.transform.localPosition);
	}

	[Fact]
	public void KeysMoveTheBodyTurnItAndJump()
	{
		// A Rigidbody body with a camera placed 8 units up.
		var body = Add<Rigidbody>("Body").gameObject.AddComponent<PlayerAndCameraMove>();
		body.camear = Obj("Camera").transform;
		body.camear.position = new Vector3(0, 8, 0);
		Host.Step();
		// Holding D for two steps moves the body 0.2 along x, turns it to 60° and keeps the camera
		// at body + (0, 8, −13).
		Host.KeyDown(KeyCode.D);
		Host.Step(2);
		Host.KeyUp(KeyCode.D);
		Assert.Equal((new Vector3(0.2f, 0, 0), new Vector3(0.2f, 8, -13)), (body.transform.position, body.camear.position));
		Near(new Vector3(0, 60, 0), body.transform.eulerAngles);
		// After these forward-flag calls and one step with W held, the body ends at x 0.1.
		body.SetForwordTrue(1);
		Host.Step();
		body.SetForword(1, false);
		body.SetForwordTrue(2);
		Host.Step();
		body.SetForwordFalse(2);
		Host.KeyDown(KeyCode.W);
		Host.Step();
		Assert.Equal(new Vector3(0.1f, 0, 0), body.transform.position);
		// Space gives the body an upward velocity of 300.
		Host.KeyDown(KeyCode.Space);
		Host.Step(2);
		Assert.Equal(300, body.GetComponent<Rigidbody>().velocity.y);
		// Space pressed again from 2 units up still leaves the vertical velocity at 300.
		body.transform.position = new Vector3(0, 2, 0);
		Host.KeyDown(KeyCode.Space);
		Host.Step();
		Assert.Equal(300, body.GetComponent<Rigidbody>().velocity.y);
	}

	static GameObject Spawned(string name) => GameObject.Find(name + "(Clone)");

	[Fact]
	public void TheHeroMovesShootsAndSwitchesModels()
	{
		// High levels on slots 0, 2 and 3 set the shot speeds and spread checked below.
		Set(("hero_0_Sp", 10), ("equipLev_0", 10), ("equipLev_2", 5), ("equipLev_3", 5));
		PlayerControl hero = Hero();
		Host.Step();
		// One movement call moves the hero one Speed along the input.
		hero.SetPlayerPosition(new Vector3(1, 0, 0));
		Near(new Vector3(Speed, 0, 0), hero.transform.position);
		// The bullet spawns at the hero plus (0.3, 1.4, 1.3) with speed 5, mostly along z, with a
		// spread that keeps z above 4.5.
		hero.Fire(0);
		GameObject shot = Spawned("Bullet");
		Assert.Equal(new Vector3(Speed + 0.3f, 1.4f, 1.3f), shot.transform.position);
		Assert.Equal(5f, shot.GetComponent<Rigidbody>().velocity.magnitude, 3);
		Assert.True(shot.GetComponent<Rigidbody>().velocity.z > 4.5f);
		// Slot 2 throws a bomb with (0, 8.1, 18), slot 3 fires a rocket straight along z at 40,
		// and slot 4 fires a speed-4 shot.
		hero.Fire(2);
		hero.Fire(3);
		hero.Fire(4);
		Assert.Equal((new Vector3(0, 8.1f, 18), new Vector3(0, 0, 40)), (Spawned("Bomb").GetComponent<Rigidbody>().velocity, Spawned("BigBullet").GetComponent<Rigidbody>().velocity));
		Assert.Equal(4f, Spawned("Bullet_1").GetComponent<Rigidbody>().velocity.magnitude, 3);
		Assert.True(GameObject.Find("line3").GetComponent<AudioSource>().isPlaying);
		// A bullet lives for 13 steps: still present after 12, gone after 13.
		Host.Step(12);
		Assert.NotNull(Spawned("Bullet"));
		Host.Step();
		Assert.Null(Spawned("Bullet"));
		Renderer gun = hero.Gun.GetComponent<Renderer>(), rocket = hero.Rocket.GetComponent<Renderer>();
		// Each animation index decides which model shows: the gun for 0 and 1, the rocket for 3,
		// neither for 2 or 5.
		foreach (var (index, gunShown, rocketShown) in new[] { (3, false, true), (1, true, false), (2, false, false), (0, true, false), (5, false, false) })
		{
			hero.SetAnimater(index);
			Assert.Equal((index, gunShown, rocketShown), (hero.GetComponent<Animator>().GetInteger("index"), gun.enabled, rocket.enabled));
		}
		// Once the game is over the hero ignores animation changes, movement and firing: the index
		// stays 5, it does not move and no rocket is added.
		hero.gameOkOrOver = true;
		hero.SetAnimater(3);
		hero.SetPlayerPosition(new Vector3(1, 0, 0));
		hero.Fire(3);
		Assert.Equal((5, 1), (hero.GetComponent<Animator>().GetInteger("index"), Count("BigBullet(Clone)")));
		Assert.Equal(Speed, hero.transform.position.x, 4);
	}

	/// <summary>
	/// Builds the super-mode panel objects and a super fire button parked off screen at (2000,
	/// 2000), wired to gun 1.
	/// </summary>
	static FireButton SuperUi()
	{
		Obj("FirePanel");
		Obj("RadarSuper");
		Obj("ImageSuperStar");
		Obj("fireNumS");
		FireButton gun = Button(5, FireButton.ButtonName.super, 2000, 2000);
		(gun.name, gun.gunId) = ("SuperfireButton", 1);
		return gun;
	}

	[Fact]
	public void SuperModeShowsTheTankForFifteenHundredStepsAndItsGunFires()
	{
		// Rocket level 5 for the super tank's gun.
		Set(("equipLev_3", 5));
		PlayerControl hero = Hero();
		FireButton superGun = SuperUi();
		// The rocket prefab is playing and has gravity off, so the test can tell the spawned
		// rocket's settings are not copied from the prefab.
		hero.BigBullet.GetComponent<AudioSource>().Play();
		hero.BigBullet.GetComponent<Rigidbody>().useGravity = false;
		Host.Step();
		// Super mode shows the tank, raises the hero camera above the main one (depth 3), parks
		// the normal fire panel at x 1500 and brings the super button on screen.
		hero.setSuperMode(true);
		Assert.Equal((true, 3f, new Vector3(0, 4.68f, -5.43f)), (hero.superTank.activeSelf, hero.heroCamera.GetComponent<Camera>().depth, hero.heroCamera.transform.localPosition));
		Assert.Equal((new Vector3(1500, -210, 0), new Vector3(1112, -421, 0), 1f), (GameObject.Find("FirePanel").transform.localPosition, superGun.transform.localPosition, GameObject.Find("RadarSuper").transform.localScale.x));
		// In super mode the hero moves only along z, by 0.1275 per call, with the x part of the
		// input ignored.
		hero.SetPlayerPosition(new Vector3(1, 0, 1));
		Near(new Vector3(0, 0, 0.1275f), hero.transform.position);
		// The super gun fires on its fifth step held: a rocket along z at 72 with gravity on and
		// its sound not yet playing.
		Host.Press(superGun.gameObject);
		Host.Step(5);
		Rigidbody rocket = Spawned("BigBullet").GetComponent<Rigidbody>();
		Assert.Equal((new Vector3(0, 0, 72), true, false), (rocket.velocity, rocket.useGravity, rocket.GetComponent<AudioSource>().isPlaying));
		// Ten more steps bring a second rocket.
		Host.Step(10);
		Assert.Equal(2, Count("BigBullet(Clone)"));
		// Super mode lasts 1500 steps, 30 seconds, after setSuperMode: still on after 1499, off
		// after 1500.
		Host.Step(1484);
		Assert.True(hero.superTank.activeSelf);
		Host.Step();
		// Leaving super mode lowers the hero camera to depth −2 and returns the fire panel to
		// (490, −210).
		Assert.Equal((false, -2f, new Vector3(490, -210, 0)), (hero.superTank.activeSelf, hero.heroCamera.GetComponent<Camera>().depth, GameObject.Find("FirePanel").transform.localPosition));
		Assert.Equal((new Vector3(2000, 2000, 0), 0f, 0f), (superGun.transform.localPosition, superGun.transform.localScale.x, GameObject.Find("ImageSuperStar").transform.localScale.x));
		// A fresh super mode with seeing on tests how the gun tower turns.
		hero.setSuperMode(true);
		hero.SetSee(true);
		hero.superTankGunTower.transform.eulerAngles = new Vector3(0, 350, 0);
		// The target direction is yaw 10° (sine and cosine of 10°); the tower at 350° turns only
		// 1° to 351°, taking the short way across 0.
		hero.SetPlayerSeeingRotate(new Vector3(0.1736f, 0, 0.9848f));
		Near(new Vector3(0, 351, 0), hero.superTankGunTower.transform.eulerAngles);
	}

	/// <summary>The hero and its gun button, with the reload bar and ammo panel prefabs.</summary>
	static FireButton Gun()
	{
		Hero();
		FireButton gun = Button(0, FireButton.ButtonName.gun, 0, 0);
		(gun.objReset, gun.objBuy) = (Prefab("ResetBar"), Prefab("BuyBulletsPanel"));
		return gun;
	}

	[Fact]
	public void TheGunLoadsAMagazineShootsEverySixStepsAndReloads()
	{
		// 250 rounds split as 50 loaded and 200 spare.
		Set(("equipNum_0", 250));
		FireButton gun = Gun();
		Host.Step();
		Assert.Equal("50/200", TextOf("fireNum0"));
		// Holding fire for 10 steps fires two rounds, one every six steps; each round is taken
		// from fireNum_0 and equipNum_0 together.
		Host.Press(gun.gameObject);
		Host.Step(10);
		Assert.Equal(("48/200", 248, 248), (TextOf("fireNum0"), Get("fireNum_0"), Get("equipNum_0")));
		Assert.NotNull(Spawned("Bullet"));
		Host.Release(gun.gameObject);
		// This GiveBullets call leaves the label unchanged.
		gun.GiveBullets(20000);
		Assert.Equal("48/200", TextOf("fireNum0"));
		Host.Reset();
		// 102 rounds split as 2 loaded and 100 spare.
		Set(("equipNum_0", 102));
		gun = Gun();
		Host.Step();
		Assert.Equal("2/100", TextOf("fireNum0"));
		Host.Press(gun.gameObject);
		Host.Step(10);
		// An empty magazine spawns the reload bar under the gun button at (−560, 85).
		Assert.Equal((gun.transform, new Vector3(-560, 85, 0)), (Spawned("ResetBar").transform.parent, Spawned("ResetBar").transform.localPosition));
		// Reloading takes 100 steps: the magazine still reads 0 after 109 steps, and is full after
		// 110.
		Host.Step(99);
		Assert.Equal("0/100", TextOf("fireNum0"));
		Host.Step();
		Assert.Equal("100/0", TextOf("fireNum0"));
		// Firing the whole 100 runs the gun dry: the count and equipNum_0 reach 0, and exactly one
		// buy-ammo panel appears.
		Host.Press(gun.gameObject);
		Host.Step(600);
		Assert.Equal(("0/0", 0), (TextOf("fireNum0"), Get("equipNum_0")));
		Assert.NotNull(Spawned("BuyBulletsPanel"));
		Assert.Equal(1, Count("BuyBulletsPanel(Clone)"));
		// Adding 150 rounds to an empty gun loads 50 and keeps 100 spare.
		gun.GiveBullets(150);
		Assert.Equal("50/100", TextOf("fireNum0"));
		// A total of 100000 rounds or more shows a fixed label in place of the spare count.
		gun.GiveBullets(100000);
		Assert.Equal("50/无限", TextOf("fireNum0"));
	}

	[Fact]
	public void UnlimitedAmmoKeepsItsSpares()
	{
		// 100000 rounds counts as unlimited spares.
		Set(("equipNum_0", 100000));
		FireButton gun = Gun();
		Host.Step();
		Assert.Equal("100/无限", TextOf("fireNum0"));
		Host.Press(gun.gameObject);
		// A full magazine of 100 empties in 600 steps; stored ammo drops by those 100 to 99900,
		// and the spares label stays fixed.
		Host.Step(610);
		Assert.Equal(("0/无限", 99900), (TextOf("fireNum0"), Get("equipNum_0")));
		// The following reload refills the magazine to 100.
		Host.Step(100);
		Assert.Equal("100/无限", TextOf("fireNum0"));
	}

	[Fact]
	public void TheMedkitHealsOncePerSecondWhileHurt()
	{
		// Two medkits and a hero with hero_0_Dp at 20.
		Set(("equipNum_1", 2), ("hero_0_Dp", 20));
		Hero();
		HpLineScript hp = HpLine(MainCamera());
		FireButton kit = Button(1, FireButton.ButtonName.hp, 500, 500);
		Host.Step();
		// 200 damage leaves 250 of 450 hp.
		hp.Hit(200);
		// A touch at x 560 is outside the medkit button and does nothing.
		Host.SetTouches(Finger(0, 560, 500));
		Host.Step(3);
		Assert.Equal(("2", 250), (TextOf("fireNum1"), Get("hero_Hp")));
		// A touch on the button heals at once by 45 hp, a tenth of 450, uses a medkit and sets
		// achiDate_1.
		Host.SetTouches(Finger(0, 540, 500));
		Host.Step(2);
		Assert.Equal(("1", 295, 1), (TextOf("fireNum1"), Get("hero_Hp"), Get("achiDate_1")));
		Assert.True(kit.GetComponent<AudioSource>().isPlaying);
		// The cooldown overlay refills from empty over 50 steps, so one step after use it reads
		// 0.98.
		Assert.Equal(0.98f, kit.cdImage.GetComponent<Image>().fillAmount, 3);
		Host.SetTouches(Finger(0, 540, 500, TouchPhase.Stationary));
		// Holding the finger heals again only once the 50-step cooldown ends, on step 50.
		Host.Step(49);
		Assert.Equal(295, Get("hero_Hp"));
		Host.Step();
		Assert.Equal((340, "0"), (Get("hero_Hp"), TextOf("fireNum1")));
		// Medkit stock is capped at 999.
		kit.AddFireNum(1500);
		Assert.Equal((999, "999"), (Get("fireNum_1"), TextOf("fireNum1")));
		// While gamePauseIf is 1, touching the button does not heal.
		Set(("gamePauseIf", 1));
		Host.SetTouches(Finger(0, 540, 500, TouchPhase.Ended));
		Host.Step();
		hp.Hit(100);
		Host.SetTouches(Finger(1, 540, 500));
		Host.Step(60);
		Assert.Equal(240, Get("hero_Hp"));
	}

	[Fact]
	public void TheGrenadeThrowsOnItsTwelfthStepAndCannotBeCancelled()
	{
		// Two grenades at level 5.
		Set(("equipNum_2", 2), ("equipLev_2", 5));
		PlayerControl hero = Hero();
		FireButton bomb = Button(2, FireButton.ButtonName.bomb, 0, 0);
		Host.Step();
		// Pressing starts the throw animation (index 2).
		Host.Press(bomb.gameObject);
		Host.Step(2);
		Assert.Equal(2, hero.GetComponent<Animator>().GetInteger("index"));
		Host.Step(8);
		// Releasing after 10 steps cannot cancel it: the grenade leaves on step 12 with velocity
		// (0, 8.1, 18), one grenade is used and achiDate_2 is set.
		Host.Release(bomb.gameObject);
		Host.Step(3);
		Assert.Equal(("1", 1, 1), (TextOf("fireNum2"), Get("fireNum_2"), Get("achiDate_2")));
		Assert.Equal(new Vector3(0, 8.1f, 18), Spawned("Bomb").GetComponent<Rigidbody>().velocity);
		// One step after the throw the cooldown overlay reads 0.88.
		Assert.Equal(0.88f, bomb.cdImage.GetComponent<Image>().fillAmount, 3);
		Host.Step(13);
		Assert.Equal(0, hero.GetComponent<Animator>().GetInteger("index"));
		// A press during the cooldown throws nothing.
		Host.Press(bomb.gameObject);
		Host.Step(40);
		Assert.Equal("1", TextOf("fireNum2"));
	}

	[Fact]
	public void TheRocketAimsThroughTheHeroCameraAndLocksTheOtherButtons()
	{
		// Three rockets and three grenades.
		Set(("equipNum_3", 3), ("equipNum_2", 3));
		PlayerControl hero = Hero();
		FireButton rocket = Button(3, FireButton.ButtonName.rocket, 0, 0);
		Button(2, FireButton.ButtonName.bomb, 300, 0);
		Host.Step();
		// Holding the rocket button switches to the hero camera (depth 0), sets rocketIng and
		// plays the rocket animation (index 3).
		Host.SetTouches(Finger(0, 0, 60));
		Host.Step(10);
		Host.SetTouches(Finger(0, 0, 40));
		Host.Step(2);
		Assert.Equal((0f, 1, 3), (hero.heroCamera.GetComponent<Camera>().depth, Get("rocketIng"), hero.GetComponent<Animator>().GetInteger("index")));
		// Releasing fires the rocket; the simultaneous touch on the grenade button is ignored
		// while the rocket is active.
		Host.SetTouches(Finger(0, 0, 40, TouchPhase.Ended), Finger(1, 300, 0));
		Host.Step(5);
		Assert.Equal(("2", 1, "3"), (TextOf("fireNum3"), Get("achiDate_3"), TextOf("fireNum2")));
		Assert.NotNull(Spawned("BigBullet"));
		Host.SetTouches();
		// 69 steps after the shot the hero camera drops back to −2, but rocketIng is still set.
		Host.Step(64);
		Assert.Equal((-2f, 1), (hero.heroCamera.GetComponent<Camera>().depth, Get("rocketIng")));
		// One step later rocketIng clears and the animation returns to 0.
		Host.Step();
		Assert.Equal((0, 0), (Get("rocketIng"), hero.GetComponent<Animator>().GetInteger("index")));
	}

	[Fact]
	public void TheSuperButtonStartsSuperModeWhenChargedOrForTenDiamonds()
	{
		// With missDate_0_0 at 1 the super button starts out ready; five diamonds is too few to
		// buy a start.
		Set(("missDate_0_0", 1), ("diamand_0", 5));
		PlayerControl hero = Hero();
		SuperUi();
		FireButton super = Button(4, FireButton.ButtonName.super, 0, 0);
		super.objBuy = Prefab("BuyDia20");
		Host.Step();
		// A charged press starts super mode and hides the charge marker.
		Host.Press(super.gameObject);
		Host.Step();
		Host.Release(super.gameObject);
		Assert.Equal((true, 0f), (hero.superTank.activeSelf, GameObject.Find("fireNumS").transform.localScale.x));
		// The marker shows again once the button has recharged within 1750 steps.
		Host.Step(1750);
		Assert.Equal(1f, GameObject.Find("fireNumS").transform.localScale.x);
		// Holding the button for 500 steps when super mode cannot start opens the buy-diamond
		// board, on step 500 and not before.
		Host.Press(super.gameObject);
		Host.Step(499);
		Assert.Null(Spawned("BuyDia20"));
		Host.Step();
		Assert.NotNull(Spawned("BuyDia20"));
		// Pressing while the board is open does not open a second one.
		Host.Press(super.gameObject);
		Host.Step(5);
		Assert.Equal(1, Count("BuyDia20(Clone)"));
		// With diamand_1 at 10 a press pays ten diamonds and starts super mode; Diamonds reads 5
		// afterward.
		Set(("diamand_1", 10));
		Host.Press(super.gameObject);
		Host.Step();
		Assert.Equal((5, 0f), (Diamonds, GameObject.Find("fireNumS").transform.localScale.x));
	}

	[Fact]
	public void ChoosingAGunFoldsThePanelAndArmsTheFireButton()
	{
		Hero();
		// The gun picker with its drop-down panel, current-gun image and the main fire button.
		var change = Add<ChangeGun>("Guns");
		(change.choosePanel, change.gunNow, change.fireButton0) = (Obj("Drop"), Add<Image>("GunNow").gameObject, Button(0, FireButton.ButtonName.gun, 0, 0).gameObject);
		change.gunSprite = new[] { new Sprite(), new Sprite() };
		// Picking gun 1 sets both the shown sprite and the fire button's gunId.
		change.SetGun(1);
		Assert.Equal((change.gunSprite[1], 1), (change.gunNow.GetComponent<Image>().sprite, change.fireButton0.GetComponent<FireButton>().gunId));
		// The panel slides 36 pixels a step: −324 after 9 steps and −360, where it stops, after
		// 10.
		Host.Step(9);
		Assert.Equal(-324, change.choosePanel.transform.localPosition.y);
		Host.Step(2);
		Assert.Equal(-360, change.choosePanel.transform.localPosition.y);
		// movePanel slides it back to y 0 within 12 steps.
		change.movePanel();
		Host.Step(12);
		Assert.Equal(0, change.choosePanel.transform.localPosition.y);
	}

	/// <summary>
	/// Builds a player shot of the given type with two blast prefabs attached.
	/// </summary>
	static BulletControl PlayerShot(BulletControl.BulletType type)
	{
		var b = Add<BulletControl>("Shot" + type);
		(b.bulletType, b.blowPart, b.blowPart2) = (type, Prefab("Blow"), Prefab("Blast"));
		return b;
	}

	[Fact]
	public void PlayerShotsHurtTheLockedEnemyByTypeAndLevel()
	{
		// Attack 10 and one level per weapon type set the damage each shot does to the boss.
		Set(("hero_App", 10), ("equipLev_0", 5), ("equipLev_2", 1), ("equipLev_3", 2));
		Hero();
		NpcControl boss = Enemy(NpcControl.NpcType.NPC_0, Vector3.zero, NpcControl.NpcLev.boss);
		NpcHead head = BossBar();
		Host.Step();
		boss.tag = "seeNpc";
		Collider target = boss.gameObject.AddComponent<Collider>();
		float Fill(int i) => head.hpLine[i].GetComponent<Image>().fillAmount;
		// The expected bar index and fill after each of the four shots, damage piling up on the
		// same boss.
		var expected = new[] { (9, 0.95f), (9, 0.62f), (8, 0.9f), (8, 0.8633f) };
		var types = new[] { BulletControl.BulletType.Bullet_0, BulletControl.BulletType.Bomb, BulletControl.BulletType.Bullet_1, BulletControl.BulletType.Bullet_fire };
		for (int i = 0; i < 4; i++)
		{
			GameObject shot = PlayerShot(types[i]).gameObject;
			// Each shot touches the boss twice; the bar numbers show the total it does.
			shot.SendMessage("OnTriggerStay", target);
			shot.SendMessage("OnTriggerStay", target);
			Assert.Equal(expected[i].Item2, Fill(expected[i].Item1), 3);
		}
		// After one step the first shot has been removed; every hit leaves a small blast, and only
		// the bomb leaves the big one.
		Host.Step();
		Assert.Null(GameObject.Find("ShotBullet_0"));
		Assert.Equal((4, 1), (Count("Blow(Clone)"), Count("Blast(Clone)")));
	}

	[Fact]
	public void ShotsOnGroundAndHousesOnlyLeaveEffects()
	{
		// A collider tagged Ground, and a wall whose parent is tagged FangZi.
		Collider ground = Add<Collider>("Ground", null, "Ground"), wall = Add<Collider>("Wall", Obj("House", null, "FangZi"));
		// A bomb on the ground leaves both blast effects, then is removed on the next step.
		PlayerShot(BulletControl.BulletType.Bomb).gameObject.SendMessage("OnTriggerStay", ground);
		Assert.Equal((true, true), (Spawned("Blow") != null, Spawned("Blast") != null));
		Host.Step();
		Assert.Null(GameObject.Find("ShotBomb"));
		// A fire shot on a house leaves only a small blast, at three times scale.
		PlayerShot(BulletControl.BulletType.Bullet_fire).gameObject.SendMessage("OnTriggerStay", wall);
		Assert.Equal(new Vector3(3, 3, 3), Clones("Blow(Clone)").Last().transform.localScale);
		// A shot that hits nothing removes itself within 14 steps.
		PlayerShot(BulletControl.BulletType.Bullet_1);
		GoneAfter("ShotBullet_1", 14);
	}

	[Fact]
	public void ClickToFireSpawnsAMovingShotAheadOfThePlayer()
	{
		// A click-to-fire button aimed by a player object at (1, 0, 0) facing +x.
		var go = Add<BulletGo>("FireButton");
		go.bullet = Shot("Bullet");
		go.player = Obj("Player").transform;
		go.player.position = new Vector3(1, 0, 0);
		go.player.eulerAngles = new Vector3(0, 90, 0);
		Host.Click(go.gameObject);
		GameObject shot = Spawned("Bullet");
		// The shot spawns 1.5 units ahead of the player, at (2.5, 0, 0), turned the same way.
		Assert.Equal(new Vector3(2.5f, 0, 0), shot.transform.position);
		Near(new Vector3(0, 90, 0), shot.transform.eulerAngles);
		// The spawned shot moves at (1000, 0, 1000), while the prefab itself keeps zero velocity.
		Assert.Equal((new Vector3(1000, 0, 1000), Vector3.zero), (shot.GetComponent<Rigidbody>().velocity, go.bullet.GetComponent<Rigidbody>().velocity));
	}

	[Fact]
	public void TheReloadBarFillsInThirdsAndGoes()
	{
		// The reload bar on its own, with its fill image as a child.
		var bar = Add<ResetBullets>("ResetBar");
		bar.line = Add<Image>("Line", bar.gameObject).gameObject;
		Image line = bar.line.GetComponent<Image>();
		// The bar stays empty for 9 steps and jumps to a third on step 10.
		Host.Step(9);
		Assert.Equal(0f, line.fillAmount);
		Host.Step();
		Assert.Equal(0.333f, line.fillAmount);
		// It reaches 0.999, three thirds, by step 76.
		Host.Step(66);
		Assert.Equal(0.999f, line.fillAmount, 4);
		// It disappears within 24 more steps, 100 in all, matching the gun's 100-step reload.
		GoneAfter("ResetBar", 24);
	}

	[Fact]
	public void SpaceMakesAParticleWhereTheObjectIs()
	{
		// A particle maker at (1, 2, 3) with a prefab named Spark.
		var maker = Add<MakeParticle>("Maker");
		maker.obj = Prefab("Spark");
		maker.transform.position = new Vector3(1, 2, 3);
		Host.Step();
		Assert.Null(Spawned("Spark"));
		// One press of Space makes exactly one particle at the maker's position.
		Host.KeyDown(KeyCode.Space);
		Host.Step(3);
		Assert.Equal(new Vector3(1, 2, 3), Spawned("Spark").transform.position);
		Assert.Equal(1, Count("Spark(Clone)"));
	}
}
