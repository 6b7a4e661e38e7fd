// Stands in for UnityEngine.Application: level loads at the end of the frame (Engine.RegisterScene), Quit sends OnApplicationQuit and sets Engine.QuitRequested.
namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel => Engine.LoadedLevel;
		public static void LoadLevel(int index) { Engine.pendingLevel = index; Engine.pendingOp = null; }
		public static AsyncOperation LoadLevelAsync(int index)
		{
			LoadLevel(index);
			return Engine.pendingOp = new AsyncOperation();
		}
		public static void Quit() { Engine.Log("Application.Quit"); Engine.QuitRequested = true; Engine.Broadcast("OnApplicationQuit"); }
	}
}
