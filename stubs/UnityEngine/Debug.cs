// Stands in for UnityEngine.Debug: logs go to Engine.Log.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) => Engine.Log(message == null ? "Null" : message.ToString());
		/// <summary>
		/// Unity marks warnings and errors by severity; this stub logs them as plain messages.
		/// </summary>
		public static void LogWarning(object message) => Log(message);
		public static void LogError(object message) => Log(message);
	}
}
