// The start: does the Unity player's part. It builds the levels, runs frames and takes typed commands
// from standard input, one a line (see README.md).
using System;
using System.IO;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "racing-player", "PlayerPrefs.txt");
			string level = Levels.Boot;
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--prefs") prefs = args[i + 1];
				if (args[i] == "--level") level = args[i + 1];
			}
			Runner runner = new Runner(Console.Out);
			runner.Boot(prefs, level);
			Console.WriteLine("Type 'help' for the commands.");
			string line;
			while ((line = Console.ReadLine()) != null)
				if (!runner.Execute(line)) break;
			return 0;
		}
	}
}
