/*
 * Checks the ad and payment plugin through the lines it writes to Engine.Log and through the
 * balances that paid packs and watched videos change. The constructor saves Engine.Log, and
 * Dispose puts it back, because xUnit creates and disposes an instance for each test. Start boots
 * scene 0, turns off the menu guide, sends log lines into this test's list, and loads another
 * scene if asked. PayCallAsideOff.AnswerPaid switches later charges from unpaid to paid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The ad and pay plugin (Adunion4Unity and its callbacks) and Platform.
public class PluginTests : IDisposable
{
	readonly List<string> log = new List<string>();
	/// <summary>
	/// The field initializer runs before Start replaces Engine.Log, so it captures the previous
	/// logger.
	/// </summary>
	readonly Action<string> was = Engine.Log;
	public void Dispose() { Engine.Log = was; }

	void Start(int scene)
	{
		World.Start(0);
		PlayerPrefs.SetInt("menufirst", 0);
		// The log is redirected after World.Start, so only messages from later frames reach the
		// list.
		Engine.Log = log.Add;
		if (scene != 0) { Application.LoadLevel(scene); World.Wait(Program.FrameTime); }
	}

	/// <summary>
	/// The target must be touchable before OnClick is sent to it directly, and one frame then lets
	/// the click take effect.
	/// </summary>
	static void TapOn(UIEventListener b) { Assert.True(Program.Touchable(b.gameObject)); b.gameObject.SendMessage("OnClick"); World.Wait(Program.FrameTime); }

	[Fact]
	public void SalePackGivesNothingUnpaidAndPack12WhenPaid()
	{
		Start(0);
		World.Wait(4);
		World.Tap("salebtn");
		SaleUI sale = World.Find<SaleUI>();
		Assert.True(sale.gameObject.activeInHierarchy);
		TapOn(sale.buybtn);
		World.Wait(0.2f);
		// An unpaid charge is logged and grants nothing: no sale id, no coins, no NoAds.
		Assert.Contains("[pay] charge 12 sale_pack_1usd not paid", log);
		Assert.Equal(0, MenuPlayerprefs.instance.saleid);
		Assert.Equal("200", World.Label("moneylabel"));
		Assert.Equal(0, PlayerPrefs.GetInt("NoAds", 0));

		PayCallAsideOff.AnswerPaid = true;
		TapOn(sale.buybtn);
		World.Wait(0.2f);
		Assert.Equal(1, MenuPlayerprefs.instance.saleid);
		// The pack adds 6000 coins to the starting 200 and 130 diamonds to the starting 20. It
		// also unlocks plane 2 and sets NoAds.
		Assert.Equal(6200, MenuPlayerprefs.instance.allmoney);
		Assert.Equal(150, MenuPlayerprefs.instance.alldiamond);
		Assert.Equal(0, MenuPlayerprefs.instance.DS_Plane[2].islock);
		Assert.Equal(1, PlayerPrefs.GetInt("NoAds", 0));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void WatchedVideoPaysDoubleMissionReward()
	{
		// These globals stand in for starting level 0 from the menu with no tutorial, before scene
		// 2 is loaded.
		GlobalInf.gamemode = TASKMODE.level; GlobalInf.CurrentLevel = 0; GlobalInf.gamefirst = false; GlobalInf.gameover = false;
		Start(2);
		World.Wait(0.5f);
		TasksController.instance.gameover(true);
		ResultUI_level_win win = World.Find<ResultUI_level_win>();
		while (!win.gameObject.activeInHierarchy) World.Wait(Program.FrameTime);
		// Setting the seed makes the random picks in the next frames repeat from run to run.
		UnityEngine.Random.seed = 2;
		World.Wait(0.2f);
		Assert.Equal("doublereward_icon", Adunion4Unity.iconName);
		// Balances are read before the video so the reward can be measured as a difference.
		int money = GamePlayerprefs.instance.allmoney, exp = GamePlayerprefs.instance.allexp, gold = TasksController.instance.curgamelevel.success_gold;
		Input.SimulateTouch(new Vector2(60, 110), TouchPhase.Began);
		World.Wait(0.2f);
		Assert.Contains("[ad] video 18 watched", log);
		// The watched video pays the level's gold and exp once more.
		Assert.Equal(money + gold, GamePlayerprefs.instance.allmoney);
		Assert.Equal(exp + TasksController.instance.curgamelevel.success_exp, GamePlayerprefs.instance.allexp);
		Assert.Equal("", Adunion4Unity.iconName);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void APaidPackOtherThanTheFirstStopsBannersAndFullScreenAds()
	{
		Start(0);
		World.Wait(1);
		Assert.Contains("[ad] full-screen ad 10", log);
		World.Tap("moneybtn");
		PayCallAsideOff.AnswerPaid = true;
		World.Tap("money0");
		World.Wait(0.2f);
		// The first money pack does not set NoAds, but money1 does.
		Assert.Equal(0, PlayerPrefs.GetInt("NoAds", 0));
		World.Tap("money1");
		World.Wait(0.2f);
		Assert.Equal(1, PlayerPrefs.GetInt("NoAds", 0));
		log.Clear();
		World.Tap("challengebtn");
		World.Wait(0.5f);
		Assert.Contains("+++ OnClickchallengeBtn", log);
		Assert.True(World.Find<ChallengeUI>().gameObject.activeInHierarchy);
		// With NoAds set, opening another screen shows no banner or full-screen ad.
		Assert.DoesNotContain(log, m => m.StartsWith("[ad] banner") || m.StartsWith("[ad] full-screen"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void WithTheGryphonOwnedFiveVideosGiveTheFlankerThenVideosPayCoinsAndDiamonds()
	{
		Start(0);
		World.Wait(1);
		// Owning the Gryphon is what makes the video icon offer the Flanker.
		MenuPlayerprefs.instance.save_plane_lock(1);
		World.Tap("storebtn");
		// Videos 0–4 show Flanker_icon0–4, and plane 2 unlocks after the fifth. The sixth shows
		// the coin-and-diamond icon.
		for (int i = 0; i < 6; i++)
		{
			World.Wait(0.1f);
			Assert.Equal(i < 5 ? "Flanker_icon" + i : "coinAndDiamond_icon", Adunion4Unity.iconName);
			Assert.Equal(i < 5 ? 1 : 0, MenuPlayerprefs.instance.DS_Plane[2].islock);
			Input.SimulateTouch(new Vector2(100, 30), TouchPhase.Began);
			World.Wait(0.1f);
		}
		// The sixth video paid 1000 coins (200→1200) and 2 diamonds (20→22).
		Assert.Equal(1200, MenuPlayerprefs.instance.allmoney);
		Assert.Equal(22, MenuPlayerprefs.instance.alldiamond);
		Assert.Equal(0, PlayerPrefs.GetInt("curPlaneState"));
		Assert.Empty(Engine.Errors);
	}
}
