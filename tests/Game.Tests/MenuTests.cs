/*
 * Drives the menu scene as a player would, by tapping named buttons and then checking labels,
 * saved PlayerPrefs, the MenuPlayerprefs singleton and MenuBackController's state. Boot is the
 * shared start for most tests. It clears the static flags, sets the loading progress, starts the
 * world, turns the first-run guide off, writes any saved values the test asks for, and waits for
 * loading to finish. Tests that need the guide or an after-match screen repeat these steps
 * themselves and leave out one of them. Most tests end by asserting that Engine.Errors is empty;
 * the handler-exception test expects exactly one error instead.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The menu scene's jobs (gaps.md §1 A1–A11), played through the buttons a player taps.
public class MenuTests
{
	// The menu started as the player starts it, with these saved values (the first-run guide off unless given).
	static MenuPlayerprefs Boot(params object[] prefs)
	{
		// These statics outlive a test. With gameover false the menu opens normally instead of the
		// after-match screen named by MenuUIController.beginshow.
		GlobalInf.gameover = GlobalInf.menuuifirst = false;
		MenuLoad.curprogress = 100;
		World.Start();
		// This is written after World.Start and before the pairs loop, so a caller can still
		// override menufirst by passing it.
		PlayerPrefs.SetInt("menufirst", 0);
		// The arguments are name/value pairs, so their count must be even. An int value goes
		// through SetInt, and any other value is cast to string.
		for (int i = 0; i < prefs.Length; i += 2)
			if (prefs[i + 1] is int n) PlayerPrefs.SetInt((string)prefs[i], n); else PlayerPrefs.SetString((string)prefs[i], (string)prefs[i + 1]);
		// Four seconds takes the loading view past 100% so the main menu has read the prefs
		// written above.
		World.Wait(4);
		// The singleton is returned so tests can read balances such as allenergy and alldiamond
		// directly.
		return MenuPlayerprefs.instance;
	}

	/// <summary>
	/// activeInHierarchy is used so that a window under a hidden parent also counts as hidden.
	/// </summary>
	static bool Shown<T>() where T : Component { return World.Find<T>().gameObject.activeInHierarchy; }

	static MenuUIState State { get { return MenuBackController.instance.curstate; } }

	/// <summary>
	/// World.Tap returns false when a button is missing or cannot be touched, and each name here
	/// must succeed.
	/// </summary>
	static void Taps(params string[] names) { foreach (string n in names) Assert.True(World.Tap(n), "no button " + n); }

	[Fact]
	public void MenuBootsToTheMainMenuWithTheStartingPurse()
	{
		GlobalInf.gameover = GlobalInf.menuuifirst = false;
		// Starting from 40, one second of waiting shows 70%, and by four seconds the loading view
		// has closed.
		MenuLoad.curprogress = 40;
		World.Start();
		World.Wait(1);
		Assert.True(Shown<MenuLoad>());
		Assert.Equal("70%", World.Label("percentlabel"));
		World.Wait(3);
		Assert.False(Shown<MenuLoad>());
		Assert.True(Shown<MainUI>());
		Assert.Equal(MenuUIState.mainui, State);
		// These are the starting purse with nothing saved: 200 coins, 20 diamonds and full energy.
		Assert.Equal("200", World.Label("moneylabel"));
		Assert.Equal("20", World.Label("diamondlabel"));
		Assert.Equal("30/30", World.Label("energylabel"));
		Assert.Empty(Engine.Errors);
		GlobalInf.menuuifirst = false;
	}

	[Fact]
	public void AfterAMatchTheMenuOpensTheScreenTheMatchAsked()
	{
		// gameover is true only during World.Start, which makes the menu open the beginshow
		// screen. It is cleared afterwards so later logic runs as usual.
		GlobalInf.gameover = true;
		// level_energy asks for the battle screen with the shop's energy tab open over it.
		MenuUIController.beginshow = BeginShow.level_energy;
		MenuLoad.curprogress = 0;
		World.Start();
		GlobalInf.gameover = false;
		World.Wait(4);
		Assert.True(Shown<BattleUI>());
		Assert.True(Shown<ChargeUI>());
		Assert.True(World.Find<ChargeUI>().isenergy);
		Assert.False(Shown<MainUI>());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EnergyComesBackOneEvery300Seconds()
	{
		// The start time is set 601 seconds back, at 10,000,000 ticks per second. That covers two
		// whole 300 s periods, so 20 becomes 22 with 1 s of the third period already spent.
		var p = Boot("energy", 20, "energystarttime", (DateTime.Now.Ticks - 601 * 10000000L).ToString());
		Assert.Equal("22/30", World.Label("energylabel"));
		// One-second frames run until one second is left on UplineUI.caltime. The energy is still
		// 22 here, and the next frame adds the third point.
		for (int i = World.Find<UplineUI>().caltime; i > 1; i--) Engine.Frame(1f);
		Assert.Equal(22, p.allenergy);
		Engine.Frame(1f);
		Assert.Equal("23/30", World.Label("energylabel"));
		// The refill is written to PlayerPrefs straight away, not only shown on screen.
		Assert.Equal(23, PlayerPrefs.GetInt("energy"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ChoosingAPlaneAndLeavingTheMainMenuSavesStartplane()
	{
		// Unlocking plane 1 makes nextbtn land on the Gryphon.
		Boot("planelock1", 0);
		Taps("nextbtn");
		Assert.Equal("Gryphon", World.Label("planenamelabel"));
		// startplane is only saved when the main menu is left, not when a plane is picked.
		Assert.Equal(0, PlayerPrefs.GetInt("startplane"));
		Taps("battlebtn");
		Assert.Equal(1, PlayerPrefs.GetInt("startplane"));
		Assert.Equal(1, GlobalInf.CurPlayerAtt.planeindex);
		Assert.Equal(1200 + 100, GlobalInf.CurPlayerAtt.curheal.maxhp);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheFirstRunGuideLeadsFromBattleToTheFirstLevelAndBlocksBack()
	{
		// These are Boot's steps without menufirst = 0, so the first-run guide runs.
		GlobalInf.gameover = GlobalInf.menuuifirst = false;
		MenuLoad.curprogress = 100;
		World.Start();
		World.Wait(4);
		Assert.Equal("Welcome to Sky Fighters! Let's learn to fight first!", World.Label("hintlabel"));
		// Escape is swallowed while the guide is up, so the menu stays in mainui.
		Input.SimulateKey(KeyCode.Escape);
		World.Wait(0.1f);
		Assert.Equal(MenuUIState.mainui, State);
		Taps("battlebtn");
		// the guide's background covers all but the button it points at
		Assert.False(World.Tap("btn2"));
		Assert.False(World.Tap("homebtn"));
		// btn1 and then levelbtn are the buttons the guide points at in turn.
		Taps("btn1", "levelbtn");
		Assert.True(Shown<StartUI>());
		Assert.Equal("level1-1", World.Label("titlename"));
		Taps("startbtn");
		Assert.False(GlobalInf.menuuifirst);
		// The default of 1 means a 0 here proves the guide wrote the flag when the level started.
		Assert.Equal(0, PlayerPrefs.GetInt("menufirst", 1));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AfterTheFirstLostLevelTheGarageGuideShowsTheUpgradePanel()
	{
		GlobalInf.gameover = true;
		MenuUIController.beginshow = BeginShow.garage;
		MenuLoad.curprogress = 0;
		World.Start();
		GlobalInf.gameover = false;
		// menufirst 2 is written after Start and before the menu loads, which selects the garage
		// stage of the guide.
		PlayerPrefs.SetInt("menufirst", 2);
		World.Wait(4);
		Assert.True(Shown<GarageUI>());
		Assert.StartsWith("You can change fighters here.", World.Label("hintlabel"));
		Taps("upgradebtn");
		Assert.True(Shown<UpgradeUI>());
		Assert.Equal("You can change your equipments or upgrade them here", World.Label("hintlabel"));
		Taps("bgbtn");
		Assert.False(Shown<GuideUI>());
		// The guide's listener must be removed from upgradebtn when it ends, or a later tap would
		// reopen the guide.
		Assert.DoesNotContain(World.Find<GarageUI>().upgradebtn.onClick.GetInvocationList(), d => d.Target is GuideUI);
		Assert.Equal(0, PlayerPrefs.GetInt("menufirst", 1));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BuyingAPlaneWithEnoughDiamondsUnlocksItAndTakesThePrice()
	{
		// Plane 2 costs 20 diamonds, which is the whole starting purse, so the balance ends at 0.
		var p = Boot("exp", 160, "armourlock1", 0);
		Taps("storebtn", "item2");
		Assert.Equal("Flanker-X", World.Label("planenamelabel"));
		Assert.Equal("20", World.Label("buynumlabel"));
		Taps("buybtn", "okbtn");
		Assert.Equal(0, p.alldiamond);
		Assert.Equal("0", World.Label("diamondlabel"));
		// The default of 1 makes a 0 here proof that the unlock was saved.
		Assert.Equal(0, PlayerPrefs.GetInt("planelock2", 1));
		Assert.Equal(2, PlayerPrefs.GetInt("startplane"));
		Assert.Equal(2, PlayerPrefs.GetInt("item_achi2"));
		Assert.Equal(1, PlayerPrefs.GetInt("armourtype2"));
		// A finished purchase leaves the menu in the garage state.
		Assert.Equal(MenuUIState.garageui, State);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void APlaneIsNotSoldBelowItsRankOrForTooFewDiamondsOrPieces()
	{
		// 19 diamonds is one short of the 20 that plane 2 costs.
		var p = Boot("exp", 1477, "diamond", 19, "piecenum0", 14);
		// the garage opens on the plane flown, and its own rank is the one asked
		Taps("storebtn", "needrankbtn");
		Assert.Equal("\"Airman Basic\" rank required.", World.Label("hitinfolabel"));
		World.Wait(2);
		// item5's rank check fails before any price is looked at.
		Taps("item5", "buybtn");
		Assert.Equal("\"Technical Sergeant\" rank required.", World.Label("hitinfolabel"));
		World.Wait(2);
		// Plane 2 passes the rank check but the diamonds are short, so the shop opens on the tab
		// marked by selectfors[1].
		Taps("item2", "buybtn", "okbtn");
		Assert.True(Shown<ChargeUI>());
		Assert.True(World.Find<ChargeUI>().selectfors[1].enabled);
		// item3 is short of pieces, which opens GetPieceUI rather than the shop.
		Taps("closebtn", "item3", "buybtn", "okbtn");
		Assert.True(Shown<GetPieceUI>());
		// None of the failed attempts changed the balances or unlocked anything beyond plane 0.
		Assert.Equal(19, p.alldiamond);
		Assert.Equal(14, p.piecenum[0]);
		Assert.Equal(new[] { 0 }, p.GetUnlockPlane());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void WeaponsAreUpgradedUnlockedAndEquippedForCoins()
	{
		var p = Boot("coin", 500, "planelock1", 0, "startplane", 1);
		Taps("storebtn", "upgradebtn");
		Assert.True(Shown<UpgradeUI>());
		Assert.Equal("Plate Armour 1", World.Label("weaponname"));
		Taps("upgradebtn");
		// The first armour upgrade costs 100, taking 500 down to 400.
		Assert.Equal(400, p.allmoney);
		Assert.Equal(1, PlayerPrefs.GetInt("armourlockcurlv0"));
		Assert.Equal("Lv.2", World.Label("levellabel"));
		Taps("multiplemissilebtn");
		Assert.Equal("Multiple Target Missile 1", World.Label("weaponname"));
		Taps("longmissilebtn");
		Assert.Equal("Long-Range Missile 1", World.Label("weaponname"));
		// Unlocking gun 2 costs 300, taking 400 down to 100.
		Taps("machinebtn", "item2", "unlockbtn");
		Assert.Equal(100, p.allmoney);
		Assert.Equal(0, PlayerPrefs.GetInt("gunlock1", 1));
		Assert.Equal(1, PlayerPrefs.GetInt("guntype1"));
		// Equipping gun 1 sets guntype1 to 0, and its upgrade costs 80, taking 100 down to 20.
		Taps("item1", "equipedbtn", "upgradebtn");
		Assert.Equal(0, PlayerPrefs.GetInt("guntype1", -5));
		Assert.Equal(20, p.allmoney);
		Assert.Equal(1, PlayerPrefs.GetInt("gunlockcurlv0"));
		// 20 coins cannot pay for the next upgrade, so nothing is spent and the shop opens on the
		// tab marked by selectfors[0].
		Taps("upgradebtn");
		Assert.Equal(20, p.allmoney);
		Assert.True(Shown<ChargeUI>());
		Assert.True(World.Find<ChargeUI>().selectfors[0].enabled);
		// After the two paid upgrades, daytask3 is expected to read 2.
		Assert.Equal(2, PlayerPrefs.GetInt("daytask3"));
		Assert.Empty(Engine.Errors);
	}

	// What a window shows only after its own step (a rank check, an allowed and locked weapon, an unclaimed tier, a flipped card)
	// can't be tapped while the window is hidden.
	[Fact]
	public void ButtonsInAHiddenWindowCannotBeTapped()
	{
		var p = Boot("star_achi6", 3, "item_achi6", 500);
		Taps("storebtn", "item2");
		// okbtn belongs to the buy confirmation, which only appears after buybtn is tapped.
		Assert.False(World.Tap("okbtn"));
		Assert.Equal(1, PlayerPrefs.GetInt("planelock2", 1));
		Taps("item0", "upgradebtn", "item3");
		Assert.Equal("Plate Armour 3", World.Label("weaponname"));
		Assert.False(World.Tap("unlockbtn"));
		Assert.Equal(20, p.alldiamond);
		// HomeFun returns to the main menu without a tap, because the current window's own buttons
		// are not the point of the check.
		MenuBackController.instance.HomeFun();
		Taps("rewardbtn");
		Assert.False(World.Tap("items6/claimbtn"));
		MenuBackController.instance.HomeFun();
		Taps("challengebtn");
		Assert.False(World.Tap("challengeitem0/easy"));
		Assert.Equal(0, PlayerPrefs.GetInt("challengenum1"));
		Assert.Equal(MenuUIState.challengeui, State);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AnExceptionInATappedHandlerIsLoggedAndPlayGoesOn()
	{
		Boot();
		// The handler is added with +=, so the button's own handler still runs beside the throwing
		// one.
		MenuUIController.instance.mainui.battlebtn.onClick += b => { throw new InvalidOperationException("handler"); };
		Assert.True(World.Tap("battlebtn"));
		// Exactly one error is logged, and it is the exception thrown above.
		Assert.IsType<InvalidOperationException>(Assert.Single(Engine.Errors));
		Assert.True(Shown<BattleUI>());
		// The menu still answers taps after the exception.
		Assert.True(World.Tap("btn1"));
	}

	[Fact]
	public void TheShopSellsEnergyForDiamondsAndRealMoneyPacksGiveNothingUnpaid()
	{
		var p = Boot("diamond", 96);
		// energy0 and energy1 together cost 6 diamonds and add 6 energy, giving 96→90 and 36/30.
		Taps("energybtn", "energy0", "energy1");
		Assert.Equal(90, p.alldiamond);
		Assert.Equal("36/30", World.Label("energylabel"));
		// The four energy2 taps cost 80 diamonds in all (90→10) and raise maxenergy to 60.
		Taps("energy2", "energy2", "energy2", "energy2");
		Assert.Equal(10, p.alldiamond);
		Assert.Equal(60, PlayerPrefs.GetInt("maxenergy"));
		Assert.Equal(3, PlayerPrefs.GetInt("energylimittimes"));
		// These taps spend the last 10 diamonds. The final tap is short of diamonds, which
		// switches the shop to the tab marked by selectfors[1].
		Taps("energy1", "energy1", "energy0");
		Assert.Equal(0, PlayerPrefs.GetInt("diamond"));
		Assert.Equal(46, PlayerPrefs.GetInt("energy"));
		Assert.True(World.Find<ChargeUI>().selectfors[1].enabled);
		// money5 is a real-money pack. Unpaid, it changes neither balance.
		Taps("diamond0", "moneybtn", "money5");
		World.Wait(0.5f);
		Assert.Equal(0, p.alldiamond);
		Assert.Equal(200, p.allmoney);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AnIslandIsUnlockedWithCoinsOnceTheLevelsBeforeItArePlayed()
	{
		var p = Boot("curlevel", 6, "coin", 600);
		// btn3 is refused because the levels before that island have not been played.
		Taps("battlebtn", "btn3");
		Assert.Equal("Please complete the front levels.", World.Label("hitinfolabel"));
		World.Wait(2);
		Taps("btn2");
		// Island 2 costs 500, so 600 coins leave 100.
		Assert.Equal("spend 500", World.Label("spendnumlabel"));
		Taps("buybtn");
		Assert.Equal(100, p.allmoney);
		Assert.Equal(1000000, PlayerPrefs.GetInt("biglevel1"));
		Assert.Equal("0/18", World.Label("starlabels1"));
		Taps("btn1");
		Assert.True(Shown<LevelUI>());
		// nextwi being fully shown is part of what the test expects once island 2 opens.
		Assert.Equal(1, World.Find<LevelUI>().nextwi.alpha);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheLevelListShowsStarsAndTheIslandChestsPayOnce()
	{
		var p = Boot("biglevel0", 1333333, "biglevel1", 1000000, "curlevel", 5);
		Taps("battlebtn");
		// 18 is the star total on the battle screen, built from the biglevel values seeded in
		// Boot.
		Assert.Equal("18", World.Label("allstarlabel"));
		Taps("btn1");
		var l = World.Find<LevelUI>();
		Assert.Equal(3, l.levelitems[5].startrueflag.Count(f => f.enabled));
		Taps("boxbtn2");
		Assert.Equal("10", World.Label("rewardlabels1"));
		Taps("claimbtn");
		World.Wait(1);
		Taps("boxbtn1", "claimbtn");
		World.Wait(1);
		// The start of 20 diamonds plus 10 from boxbtn2 and 5 from boxbtn1.
		Assert.Equal(20 + 10 + 5, p.alldiamond);
		// The start of 200 coins plus 1000 and 500 from the two chests.
		Assert.Equal(200 + 1000 + 500, PlayerPrefs.GetInt("coin"));
		Assert.Equal(1, PlayerPrefs.GetInt("haveboxnum"));
		// A chest that was already claimed only shows a message when tapped again.
		Taps("boxbtn1");
		Assert.Equal("You have received the rewards", World.Label("hitinfolabel"));
		World.Wait(2);
		Taps("nextbtn");
		// After nextbtn, 1.2 s is waited before tapping the next island's chest.
		World.Wait(1.2f);
		Taps("boxbtn1");
		Assert.Equal("Stars are not enough!", World.Label("hitinfolabel"));
		World.Wait(2);
		Taps("levelitems6/levelbtn");
		Assert.Equal("Please complete the front levels.", World.Label("hitinfolabel"));
		// The refused taps did not change the diamonds.
		Assert.Equal(35, p.alldiamond);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StartingALevelSpendsItsEnergyAndHandsTheModeAndLevelToTheGameScene()
	{
		// curlevel 3 opens levels up to index 3, which is shown as level1-4.
		Boot("curlevel", 3);
		Taps("battlebtn", "btn1", "levelitems3/levelbtn");
		Assert.Equal("level1-4", World.Label("titlename"));
		Assert.Equal("70", World.Label("explabel"));
		// The mode is set to challenge beforehand so the test can show that startbtn resets it to
		// level.
		GlobalInf.gamemode = TASKMODE.chanllenge;
		Taps("startbtn");
		Assert.Empty(Engine.Errors);
		// The level costs 3 energy: 30→27.
		Assert.Equal(27, PlayerPrefs.GetInt("energy"));
		Assert.Equal(0, PlayerPrefs.GetInt("levelfirst_start3", 1));
		Assert.Equal(TASKMODE.level, GlobalInf.gamemode);
		Assert.Equal(3, GlobalInf.CurrentLevel);
		// Scene 1 loads first, with MidLoading.loadlevel naming scene 2 as the target; scene 2 has
		// loaded by the 0.2 s check.
		Assert.Equal(1, Engine.LoadedLevel);
		Assert.Equal(2, MidLoading.loadlevel);
		World.Wait(0.2f);
		Assert.Equal(2, Engine.LoadedLevel);
	}

	[Fact]
	public void StartingALevelWithTooLittleEnergyOpensTheShopsEnergyTab()
	{
		// 2 energy is below the 3 a level costs.
		var p = Boot("energy", 2);
		Taps("battlebtn", "btn1", "levelitems0/levelbtn", "startbtn");
		Assert.True(World.Find<ChargeUI>().isenergy);
		Assert.Equal(MenuUIState.chargeui, State);
		Assert.Equal(2, p.allenergy);
		// No scene was loaded, so the level did not start.
		Assert.Equal(0, Engine.LoadedLevel);
		Assert.Empty(Engine.Errors);
	}
}
