using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests : SceneTest
{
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
}
