// The boot and main menu jobs, driven by the player's commands.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MenuTests
	{
		[Fact]
		public void BootRunsTheSplashSetsTheSaveKeyAndOpensTheLogin()
		{
			using GameFixture game = new GameFixture();
			// Two seconds in, the splash's audio plays and the fresh profiles already exist. Slot
			// 3 holds the default name, the 10000 bank and two zero fields.
			game.Do("wait 2");
			Assert.True(GameObject.Find("SplashStager").GetComponent<AudioSource>().isPlaying);
			Assert.Equal("Name\t10000\t0\t0", PPL.Decrypt(PlayerPrefs.GetString("Player3")));
			// The main music is playing by six seconds, but the login window appears only by ten.
			game.Do("wait 4");
			Assert.True(GameManager.instance.mainMusic.isPlaying);
			Assert.DoesNotContain("Choose a profile...", game.Screen());
			game.Do("wait 4");
			string screen = game.Screen();
			Assert.Contains("Choose a profile...", screen);
			// Each of the three slots shows the default name and a $10000 bank.
			Assert.Equal(3, Regex.Matches(screen, "TextField: Name\n  Label: Bank\n  Label: \\$10000").Count);
		}

		[Fact]
		public void NewPlayerSelectsAProfileThatSurvivesARestart()
		{
			using GameFixture game = GameFixture.LoggedIn("Alice");
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Assert.Contains("Label: Alice\n  Label: $10000\n", game.Screen());
			// The decrypted record holds the name in plain text; the stored string does not
			// contain it.
			Assert.Equal("Alice\t10000\t0\t0", PPL.Decrypt(PlayerPrefs.GetString("Player1")));
			Assert.DoesNotContain("Alice", PlayerPrefs.GetString("Player1"));
			// Restarting on the same preferences file shows the saved name. Click #2 is slot 1's
			// select button, since LogIn clicks 2 * slot.
			game.Start();
			game.Do("wait 10");
			Assert.Contains("TextField: Alice", game.Screen());
			game.Do("click #2", "wait 2");
			Assert.Equal(("Alice", 10000, 1), (StatusManager.instance.pName, StatusManager.instance.pBank, PPManager.instance.profileNumber));
		}

		[Fact]
		public void SelectDoesNothingWhileTheNameIsNameAndASecondProfileCanBeSelected()
		{
			using GameFixture game = new GameFixture();
			// Click #4 is slot 2's select. While the field still holds the default name the player
			// stays on Boot. Typing Bob into #3, slot 2's field, lets the same click load the main
			// menu and records 2 as the last profile.
			game.Do("wait 10", "click #4", "wait 2");
			Assert.Equal("Boot", Application.loadedLevelName);
			Assert.Contains("Choose a profile...", game.Screen());
			game.Do("type #3 Bob", "click #4", "wait 2");
			Assert.Equal(("MainMenu", "Bob", 2), (Application.loadedLevelName, StatusManager.instance.pName, PlayerPrefs.GetInt("LastPlayerProfile")));
		}

		[Fact]
		public void MainMenuPanelsOpenAndCloseWithDone()
		{
			using GameFixture game = GameFixture.LoggedIn("Alice");
			// RaceAward(3) earns Rookie I, so the awards panel shows it earned and Rookie II still
			// locked.
			StatusManager.instance.RaceAward(3);
			Assert.Matches(@"Label: Rookie I\n.*\n  Image: awardEarned\n  Label: Rookie II\n.*\n  Image: awardLocked", Open(game, "Awards"));
			Close(game);
			Assert.Contains("Your Vehicle", Open(game, "Instructions"));
			game.Do("click Controls");
			Assert.Contains("Power Brake", game.Screen());
			game.Do("click Air Control");
			Assert.Contains("Yaw Left", game.Screen());
			Close(game);
			Assert.Contains("Powered by Unity", Open(game, "Credits"));
			Close(game);
			Assert.Contains("Points & Awards", Open(game, "Update Notes"));
			Close(game);
		}

		static string Open(GameFixture game, string panel)
		{
			game.Do("click " + panel, "wait 1");
			string screen = game.Screen();
			// Any open panel keeps Play disabled until Done closes it.
			Assert.Contains("Button: Play (disabled)", screen);
			return screen;
		}

		static void Close(GameFixture game)
		{
			game.Do("click Done", "wait 1");
			string screen = game.Screen();
			Assert.DoesNotContain("Done", screen);
			// The newline after Play rules out the "(disabled)" form.
			Assert.Contains("Button: Play\n", screen);
		}

		[Fact]
		public void OptionsChangeTheirSettingsAndAreSavedInTheProfile()
		{
			using GameFixture game = GameFixture.LoggedIn("Alice");
			// With the pane open: 7 Done, 8-11 shadows, 12-15 AA, 16-18 camera FX, 19-21 car FX, 22-24 terrain,
			// 25-27 camera view, 28-29 music, 30-31 easy steer, 32-33 mute, 34-35 low quality.
			game.Do("click Options", "wait 1", "click #11", "click #14", "click #17", "click #21", "click #22", "click #26", "click #28", "click #31", "click #33");
			// By the map above: #11 is the fourth shadow button, giving 3. #14 is the third AA
			// button, giving antiAliasing 4 and saved as 2. #33 turns mute on, so the listener
			// volume is 0.
			Assert.Equal((3, 4, 0f), (StatusManager.instance.pShadowQ, QualitySettings.antiAliasing, AudioListener.volume));
			game.Do("click Done", "wait 1");
			// Done writes the quality settings encrypted under Options1, and music and mute as
			// plain ints.
			Assert.Equal("3\t2\t2\t1\t0\t1\t1\t0", PPL.Decrypt(PlayerPrefs.GetString("Options1")));
			Assert.Equal((0, 1), (PlayerPrefs.GetInt("Music1"), PlayerPrefs.GetInt("Mute1")));
			game.Start();
			game.LogIn("Alice");
			StatusManager s = StatusManager.instance;
			// After a restart and a fresh login, every setting and the muted volume come back from
			// the profile.
			Assert.Equal((3, 2, 2, 1, 0, 1, 1, 0, 1, 0f), (s.pShadowQ, s.pAaQ, s.pCarFXQ, s.pCameraFXQ, s.pTerrainQ, s.pMusicV, s.pViewQ, s.pMusic, s.pMute, AudioListener.volume));
			// #35 turns low quality on. This forces shadows to 0 and disables the shadow toolbar,
			// and saving then writes zeros in the first five quality fields.
			game.Do("click Options", "wait 1", "click #35");
			Assert.Equal((1, 0, true), (s.pLowQ, s.pShadowQ, GameManager.instance.lowQ));
			Assert.Contains("Toolbar (disabled): [8] <Off>", game.Screen());
			game.Do("click Done", "wait 1");
			Assert.Equal("0\t0\t0\t0\t0\t1\t1\t1", PPL.Decrypt(PlayerPrefs.GetString("Options1")));
		}

		[Fact]
		public void SwitchingToAProfileWhoseMuteDiffersFadesTheSound()
		{
			using GameFixture game = GameFixture.LoggedIn("Alice");
			game.Do("click Options", "wait 1", "click #33", "click Done", "wait 1");
			game.Start();
			game.Do("wait 10", "type #3 Bob", "click #4");
			// Alice is muted and Bob is not, so selecting Bob fades the volume up rather than
			// jumping: it is partway just after the click and full a second later. Selecting Alice
			// again fades it down to 0.
			Assert.InRange(AudioListener.volume, 0.01f, 0.5f);
			game.Do("wait 1");
			Assert.Equal(1f, AudioListener.volume);
			game.Start();
			game.Do("wait 10", "click #2");
			Assert.InRange(AudioListener.volume, 0.5f, 0.99f);
			game.Do("wait 1");
			Assert.Equal(0f, AudioListener.volume);
		}

		[Fact]
		public void FullscreenAsksToConfirmAndLeavingItRelaysTheOpenMenu()
		{
			using GameFixture game = GameFixture.LoggedIn("Alice");
			game.Do("click Fullscreen", "wait 1");
			Assert.Contains("Fullscreen is beta.", game.Screen());
			game.Do("click Cancel", "wait 1");
			Assert.False(Screen.fullScreen);
			game.Do("click Fullscreen", "wait 1", "click Confirm", "click Options", "wait 1");
			Assert.True(Screen.fullScreen);
			// In fullscreen, Done sits 40 left of the screen's centre. After leaving fullscreen,
			// the open Options menu is laid out again on the 900-wide window, putting Done at 410.
			Assert.Equal(Screen.width / 2 - 40, GUI.Controls.Single(c => c.Text == "Done").Position.x);
			game.Do("window", "wait 0.5");
			Assert.Equal((900, 900 / 2 - 40f), (Screen.width, GUI.Controls.Single(c => c.Text == "Done").Position.x));
		}
	}
}
