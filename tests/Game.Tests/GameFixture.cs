// Starts the player as the start program does, on a temporary preferences file, and drives it by commands.
using System;
using System.IO;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public sealed class GameFixture : IDisposable
	{
		public readonly StringWriter Output = new StringWriter();
		public readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		public Runner Runner;

		public GameFixture() { Start(); }

		/// <summary>Starts (or restarts) the player on the same preferences file, on level 0 or as `--level` does,
		/// from the same random state each time.</summary>
		public void Start(string level = Levels.Boot)
		{
			UnityEngine.Random.seed = 0;
			Runner = new Runner(Output);
			Runner.Boot(PrefsPath, level);
		}

		public void Do(params string[] commands) { foreach (string c in commands) Runner.Execute(c); }

		/// <summary>Boots a fresh player and logs in as name on profile slot 1-3, up to the main menu.</summary>
		public static GameFixture LoggedIn(string name, int slot = 1)
		{
			GameFixture game = new GameFixture();
			game.LogIn(name, slot);
			return game;
		}

		/// <summary>From the boot: waits for the login window, types the name into slot 1-3 and selects it.</summary>
		public void LogIn(string name, int slot = 1) { Do("wait 10", "type #" + (2 * slot - 1) + " " + name, "click #" + 2 * slot, "wait 2"); }

		public string Screen() { return Runner.ShowScreen(); }

		public void Dispose() { if (File.Exists(PrefsPath)) File.Delete(PrefsPath); }
	}
}
