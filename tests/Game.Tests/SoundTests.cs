/*
 * Checks GGSoundManagerEditor's pool of effect players, which lives under a child named
 * GGClip_<clip>, and the music mute. GGSoundManager.getInstance holds the on and off settings.
 */
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SoundTests : TestBase
	{
		static Transform players(GGSoundManagerEditor sound) { return sound.transform.Find("GGClip_hit"); }
		/// <summary>
		/// Counts the active children of the pool group, meaning the players still playing.
		/// </summary>
		static int playing(Transform group) { int n = 0; foreach (Transform t in group) if (t.gameObject.activeSelf) n++; return n; }

		[Fact]
		public void EffectsArePooledFiveAClipReusedAndClearedOnTheTimerAndOnASceneChange()
		{
			// Registers a one-second hit clip so playSFX can load it from Resources.
			Resources.Register("Sounds/hit", new AudioClip { name = "hit", length = 1 });
			Engine.LoadScene("Splash");
			GGSoundManagerEditor sound = Object.FindObjectOfType<GGSoundManagerEditor>();
			for (int i = 0; i < 7; i++) GGSoundManager.getInstance().playSFX("hit");
			// Seven plays of one clip leave only five players in the group, and the newest one is
			// still playing.
			Assert.Equal(5, players(sound).childCount);
			Assert.True(players(sound).GetChild(4).GetComponent<AudioSource>().isPlaying);
			// Sixty frames outlast the one-second clip, so no player is still active.
			Engine.Step(60);
			Assert.Equal(0, playing(players(sound)));
			Engine.Step(185);
			GGSoundManager.getInstance().playSFX("hit");
			Assert.Equal(5, players(sound).childCount);
			// After a long idle wait, a new play reuses the pool of five with one playing. Ten
			// frames later the pool is down to two.
			Assert.Equal(1, playing(players(sound)));
			Engine.Step(10);
			Assert.Equal(2, players(sound).childCount);
			GGSoundManager.getInstance().playSFX("hit");
			GGSoundManager.getInstance().playSFX("hit");
			Engine.LoadScene("LevelScene");
			Engine.Step(2);
			// The scene change cuts the pool to one player.
			Assert.Equal(1, players(sound).childCount);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void SoundOffPlaysNothingAndMutesMusicAndABattlesEndKeepsThePlayersToggle()
		{
			GGSoundManager settings = GGSoundManager.getInstance();
			settings.isSFXOn = 0;
			settings.isMusicOn = 0;
			try
			{
				// With effects off, playing creates no pool group. With music off, the built sound
				// object starts muted.
				GGSoundManagerEditor sound = SoundBuilder.Build();
				settings.playSFX("hit");
				Assert.Null(players(sound));
				Assert.True(sound.sourceAudio.mute);
				settings.isMusicOn = 1;
				sound.sourceAudio.clip = new AudioClip { name = "music", length = 100 };
				// MuteMusic flips the mute each time it is called, so after two calls the music is
				// muted again.
				sound.MuteMusic();
				Assert.False(sound.sourceAudio.mute);
				sound.MuteMusic();
				// Quitting a battle keeps the player's mute choice, and the music keeps playing
				// under it.
				FieldTests.Field().popupEndGame.quit();
				Engine.Step();
				Assert.Equal("LevelScene", Application.loadedLevelName);
				Assert.True(sound.sourceAudio.mute);
				Assert.True(sound.sourceAudio.isPlaying);
			}
			finally { settings.isSFXOn = 1; settings.isMusicOn = 1; }
		}
	}
}
