using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Issue 4: the ad and pay plugin (Evledex4Unity / Adunion4Unity and its callbacks) and Platform.
public class PluginTests
{
	readonly List<string> log = new List<string>();

	// The plugin keeps its instance in a static across Engine.Reset while its callback objects go; the game makes it once a run.
	void Start(int scene)
	{
		typeof(Evledex4Unity).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		World.Start(0);
		Action<string> was = Engine.Log;
		Engine.Log = m => { log.Add(m); was(m); };
		if (scene != 0) { Application.LoadLevel(scene); World.Wait(Program.FrameTime); }
	}

	static void TapOn(UIEventListener b) { b.onClick(b.gameObject); World.Wait(Program.FrameTime); }

	static IEnumerable<Exception> Errors(string where) { return Engine.Errors.Where(e => where.Split('|').Any(w => e.StackTrace != null && e.StackTrace.Contains(w))); }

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
		Assert.Contains("[pay] charge 12 sale_pack_1usd not paid", log);
		Assert.Equal(0, MenuPlayerprefs.instance.saleid);
		Assert.Equal("200", World.Label("moneylabel"));
		Assert.Equal(0, PlayerPrefs.GetInt("NoAds", 0));

		PayCallAsideOff.AnswerPaid = true;
		TapOn(sale.buybtn);
		World.Wait(0.2f);
		Assert.Equal(1, MenuPlayerprefs.instance.saleid);
		Assert.Equal(6200, MenuPlayerprefs.instance.allmoney);
		Assert.Equal(150, MenuPlayerprefs.instance.alldiamond);
		Assert.Equal(1, MenuPlayerprefs.instance.DS_Plane[2].islock);
		Assert.Equal(1, PlayerPrefs.GetInt("NoAds", 0));
		Assert.Empty(Errors("Platform|AdPay|ForSaleGive|SaleUI|sale_buyok"));
	}

	[Fact]
	public void WatchedVideoPaysDoubleMissionReward()
	{
		GlobalInf.gamemode = TASKMODE.level; GlobalInf.CurrentLevel = 0; GlobalInf.gamefirst = false; GlobalInf.gameover = false;
		Start(2);
		TasksController.instance.gameover(true);
		World.Wait(3.6f);
		Random.seed = 1;
		World.Wait(0.2f);
		Assert.Equal("doublereward_icon", Evledex4Unity.iconName);
		int money = GamePlayerprefs.instance.allmoney, exp = GamePlayerprefs.instance.allexp, gold = TasksController.instance.curgamelevel.success_gold;
		Input.SimulateTouch(new Vector2(60, 110), TouchPhase.Began);
		World.Wait(0.2f);
		Assert.Contains("[ad] video 18 watched", log);
		Assert.Equal(money + gold, GamePlayerprefs.instance.allmoney);
		Assert.Equal(exp + TasksController.instance.curgamelevel.success_exp, GamePlayerprefs.instance.allexp);
		Assert.Equal("", Evledex4Unity.iconName);
		Assert.Empty(Errors("Evledex|AdVedio|ResultUI"));
	}
}
