/*
 * Gives the game static entry points for ads, billing, toasts, server time and the daily bonus,
 * most of which forward to Adunion4Unity.Instance. Billing and ShowRewardVideoUnityAds also
 * register what runs when the plugin answers. The readiness checks return constants. Rating,
 * notifications, session end and the flurryEvent_ methods only write a log line prefixed "+++
 * Platform.".
 */
using UnityEngine;

//the game's platform layer: ads, billing, toasts and server time through the plugin (Adunion4Unity);
//analytics (flurry), local notifications and rating are stand-ins that log the call
public class Platform
{
	public static readonly Platform Instance = new Platform();

	/// <summary>
	/// The array index is the pay id: 0–5 are coin packs, 6–11 diamond packs, and 12 and 13 sale
	/// packs. Adunion4Unity.GetPayString reads the same array.
	/// </summary>
	public static string[] coinSkus = new string[]{
		"coins_pack_0", "coins_pack_1", "coins_pack_2", "coins_pack_3", "coins_pack_4", "coins_pack_5",
		"diamonds_pack_0", "diamonds_pack_1", "diamonds_pack_2", "diamonds_pack_3", "diamonds_pack_4", "diamonds_pack_5",
		"sale_pack_1usd", "sale_pack_5usd"};

	public static string[] notification = new string[]{
		"Pilot, the sky is waiting for you!",
		"Your energy is full. Time to fly!",
		"Your daily bonus is ready!",
		"Commander, new battles are waiting!"};

	static void Log(string s) { Debug.Log("+++ Platform." + s); }

	public void OnApplicationQuit() { Log("flurry end session"); }

	//the pay SDK answers on PayCallback; a paid sale pack (12 or 13) is given by ForSaleGive
	public static void Billing(int id)
	{
		// The callback captures id; for ids below 12 it does nothing.
		Adunion4Unity.Instance.Pay(id, coinSkus[id]);
		AdPayCallback.Instance.SetCallback((string payStr) => {
			if (id >= 12)
				MenuPlayerprefs.instance.ForSaleGive(id);
		});
	}

	public static bool IsAdsFree() { return PlayerPrefs.GetInt("NoAds", 0) != 0; }
	public static void ShowFeatureView() { Adunion4Unity.Instance.ShowBanner("bottom"); }
	public static void HideFeatureView() { Adunion4Unity.Instance.CloseBanner(); }
	public static bool IsFullScreenSmallReady() { return true; }
	public static bool IsFullScreenSmallShowing() { return false; }
	/// <summary>
	/// The small full-screen ad goes through AdVedioCallBack's delayed path with "12", while the
	/// exit one shows "13" at once.
	/// </summary>
	public static void ShowFullScreenSmall() { Adunion4Unity.Instance.ShowDelayFullScreen("12"); }
	public static void ShowFullScreenExitSmall() { Adunion4Unity.Instance.ShowFullScreenAd("13"); }
	public static void HideFullScreenSmall() { Log("HideFullScreenSmall"); }
	public static bool IsUnityAdsReady() { return true; }
	public static bool IsUnityAdsCanShow() { return true; }

	public static void ShowRewardVideoUnityAds()
	{
		// When the video callback fires, the menu's ad reward is enabled and the ad count is
		// saved.
		Adunion4Unity.Instance.ShowVideoAd("18");
		AdVedioCallBack.Instance.SetCallback(() => {
			MenuUIController.instance.enable_adreward();
			MenuPlayerprefs.SaveAdTimes();
		});
	}

	public static void ShowMoreGames() { Adunion4Unity.Instance.MoreGame(); }
	public static void ToastShort(string s) { Adunion4Unity.Instance.Toast(s); }
	/// <summary>
	/// Short and long toasts both end in the same Toast call.
	/// </summary>
	public static void ToastLong(string s) { Adunion4Unity.Instance.Toast(s); }
	public static long GetServerTime() { return Adunion4Unity.Instance.GetFakeServerTime(); }

	//day to claim now (0..6), -1 when today's bonus is taken
	public static int GetBonusCount() { return Adunion4Unity.Instance.IsCanShowDailyBonus() ? Adunion4Unity.Instance.GetDailyBonusDay() % 7 : -1; }
	/// <summary>
	/// One less than the number of claims: -1 before any claim, 0 after the first.
	/// </summary>
	public static int GetBonusAlreadyGot() { return Adunion4Unity.Instance.GetDailyBonusDay() - 1; }
	public static void SetBonusCount() { Adunion4Unity.Instance.SetDailyBonusDayAndTime(); }

	public static void Rating() { Log("Rating"); }
	public static void setNotification(int id, int day, int hour, string text) { Log("setNotification " + id + " " + day + " " + hour + " " + text); }
	public static void cancleAllNotification() { Log("cancleAllNotification"); }

	public static void flurryEvent_achievement(int a, int b) { Log("flurryEvent_achievement " + a + " " + b); }
	public static void flurryEvent_box(int a) { Log("flurryEvent_box " + a); }
	public static void flurryEvent_buylevel(int a) { Log("flurryEvent_buylevel " + a); }
	public static void flurryEvent_challenge(int a, int b, int c) { Log("flurryEvent_challenge " + a + " " + b + " " + c); }
	public static void flurryEvent_dailytask(int a) { Log("flurryEvent_dailytask " + a); }
	public static void flurryEvent_ffa(int a) { Log("flurryEvent_ffa " + a); }
	public static void flurryEvent_guide_first(int a) { Log("flurryEvent_guide_first " + a); }
	public static void flurryEvent_guide_first_game(int a) { Log("flurryEvent_guide_first_game " + a); }
	public static void flurryEvent_guide_rate() { Log("flurryEvent_guide_rate"); }
	public static void flurryEvent_level(int a, int b) { Log("flurryEvent_level " + a + " " + b); }
	public static void flurryEvent_main(int a, int b) { Log("flurryEvent_main " + a + " " + b); }
	public static void flurryEvent_plane(int a) { Log("flurryEvent_plane " + a); }
	public static void flurryEvent_store(int a, int b, int c) { Log("flurryEvent_store " + a + " " + b + " " + c); }
	public static void flurryEvent_sur(int a) { Log("flurryEvent_sur " + a); }
}
