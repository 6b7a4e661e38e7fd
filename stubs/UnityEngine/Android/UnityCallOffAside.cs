// Stands in for the Java ad SDK com.offsdkcallaside.UnityCallOffAside: logs what it shows, reports videos watched, answers taps on its video icon.
namespace UnityEngine
{
	public static class UnityCallOffAside
	{
		static string handle;
		static int[] icon;
		internal static void Reset() { handle = null; icon = null; }
		static void Log(string s) => Engine.Log("[ad] " + s);

		public static void init(AndroidJavaObject activity) { }
		public static void setHandleName(AndroidJavaObject activity, string name) => handle = name;
		public static void showBanner(AndroidJavaObject activity, string position) => Log("banner " + position);
		public static void closeBannerAd(AndroidJavaObject activity) => Log("banner closed");
		public static void showFullAd(AndroidJavaObject activity, string type) => Log("full-screen ad " + type);
		public static void showVideo(AndroidJavaObject activity, string type)
		{
			Log("video " + type + " watched");
			Engine.Answer(handle, "handleResult", "1");
		}
		public static void MoreGame(AndroidJavaObject activity, string what) => Log("more games");
		public static void showExitDialog(AndroidJavaObject activity, string message) => Log("dialog: " + message);
		public static void showAlertDialog(string message) => Log("toast: " + message);
		public static void showVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
		{
			icon = new[] { x, y, w, h };
			Log("video icon " + imgName + " at " + x + "," + y + " " + w + "x" + h);
		}
		public static void hiddenVideoIcon() { if (icon != null) Log("video icon hidden"); icon = null; }
		public static bool checkVideoIconClick(float x, float y) => icon != null && x >= icon[0] && x <= icon[0] + icon[2] && y >= icon[1] && y <= icon[1] + icon[3];
	}
}
