// Stands in for the Java class com.unity3d.player.UnityPlayer (its currentActivity and the activity's getWindow).
namespace UnityEngine
{
	public static class UnityPlayer
	{
		public static AndroidJavaObject currentActivity = new AndroidJavaObject("android.app.Activity");

		public class Activity
		{
			public AndroidJavaObject getWindow() => new AndroidJavaObject("android.view.Window");
		}
	}
}
