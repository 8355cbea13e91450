// The levels of the build (0 boot, 1 "MainMenu", 2 "MenuTemp", 3 "BASIN") with blank placeholder art.
using UnityEngine;

namespace Player
{
	public static partial class Levels
	{
		public const string Boot = "Boot";

		/// <summary>
		/// Game levels take indexes 0 to 3, and RegisterTestLevels adds the test levels after them.
		/// </summary>
		public static void Register()
		{
			Engine.RegisterLevel(0, Boot, BuildBoot);
			Engine.RegisterLevel(1, "MainMenu", BuildMainMenu);
			Engine.RegisterLevel(2, "MenuTemp", BuildMenuTemp);
			Engine.RegisterLevel(3, "BASIN", BuildBasin);
			RegisterTestLevels();
		}

		/// <summary>
		/// Partial methods: each body is in another of these files. A partial method with no
		/// implementing part would be dropped along with its calls, leaving that level empty.
		/// </summary>
		static partial void BuildBootLevel();
		static partial void BuildMainMenuLevel();
		static partial void BuildMenuTempLevel();
		static partial void BuildBasinLevel();

		static void BuildBoot() { BuildBootLevel(); }
		static void BuildMainMenu() { BuildMainMenuLevel(); }
		static void BuildMenuTemp() { BuildMenuTempLevel(); }
		static void BuildBasin() { BuildBasinLevel(); }
	}
}
