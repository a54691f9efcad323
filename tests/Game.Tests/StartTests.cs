/*
 * Drives the Splash scene through the test engine: the intro on a first launch, the level scene on
 * a later one, and the first level after gotoMap.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class StartTests : TestBase
	{
		[Fact]
		public void FirstLaunchShowsTheIntroAndLaterLaunchesGoToTheMap()
		{
			Engine.LoadScene("Splash");
			Engine.Step(160);
			Assert.Equal("Splash", Application.loadedLevelName);
			SplashScene splash = Object.FindObjectOfType<SplashScene>();
			Assert.True(splash.intro.gameObject.activeSelf);
			splash.nextStep();
			Assert.Equal("Intro2", splash.intro.GetComponent<Animator>().current);

			// PlayerPrefs are cleared only when the test starts, so this second load counts as a
			// later launch.
			Engine.LoadScene("Splash");
			Engine.Step(140);
			Assert.Equal("Splash", Application.loadedLevelName);
			Engine.Step(20);
			Assert.Equal("LevelScene", Application.loadedLevelName);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void GotoMapStartsTheFirstLevel()
		{
			Engine.LoadScene("Splash");
			Object.FindObjectOfType<SplashScene>().gotoMap();
			// One step lets the scene change from gotoMap take effect.
			Engine.Step();
			Assert.Equal(1, UserModel.currentLevel);
			Assert.Equal("TestScene", Application.loadedLevelName);
		}
	}
}
