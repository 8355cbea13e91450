// Stand-in for the Unity engine: the built player's application state and level loading.
namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		public static bool isEditor { get { return false; } }

		/// <summary>The player's own file URL (set by the start program).</summary>
		public static string absoluteURL { get; internal set; } = "file:///" + System.AppContext.BaseDirectory.TrimStart('/');
		public static string srcValue { get { return absoluteURL; } }

		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		public static bool CanStreamedLevelBeLoaded(int levelIndex) { return true; }
		public static float GetStreamProgressForLevel(int levelIndex) { return 1f; }
	}
}
