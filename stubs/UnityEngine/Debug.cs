// Stand-in for the Unity engine: the log goes to the engine's log handler (the console in the player).
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Engine.LogHandler?.Invoke(message?.ToString() ?? "Null"); }
	}
}
