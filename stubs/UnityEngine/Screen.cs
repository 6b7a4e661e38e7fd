// Stands in for UnityEngine.Screen: a fixed 800x480 screen, settable.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 800;
		public static int height { get; set; } = 480;
	}
}
