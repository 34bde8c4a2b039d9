/*
 * Scene tests for small visual and sound scripts: a growing board, looping image and object
 * motions, blinking, the radar ring, scale loops, a delayed move, a sliding server panel, the
 * sound switch, the scrolling news line, a delayed sound and a text helper. Each test attaches the
 * script with its settings, advances the scene with Host.Step at fifty steps a second and checks
 * scale, position, rotation, colour or text at exact steps.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectsTests : SceneTest
{
	[Fact]
	public void ABoardGrowsInEightSteps()
	{
		// The board goes from 0 to full scale in 8 steps, halfway after 4.
		var board = Add<BoardGo>("Board");
		Host.Step(4);
		Assert.Equal(new Vector3(0.5f, 0.5f, 1), board.transform.localScale);
		Host.Step(4);
		Assert.Equal(new Vector3(1, 1, 1), board.transform.localScale);
	}

	[Fact]
	public void ImageEffectsBreatheTurnAndSway()
	{
		var breathe = Add<ImUE>("Breathe");
		// Turns at zSp degrees per step; sways and bobs use xSp as the step size.
		var turn = Add<ImUE>("Turn");
		(turn.ue, turn.zSp) = (ImUE.UE_ID.ratate_r, 2);
		var sway = Add<ImUE>("Sway");
		(sway.ue, sway.xSp) = (ImUE.UE_ID.left_right_r, 1);
		var bob = Add<ImUE>("Bob");
		(bob.ue, bob.xSp, bob.timeNo) = (ImUE.UE_ID.up_down_r, 1, 5);
		// The rotation is measured from step 1, so only the three later steps count.
		Host.Step();
		float z = turn.transform.eulerAngles.z;
		Host.Step(3);
		// Three steps at zSp 2 add 6°, wrapped into 0–360.
		Assert.Equal(6f, (turn.transform.eulerAngles.z - z + 360) % 360, 3);
		// The bob climbs 1 per step, to 4 by step 4, then comes back down to 0 by step 10.
		Assert.Equal(4f, bob.transform.localPosition.y);
		Host.Step(6);
		Assert.Equal(0, bob.transform.localPosition.y);
		// The default effect breathes: scale 1.15 at step 30, back to 1 at step 60.
		Host.Step(20);
		Assert.Equal(1.15f, breathe.transform.localScale.x, 4);
		// The sway climbs 1 per step and turns back at 50: 49 at step 49, 38 at step 60 and 0 at
		// step 100.
		Host.Step(19);
		Assert.Equal(49, sway.transform.localPosition.x);
		Host.Step(11);
		Assert.Equal((1f, 38f), (breathe.transform.localScale.x, sway.transform.localPosition.x));
		Host.Step(40);
		Assert.Equal(0, sway.transform.localPosition.x);
	}

	[Fact]
	public void ObjectEffectsTurnInWorldOrOwnSpaceAndBob()
	{
		// Default settings turn the object around world y; the self variant turns around its own
		// y.
		var world = Add<ObjectUE>("World");
		var self = Add<ObjectUE>("Self");
		self.ue = ObjectUE.UE_ID.ratate_y_self_r;
		world.transform.eulerAngles = self.transform.eulerAngles = new Vector3(0, 0, 90);
		var bob = Add<ObjectUE>("Bob");
		bob.ue = ObjectUE.UE_ID.moveUpDown_r;
		Host.Step();
		// Each step adds 1.5° about world y; the z roll of 90° is kept.
		Near(new Vector3(0, 1.5f, 90), world.transform.eulerAngles);
		// Turning about its own y, which is rolled 90°, shows up as −1.5° on x.
		Near(new Vector3(358.5f, 0, 90), self.transform.eulerAngles);
		// The bob rises to 1.18 at step 59 and is back at 0 at step 120.
		Host.Step(58);
		Assert.Equal(1.18f, bob.transform.position.y, 4);
		Host.Step(61);
		Assert.Equal(0, bob.transform.position.y, 4);
	}

	[Fact]
	public void BlinkingHidesAndShowsBlinkNumTimes()
	{
		// Blink settings: lastTime 2 and blinkNum 5.
		var blink = Add<UiBlink>("Blink");
		(blink.lastTime, blink.blinkNum) = (2, 5);
		// The blink hides the object (x scale 0) on step 10 and toggles every 10 steps after that.
		Host.Step(9);
		Assert.Equal(1, blink.transform.localScale.x);
		Host.Step();
		Assert.Equal(new Vector3(0, 1, 1), blink.transform.localScale);
		Host.Step(10);
		Assert.Equal(1, blink.transform.localScale.x);
		Host.Step(10);
		Assert.Equal(0, blink.transform.localScale.x);
	}

	[Fact]
	public void ARingZoomsOutAndFadesAndTheSignPassesCallsOn()
	{
		// A ring that grows to bigNum 2 over lastTime 1 second, with a sign that passes calls on
		// to it.
		var ring = Add<Image>("Ring").gameObject.AddComponent<UiZoomIn>();
		(ring.bigNum, ring.lastTime) = (2, 1);
		var sign = Add<Image>("Sign").gameObject.AddComponent<NpcSignControl>();
		sign.ring = ring.gameObject;
		Image ringImage = ring.GetComponent<Image>();
		// The ring starts hidden.
		Host.Step();
		Assert.Equal(0, ring.transform.localScale.x);
		// Starting the zoom resets the ring to scale 0 and full alpha.
		sign.SetZoomIn(true);
		Assert.Equal((0f, 1f), (ring.transform.localScale.x, ringImage.color.a));
		// Over 50 steps scale/2 + alpha stays 1: the ring grows to 2 as it fades to 0.
		for (int i = 0; i < 50; i++)
		{
			Host.Step();
			Assert.Equal(1f, ring.transform.localScale.x / 2 + ringImage.color.a, 3);
		}
		// Without looping the ring holds its last scale.
		float held = ring.transform.localScale.x;
		Host.Step(10);
		Assert.Equal(held, ring.transform.localScale.x);
		// The ring colour changes but keeps its current alpha.
		sign.SetRingColor(Color.red);
		Assert.Equal(new Color(1, 0, 0, ringImage.color.a), ringImage.color);
		sign.SetColor(Color.green);
		Assert.Equal(Color.green, sign.GetComponent<Image>().color);
		// Stopping the zoom clears goIf and resets scale to 0 and alpha to 1.
		sign.SetZoomIn(false);
		Assert.Equal((false, 0f, 1f), (ring.goIf, ring.transform.localScale.x, ringImage.color.a));
		// With looping on, the ring returns to scale 0 at least once in 50 steps.
		ring.loopIf = true;
		ring.go();
		bool restarted = false;
		for (int i = 0; i < 50; i++) { Host.Step(); restarted |= ring.transform.localScale.x == 0; }
		Assert.True(restarted);
	}

	[Fact]
	public void AScaleLoopGrowsAndShrinksAndRestarts()
	{
		// A loop between scale 1 and 1.2 over loopTime 2 seconds, 100 steps.
		var loop = Add<SmallBigLoop>("Loop");
		(loop.smallNum, loop.bigNum, loop.loopTime) = (1, 1.2f, 2);
		// Full scale at step 50, back to 1 at step 100.
		Host.Step(50);
		Assert.Equal(1.2f, loop.transform.localScale.x, 4);
		Host.Step(50);
		Assert.Equal(1f, loop.transform.localScale.x, 4);
		Host.Step(20);
		// reStart puts the scale straight back to 1.
		loop.reStart();
		Assert.Equal(new Vector3(1, 1, 1), loop.transform.localScale);
	}

	[Fact]
	public void AnObjectWaitsThenMovesToItsPointOnce()
	{
		// Wait 0.2 s (10 steps), then move to x 10 over 0.1 s (5 steps).
		var move = Add<StartMoveto>("Mover");
		(move.waitTime, move.lastTime, move.moveToPoint) = (0.2f, 0.1f, new Vector3(10, 0, 0));
		var jump = Add<StartMoveto>("Jumper");
		jump.moveToPoint = new Vector3(0, 5, 0);
		// With no wait or duration set, the object is at its point within 2 steps.
		Host.Step(2);
		Assert.Equal(new Vector3(0, 5, 0), jump.transform.localPosition);
		// On step 11, the first moving step, x is 2, one fifth of the way.
		Host.Step(9);
		Assert.Equal(new Vector3(2, 0, 0), move.transform.localPosition);
		Host.Step(4);
		Assert.Equal(new Vector3(10, 0, 0), move.transform.localPosition);
		// Both stay at their points, so the move happens once.
		Host.Step(30);
		Assert.Equal((new Vector3(10, 0, 0), new Vector3(0, 5, 0)), (move.transform.localPosition, jump.transform.localPosition));
	}

	[Fact]
	public void TheServerPanelSlidesBetweenHiddenAndShown()
	{
		// The server panel slides down 48 per step on y, x staying at −48, until it stops at −480.
		var panel = Add<SelectServer>("Servers");
		Host.Step(9);
		Assert.Equal(new Vector3(-48, -432, 0), panel.transform.localPosition);
		Host.Step(5);
		Assert.Equal(-480, panel.transform.localPosition.y);
		// Go slides it back to 0 within 12 steps.
		panel.Go();
		Host.Step(12);
		Assert.Equal(0, panel.transform.localPosition.y);
	}

	[Fact]
	public void TheSoundButtonMutesAndUnmutes()
	{
		// The label reads from the current listener volume on start.
		var sound = Add<SoundOnOff>("Sound");
		sound.soundText = Label("SoundText").gameObject;
		Host.Step();
		Assert.Equal("声音：开", TextOf("SoundText"));
		// Each call toggles the volume between 0 and 1 and updates the label.
		sound.setSound();
		Assert.Equal((0f, "声音：关"), (AudioListener.volume, TextOf("SoundText")));
		sound.setSound();
		Assert.Equal((1f, "声音：开"), (AudioListener.volume, TextOf("SoundText")));
		// A new switch started with volume 0 shows the off label.
		AudioListener.volume = 0;
		Add<SoundOnOff>("Sound2").soundText = Label("SoundText2").gameObject;
		Host.Step();
		Assert.Equal("声音：关", TextOf("SoundText2"));
	}

	[Fact]
	public void TheNewsLineScrollsAndIsRebuiltPastTheLeftEdge()
	{
		// The news line starts off screen at x 800 and moves 3 left per step.
		var news = Add<RollMessage>("News");
		news.myText = Label("Line").transform;
		Host.Step();
		// After the first step it is at 797.
		Assert.Equal(797, news.myText.localPosition.x);
		// The message follows a fixed pattern: coloured player name, one of four verbs, a coloured
		// item, and ends with a full-width exclamation mark.
		Assert.Matches("^恭喜玩家<color=lime>[^<]+</color>(开启大礼包，获得角色|将|获得|抽得)<color=(orange|red|blue|purple)>[^<]+</color>.+！$", TextOf("Line"));
		// 533 more steps take it to 797 − 3 × 533 = −802.
		Host.Step(533);
		Assert.Equal(-802, news.myText.localPosition.x);
		// Past the left edge the line is rebuilt and placed back at 800.
		Host.Step();
		Assert.Equal(800, news.myText.localPosition.x);
	}

	[Fact]
	public void ASoundPlaysAfterItsWaitOrWhenAsked()
	{
		// timeWait 3 delays the sound by three steps.
		var late = Add<AudioSource>("Late").gameObject.AddComponent<PlaySound>();
		late.timeWait = 3;
		var now = Add<AudioSource>("Now").gameObject.AddComponent<PlaySound>();
		// Play waits: silent after 2 steps, playing on step 3.
		late.Play();
		Host.Step(2);
		Assert.False(late.GetComponent<AudioSource>().isPlaying);
		Host.Step();
		Assert.True(late.GetComponent<AudioSource>().isPlaying);
		// With no wait set, Play starts the sound at once.
		now.Play();
		Assert.True(now.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void TheTestScriptWritesTextAndScales()
	{
		// The test script writes to a label and scales itself.
		var t = Add<test>("Test");
		t.thisText = Label("Out").transform;
		// setText("a") then thisTest("2") leave the label reading "ass" and the scale at 2 on each
		// axis.
		t.setText("a");
		t.thisTest("2");
		Assert.Equal(("ass", new Vector3(2, 2, 2)), (TextOf("Out"), t.transform.localScale));
	}
}
