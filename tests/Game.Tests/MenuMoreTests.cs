/*
 * Drives the menu hub from a fresh scene load per case, with PlayerPrefs seeded as "key=value"
 * strings, then checks what it saves and shows. Start clears the ad plugin's static instance and
 * the menu's static flags before Engine.Reset, so no state leaks between cases. Tap searches one
 * screen's children for a touchable button and sends it OnClick, and Touch sends a typed touch
 * command at a screen point for the plugin's icons. The default purse seen in these checks is 200
 * coins, 20 diamonds and 30 energy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The menu's hub: challenges, lucky boxes, achievements, daily tasks and bonus, video rewards, pieces, rank, options, exit.
public class MenuMoreTests
{
	/// <summary>
	/// Keys such as daytasktime and AdTimes are built from this string below, for today's entries.
	/// </summary>
	static readonly string today = DateTime.Now.ToShortDateString();

	// The menu from a cold start with these saved prefs ("key=value"), the first-run guide done.
	static MenuUIController Start(params string[] prefs)
	{
		// The private static instance is set to null so no plugin object from an earlier test
		// carries into this load.
		typeof(Adunion4Unity).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		// lastIcon is the time mark that the free box test moves back by 60.
		GlobalInf.gameover = GlobalInf.menuuifirst = false; MidLoading.loadlevel = 0; Adunion4Unity.lastIcon = 0;
		Engine.Reset();
		PlayerPrefs.SetInt("menufirst", 0);
		// Numbers that fit in an int are saved as ints, anything else as strings. Tick counts from
		// Ticks() overflow int, so "challengetime1=..." is saved as a string.
		foreach (string[] kv in prefs.Select(p => p.Split('=')))
			if (int.TryParse(kv[1], out int n)) PlayerPrefs.SetInt(kv[0], n); else PlayerPrefs.SetString(kv[0], kv[1]);
		Scenes.Register();
		Application.LoadLevel(0);
		World.Wait(4);
		return MenuUIController.instance;
	}

	// A tap on the button of that name that a finger can reach inside one screen or list row.
	static void Tap(Component scope, string name)
	{
		// Inactive objects are searched too, but only one Program.Touchable accepts is tapped;
		// First throws, failing the test, when none matches.
		GameObject go = scope.GetComponentsInChildren<Transform>(true).First(t => t.name == name && Program.Touchable(t.gameObject)).gameObject;
		go.SendMessage("OnClick");
		World.Wait(Program.FrameTime);
	}

	// A finger on the plugin's video icon, as the player's typed line.
	static void Touch(float x, float y)
	{
		Program.Run("touch " + x + " " + y);
		World.Wait(0.2f);
	}

	static int Pref(string key) { return PlayerPrefs.GetInt(key); }
	static bool Shown(Component c) { return c.gameObject.activeInHierarchy; }
	/// <summary>
	/// A DateTime tick is 100 ns, so seconds times 1e7; Ticks(60) is one minute ago as a string.
	/// </summary>
	static string Ticks(double secondsAgo) { return (DateTime.Now.Ticks - (long)(secondsAgo * 1e7)).ToString(); }

	[Fact]
	public void ChallengeDifficultySpendsEnergyAndATryAndHandsTheModeToTheGameScene()
	{
		MenuUIController m = Start();
		World.Tap("challengebtn");
		Challenge_item tdm = m.challengeui.challengeitem[0];
		// With no saved count, all three tries are there.
		Assert.Equal("3/3", tdm.numlabel.text);
		Tap(m.challengeui, "nextbtn");
		World.Wait(1);
		// nextbtn turns the carousel by 50 degrees, and lastbtn turns it back.
		Assert.Equal(50f, m.challengeui.rotationY);
		Tap(m.challengeui, "lastbtn");
		World.Wait(1);
		Tap(tdm, "helpbtn");
		Assert.Equal("Team Death Match", m.challinfoui.name_label.text);
		Tap(m.challinfoui, "closebtn");
		World.Wait(1);
		Tap(tdm, "picbtn");
		World.Wait(0.5f);
		Tap(tdm, "easy");
		// Easy takes 3 of the 30 energy and one of the three tries.
		Assert.Equal(27, Pref("energy"));
		Assert.Equal(2, Pref("challengenum1"));
		Assert.Equal(TASKMODE.chanllenge, GlobalInf.gamemode);
		Assert.Equal(7, GlobalInf.chanllengeid);
		Assert.Equal(0, GlobalInf.chanllenge_mode);
		// The loading scene, level 1, is left holding 2, the scene it goes on to.
		Assert.Equal(2, MidLoading.loadlevel);
		Assert.Equal(1, Engine.LoadedLevel);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TriesComeBackOneEveryFourHoursUpToThree()
	{
		// The TDM item reads challengenum1. It was empty 4 h 10 s ago, so one try is back and the
		// next is 3:59:50 away. Item 3 reads challengenum0: 13 h is three full periods, capped at
		// 3.
		MenuUIController m = Start("challengenum1=0", "challengetime1=" + Ticks(4 * 3600 + 10), "challengenum0=0", "challengetime0=" + Ticks(13 * 3600));
		World.Tap("challengebtn");
		Assert.Equal("1/3", m.challengeui.challengeitem[0].numlabel.text);
		Assert.StartsWith("Next Chance 03:5", m.challengeui.challengeitem[0].timelabel.text);
		Assert.Equal(1, Pref("challengenum1"));
		Assert.Equal("3/3", m.challengeui.challengeitem[3].numlabel.text);
		Assert.Equal(3, Pref("challengenum0"));

		// With no tries and none due back, picbtn shows the hint instead of the difficulties.
		m = Start("challengenum1=0", "challengetime1=" + Ticks(60));
		World.Tap("challengebtn");
		Tap(m.challengeui.challengeitem[0], "picbtn");
		Assert.True(Shown(m.hitinfoui));

		// This is 10 s short of a full period, so waiting 11 s brings the third try back.
		m = Start("challengenum1=2", "challengetime1=" + Ticks(4 * 3600 - 10));
		World.Tap("challengebtn");
		Assert.Equal("2/3", m.challengeui.challengeitem[0].numlabel.text);
		World.Wait(11);
		Assert.Equal("3/3", m.challengeui.challengeitem[0].numlabel.text);
		Assert.Equal(3, Pref("challengenum1"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LockedOrUnaffordableDifficultyStartsNothing()
	{
		MenuUIController m = Start("energy=2");
		World.Tap("challengebtn");
		Challenge_item tdm = m.challengeui.challengeitem[0];
		Tap(tdm, "picbtn");
		World.Wait(0.5f);
		Tap(tdm, "medium");
		// Medium is locked here, and easy costs more than the 2 energy held: each shows its own
		// panel and spends nothing.
		Assert.True(Shown(m.hitinfoui));
		Tap(tdm, "easy");
		Assert.True(Shown(m.chargeui));
		Assert.Equal(2, Pref("energy"));
		// The default 3 means challengenum1 was never written.
		Assert.Equal(3, PlayerPrefs.GetInt("challengenum1", 3));
		Assert.Equal(0, Engine.LoadedLevel);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BoxesAreBoughtWithDiamondsAndOpenedAll()
	{
		MenuUIController m = Start("diamond=100");
		World.Tap("boxbtn");
		BoxUI box = m.rewardui.boxui;
		Tap(box, "buyonebtn");
		Tap(box, "buytenbtn");
		// One box and ten boxes together cost 95 of the 100 diamonds, leaving 11 boxes.
		Assert.Equal(5, Pref("diamond"));
		Assert.Equal(11, Pref("haveboxnum"));
		World.Wait(0.5f);
		Assert.Equal("11", box.shownumlabel.text);
		Tap(box, "buyfivebtn");
		// Five more cost more than the 5 diamonds left, so the top-up screen opens and no box is
		// added.
		Assert.True(Shown(m.chargeui));
		Assert.Equal(11, Pref("haveboxnum"));
		MenuBackController.instance.BackFun();
		Tap(box, "openallbtn");
		Assert.True(Shown(box.openboxui));
		Assert.Equal(0, Pref("haveboxnum"));
		Assert.Equal(11, Pref("allopenboxnum"));
		Assert.Equal(1, Pref("daytask4"));
		Assert.True(Enumerable.Range(0, 10).Sum(i => Pref("piecenum" + i)) >= 1);
		Assert.True(Pref("diamond") > 5 || Pref("coin") > 200 || Pref("energy") > 30);
		World.Wait(2);
		Tap(box.openboxui, "backbgbtn");
		Assert.False(Shown(box.openboxui));
		Tap(box, "helpbtn");
		Assert.True(Shown(m.boxinfoui));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BoxPiecePoolKeepsOnlyPiecesNotYetOwned()
	{
		// With pieces 0 to 8 marked owned, only piece 9 can drop.
		MenuUIController m = Start(Enumerable.Range(0, 9).Select(i => "pieceflag" + i + "=1").Concat(new[] { "haveboxnum=9" }).ToArray());
		World.Tap("boxbtn");
		Tap(m.rewardui.boxui, "openallbtn");
		Assert.True(Pref("piecenum9") >= 1);
		Assert.Equal(0, Enumerable.Range(0, 9).Sum(i => Pref("piecenum" + i)));

		m = Start(Enumerable.Range(0, 10).Select(i => "pieceflag" + i + "=1").Concat(new[] { "haveboxnum=10" }).ToArray());
		World.Tap("boxbtn");
		Tap(m.rewardui.boxui, "openallbtn");
		Assert.Equal(0, Enumerable.Range(0, 10).Sum(i => Pref("piecenum" + i)));
		// each of the 10 boxes pays at least one diamond, 100 coins or one energy
		Assert.True(Pref("diamond") - 20 + (Pref("coin") - 200) / 100 + Pref("energy") - 30 >= 10);
		Assert.Equal(10, Pref("allopenboxnum"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AchievementPaysEachTierOnceItsTargetIsReached()
	{
		MenuUIController m = Start("item_achi0=3");
		World.Tap("rewardbtn");
		Achi_item[] items = m.rewardui.achiui.items;
		// Item 2's target is not reached, so its claim pays nothing.
		Tap(items[2], "claimbtn");
		Assert.Equal(0, Pref("star_achi2"));
		for (int i = 0; i < 3; i++) Tap(items[0], "claimbtn");
		Assert.Equal(3, Pref("star_achi0"));
		// Three tiers from the 200 coins and 20 diamonds defaults come to 1200 coins and 20
		// diamonds.
		Assert.Equal(1400, Pref("coin"));
		Assert.Equal(40, Pref("diamond"));
		World.Wait(1);
		Assert.Equal("1,400", World.Label("moneylabel"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DailyTaskPaysOnceAndTasksResetOnANewDay()
	{
		// The today-dated key marks the tasks as today's, and daytask4=1 marks the box task done.
		MenuUIController m = Start("daytasktime" + today + "=1", "daytask4=1");
		World.Tap("rewardbtn");
		Tap(m.rewardui, "dailybtn");
		daily_item box = m.rewardui.dailyui.items[4];
		Assert.Equal("1/1", box.scrolllabel.text);
		Tap(box, "claimbtn");
		Assert.False(Program.Touchable(box.claimbtn.gameObject));
		Assert.Equal(22, Pref("diamond"));
		// -1 marks the task as claimed and takes its button out of reach.
		Assert.Equal(-1, Pref("daytask4"));

		// A key dated yesterday resets the task counts to 0 as the menu starts.
		m = Start("daytasktime" + DateTime.Now.AddDays(-1).ToShortDateString() + "=1", "daytask4=-1", "daytask1=2");
		Assert.Equal(0, Pref("daytask4"));
		Assert.Equal(0, Pref("daytask1"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DailyBonusPaysTheDayOnceAndItsTableTurnsAfterAWeek()
	{
		MenuUIController m = Start();
		World.Tap("dailybtn");
		DailyBonusItem[] days = m.dailybonusui.bonusitems;
		Tap(days[1], "claimbtn");
		// Day 1 pays nothing before day 0. Day 0 pays 200 coins once, and the second tap pays
		// nothing.
		Tap(days[0], "claimbtn");
		Tap(days[0], "claimbtn");
		Assert.Equal(400, Pref("coin"));
		Assert.Equal(20, PlayerPrefs.GetInt("diamond", 20));
		Assert.Equal(1, Pref("Bonusday"));

		m = Start("Bonusday=3");
		World.Tap("dailybtn");
		Tap(m.dailybonusui.bonusitems[3], "claimbtn");
		Assert.Equal(3, Pref("piecenum0"));
		// Day 3 pays three of piece 0.
		Assert.Equal("M_Through", m.dailybonusui.bonusitems[6].getnumlabel.text);

		// Past a week, with bonusfirst=2, day 6 shows "20" and bonusfirst is reset to 0.
		m = Start("Bonusday=7", "bonusfirst=2");
		World.Tap("dailybtn");
		Assert.Equal("20", m.dailybonusui.bonusitems[6].getnumlabel.text);
		Assert.Equal(0, Pref("bonusfirst"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RewardedVideoPaysDiamondsThenCoinsAfterSevenADay()
	{
		MenuUIController m = Start();
		World.Tap("ADsBtn");
		World.Wait(0.2f);
		Assert.Equal("10", m.AdReward.getnumlabel.text);
		Tap(m.AdReward, "claimbtn");
		// The first video pays 10 diamonds over the default 20, and DiamondAdTimes counts it.
		Assert.Equal(30, Pref("diamond"));
		Assert.Equal(1, Pref("DiamondAdTimes"));

		// After seven diamond videos, today's video pays coins: 100 over the default 200.
		m = Start("AdTimes" + today + "=1", "DiamondAdTimes=7");
		Assert.Equal("+100", World.Label("AdLabel"));
		World.Tap("ADsBtn");
		World.Wait(0.2f);
		Tap(m.AdReward, "claimbtn");
		Assert.Equal(300, Pref("coin"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FreeBoxVideoGivesABoxThenWaitsAMinute()
	{
		MenuUIController m = Start();
		World.Tap("boxbtn");
		Touch(100, 150);
		Assert.Equal(1, Pref("haveboxnum"));
		// Right after paying, the icon turns to boxInvalid_icon and another touch gives no box.
		Assert.Equal("boxInvalid_icon", Adunion4Unity.iconName);
		Touch(100, 150);
		Assert.Equal(1, Pref("haveboxnum"));
		// Moving the time mark back 60 s passes the wait, and the free box icon returns.
		Adunion4Unity.lastIcon -= 60;
		World.Wait(0.1f);
		Assert.Equal("freeBox_icon", Adunion4Unity.iconName);
		Touch(100, 150);
		Assert.Equal(2, Pref("haveboxnum"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void VideoIconsUnlockAPlaneAfterThreeAndPayCoinsAndPieces()
	{
		MenuUIController m = Start();
		World.Tap("storebtn");
		// Three touches on the store icon leave planelock1 at 0.
		for (int i = 0; i < 3; i++) Touch(200, 100);
		Assert.Equal(0, Pref("planelock1"));
		Assert.StartsWith("Flanker_icon", Adunion4Unity.iconName);
		Tap(m.garageui, "upgradebtn");
		World.Wait(0.2f);
		Touch(150, 150);
		// The upgrade screen's icon pays 500 coins over the default 200.
		Assert.Equal(700, Pref("coin"));
		MenuBackController.instance.HomeFun();
		// Setting lastShowIcon far back lets the battle screen show its icon at once; the icon
		// pays three of piece 0.
		m.battleui.lastShowIcon = -1000;
		World.Tap("battlebtn");
		Touch(400, 300);
		Assert.Equal(3, Pref("piecenum0"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PieceInfoAndWhereToGetItLeadToTheChallenge()
	{
		MenuUIController m = Start("curlevel=6");
		World.Tap("challengebtn");
		Tap(m.challengeui.challengeitem[0], "helpbtn");
		World.Wait(0.2f);
		Tap(m.challinfoui.pieceitem[0], "itembtn");
		Assert.Equal("Long-Range Missile Piece", m.showpieceui.namelabel.text);
		MenuBackController.instance.HomeFun();
		World.Tap("storebtn");
		Tap(m.garageui, "item3");
		Tap(m.garageui, "piecebtn");
		GotoItem tdm = m.getpieceui.havelist.First(g => g.infolabel.text == "Team Death Match");
		Tap(tdm, "gotobtn");
		Assert.False(Shown(m.getpieceui));
		Assert.True(Shown(m.challengeui));
		Assert.Equal(MenuUIState.challengeui, MenuBackController.instance.curstate);
		// The goto button lands on the challenge screen turned back to 0, which is the TDM item.
		Assert.Equal(0f, m.challengeui.rotationY);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RankViewShowsTheRankAndItsProgress()
	{
		MenuUIController m = Start("exp=500");
		World.Tap("junxianbtn");
		Assert.Equal("Airman First Class", m.junxianui.name_label.text);
		// The label shows progress within the current rank, not the total exp.
		Assert.Equal("33/1010", m.junxianui.exp_label.text);
		Assert.True(m.junxianui.selectflag[2].enabled);

		// past Captain the steps are not increasing (15364, then 13926): the count stops at the first step not reached
		m = Start("exp=50988");
		World.Tap("junxianbtn");
		Assert.Equal("Captain", m.junxianui.name_label.text);
		Assert.Equal("14000/15364", m.junxianui.exp_label.text);

		m = Start("exp=300000");
		World.Tap("junxianbtn");
		Assert.Equal("General of the Air Force", m.junxianui.name_label.text);
		// With 300000 exp the last of the 19 rank flags is lit.
		Assert.True(m.junxianui.selectflag[18].enabled);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void OptionsChosenAreWhatGlobalInfHoldsAfterARestart()
	{
		MenuUIController m = Start();
		World.Tap("settingbtn");
		foreach (string b in new[] { "musicbtn", "sfxbtn", "invertybtn", "gravityctlbtn" }) Tap(m.optionui, b);
		Assert.False(GlobalInf.ismusic);
		Assert.False(GlobalInf.issfx);
		Assert.True(GlobalInf.isinverty);
		Assert.Equal(PLANECTRLTYPE.GRAVITY, GlobalInf.PlaneCtrlType);
		Tap(m.optionui, "creditsbtn");
		Assert.True(Shown(m.creditsui));
		Tap(m.creditsui, "closebtn");
		Assert.True(Shown(m.optionui));

		// The live values are reset by hand, so the reload must restore the choices from what the
		// options screen saved.
		GlobalInf.ismusic = GlobalInf.issfx = true; GlobalInf.isinverty = false; GlobalInf.PlaneCtrlType = PLANECTRLTYPE.BUTTON;
		Application.LoadLevel(0);
		World.Wait(1);
		Assert.False(GlobalInf.ismusic);
		Assert.False(GlobalInf.issfx);
		Assert.True(GlobalInf.isinverty);
		Assert.Equal(PLANECTRLTYPE.GRAVITY, GlobalInf.PlaneCtrlType);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MoreGamesIsSeenOnceAndEscapeOnTheMainMenuAsksToExit()
	{
		MenuUIController m = Start();
		World.Tap("moregamebtn");
		// The more games view is recorded as seen.
		Assert.Equal(1, Pref("firstshowgame"));
		Input.SimulateKey(KeyCode.Escape);
		World.Wait(Program.FrameTime);
		// Escape on the main menu opens the exit prompt. nobtn closes it and leaves the menu on
		// mainui, and yesbtn requests quit.
		Assert.True(Shown(m.exitui));
		World.Wait(0.2f);
		Tap(m.exitui, "nobtn");
		Assert.False(Shown(m.exitui));
		Assert.Equal(MenuUIState.mainui, MenuBackController.instance.curstate);
		Input.SimulateKey(KeyCode.Escape);
		World.Wait(Program.FrameTime);
		Tap(m.exitui, "yesbtn");
		Assert.True(Engine.QuitRequested);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void QuittingCountsThePlayTimeAndSchedulesTheReminders()
	{
		var log = new List<string>();
		Start();
		Action<string> was = Engine.Log;
		// The engine log is captured during quit to count the notification calls, then put back.
		Engine.Log = log.Add;
		Program.Run("quit");
		Program.Quit();
		Engine.Log = was;
		Assert.True(Engine.QuitRequested);
		// The daily play time task is saved as whole seconds of Time.time.
		Assert.Equal((int)Time.time, Pref("daytask6"));
		// the energy reminder (id 0) is set only before 19:00
		Assert.Equal(DateTime.Now.Hour < 19 ? 7 : 6, log.Count(l => l.StartsWith("+++ Platform.setNotification")));
		Assert.Empty(Engine.Errors);
	}
}
