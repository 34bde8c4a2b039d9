/*
 * Checks the logo scene's start-up through LogoGameDate. On a first start it writes the full
 * starting save and later loads CoverScene; on a later start, marked by gameNumId_13, it keeps
 * stored values but clears signOk. It also accepts SetSimType and SetAudioVolume as string
 * messages.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LogoTests : SceneTest
{
	[Fact]
	public void FirstStartWritesTheStartingSaveThenAsksForTheCover()
	{
		Add<LogoGameDate>("Logo");
		Host.Step();
		Assert.Equal(2, Get("hero_Id"));
		// Only hero 2 starts unlocked, and it is also the starting hero_Id.
		Assert.Equal(new[] { 0, 0, 1, 0 }, Enumerable.Range(0, 4).Select(i => Get("heroOpen_" + i)));
		Assert.Equal((20, 13, 14), (Get("hero_0_Ap"), Get("hero_1_Dp"), Get("hero_3_Sp")));
		Assert.Equal((2, 1, 0, 2), (Get("heroSkill_0_0"), Get("heroSkill_1_3"), Get("heroSkill_2_1"), Get("heroSkill_3_2")));
		Assert.All(Enumerable.Range(0, 5), i => Assert.Equal(1, Get("equipLev_" + i)));
		Assert.Equal(new[] { 500, 0, 0, 0, 0 }, Enumerable.Range(0, 5).Select(i => Get("equipNum_" + i)));
		Assert.Equal(new[] { 0, 0, 0, 0, 0, 0, -1 }, Enumerable.Range(0, 7).Select(i => Get("rihoGet_" + i)));
		Assert.Equal((1500, 5, 30, 60), (Gold, Diamonds, Get("food"), Get("foodMax")));
		// Mission 0 of map 0 starts at 0, while later missions start at -1.
		Assert.Equal((0, -1, -1), (Get("missDate_0_0"), Get("missDate_0_1"), Get("missDate_5_6")));
		Assert.Equal(1, Get("gameNumId_13"));
		// After 150 steps in total no level is loaded yet; CoverScene is loaded by step 152.
		Host.Step(149);
		Assert.Equal("", Application.loadedLevelName);
		Host.Step(2);
		Assert.Equal("CoverScene", Application.loadedLevelName);
	}

	[Fact]
	public void ALaterStartKeepsTheSaveButClearsTheLogin()
	{
		Set(("gameNumId_13", 1), ("gold_0", 7), ("signOk", 1));
		Add<LogoGameDate>("Logo");
		Host.Step();
		// The stored gold is kept, and hero_Id reads 0 because no starting save is written.
		Assert.Equal((7, 0, 0), (Get("gold_0"), Get("hero_Id"), Get("signOk")));
	}

	[Fact]
	public void TheAndroidSideSetsSimTypeAndVolumeByMessage()
	{
		GameObject logo = Add<LogoGameDate>("Logo").gameObject;
		Host.Step();
		// Both values arrive as strings and are stored as the numbers 2 and 0.
		logo.SendMessage("SetSimType", "2");
		logo.SendMessage("SetAudioVolume", "0");
		Assert.Equal(2, Get("simType"));
		Assert.Equal(0, AudioListener.volume);
	}
}
