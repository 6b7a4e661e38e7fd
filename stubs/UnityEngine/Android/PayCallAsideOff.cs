// Stands in for the Java pay SDK paycom.payasideoff.PayCallAsideOff: answers every charge unpaid unless a test sets AnswerPaid.
namespace UnityEngine
{
	public static class PayCallAsideOff
	{
		public static bool AnswerPaid;
		static string handle;
		internal static void Reset() { AnswerPaid = false; handle = null; }

		public static void onCreate(AndroidJavaObject activity) { }
		public static void setHandleName(string name) => handle = name;
		public static void doCharge(int payid, string payStr)
		{
			Engine.Log("[pay] charge " + payid + " " + payStr + (AnswerPaid ? " paid" : " not paid"));
			Engine.Answer(handle, "handleResult", (AnswerPaid ? "1," : "0,") + payid + "," + payStr);
		}
	}
}
