/*
 * Plays the game scene's story levels through the HUD. Press, Stick and Steer stand in for the
 * buttons and the joystick. Game sets the static globals and a loadout and then starts scene 2
 * directly. FlyLevel0 flies level 0's tasks in order. Tests check task results, the result, relive
 * and pause screens, time scale and saved prefs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Issue 7, gaps §1 B1-B5 and B10: the game scene's story-level flow, played through the HUD as a player plays it.
public class StoryTests
{
	const float dt = Program.FrameTime;

	/// <summary>
	/// The name is also the assert message, so a button that refused the press shows up in the
	/// failure.
	/// </summary>
	static void Press(string name, bool down) { Assert.True(Program.Press(name, down), name); }
	/// <summary>
	/// This touch is shared across Stick calls, so repeated calls drag one finger instead of
	/// pressing again.
	/// </summary>
	static UICamera.MouseOrTouch touch;
	// The stick: a finger down on its area, then dragged by (x, y) UI units from there.
	static void Stick(float x, float y)
	{
		Joystick j = World.Find<Joystick>();
		// A new touch starts at (100, 100) only when there is none or the stick was released.
		// currentTouch is set only around onPress, so the stick reads that starting point.
		if (touch == null || !j.isPressed) { touch = new UICamera.MouseOrTouch { pos = new Vector2(100, 100) }; UICamera.currentTouch = touch; j.joyStickAreaBtn.onPress(j.joyStickAreaBtn.gameObject, true); UICamera.currentTouch = null; }
		touch.pos = new Vector2(100 + x, 100 + y);
	}
	// One frame with the stick steering the nose at a point.
	static void Steer(Vector3 at)
	{
		Transform t = PlaneMoveController.instance.transform;
		Vector3 v = at - t.position, f = t.forward;
		// DeltaAngle gives the signed turn from the nose's heading to the target's heading, within
		// ±180°.
		float yaw = Mathf.DeltaAngle(Mathf.Atan2(f.x, f.z) * Mathf.Rad2Deg, Mathf.Atan2(v.x, v.z) * Mathf.Rad2Deg);
		// This is the target's elevation angle minus the nose's pitch. f.y is clamped so Asin
		// stays within its domain despite rounding.
		float pitch = (Mathf.Atan2(v.y, new Vector2(v.x, v.z).magnitude) - (float)Math.Asin(Mathf.Clamp(f.y, -1, 1))) * Mathf.Rad2Deg;
		// Both angles are doubled and clamped to ±50 stick units. For example, a target 10° right
		// and 30° up gives (20, 60), which clamps to (20, 50).
		Stick(Mathf.Clamp(yaw * 2, -50, 50), Mathf.Clamp(pitch * 2, -50, 50));
		World.Wait(dt);
	}

	// Scene 2 as the loading scene leaves it (GameLoad at 90%), with plane 0's starting loadout (MainUI.enable → SetGlobalWeapon).
	static void Game(bool first = false, int level = 0)
	{
		// gamefirst selects the tutorial, and gameover is cleared so the scene starts play.
		GlobalInf.gamemode = TASKMODE.level; GlobalInf.CurrentLevel = level; GlobalInf.gamefirst = first; GlobalInf.gameover = false;
		// These values match what the loading scene leaves at 90%, so scene 2 finishes loading by
		// itself.
		GlobalInf.loading_over = false; GameLoad.curprogress = 90; MidLoading.loadlevel = 2;
		// A fresh PlayerAtt is used so no loadout from an earlier test carries over.
		PlayerAtt a = GlobalInf.CurPlayerAtt = new PlayerAtt();
		a.curheal.maxhp = 1100; a.curheal.def = 10;
		a.curweapon.machgun = a.curweapon.machgun_pen = 20; a.curweapon.machgun_max = 30; a.curweapon.machgun_fill_time = 4;
		a.curweapon.missile = 1000; a.curweapon.missile_pen = 30; a.curweapon.missile_max = 2; a.curweapon.missile_fill_time = 8;
		World.Start(2);
		var _ = Adunion4Unity.Instance;
	}

	// Level 0 as a player flies it: full throttle and pull up off the runway, shoot the fighter down as it comes
	// (its hit through the game's damage path stands in for the aim), then down to the ground and brake to a stop.
	static void FlyLevel0()
	{
		TasksController tc = TasksController.instance; PlaneMoveController pm = PlaneMoveController.instance;
		Press("accflagBtn", true);
		// The loop is capped at 3000 frames so a stuck flight ends the test instead of hanging it.
		for (int n = 0; n < 3000 && !tc.is_gameover; n++)
		{
			Vector3 p = pm.transform.position, f = pm.transform.forward;
			// The stick stays neutral until the speed reaches 140, then pulls fully up to lift
			// off.
			if (tc.CurTask is TakeoffTask) { Stick(0, pm.speed >= 140 ? 50 : 0); World.Wait(dt); }
			else if (tc.CurTask is FightingTask)
			{
				// Any live AI is killed through its own damage path with its full MaxHP.
				foreach (AIController ai in AIPool.instance.AIList.Where(a => !a.isdie)) ai.GetDamage(ai.health_con.MaxHP, 1000, -1);
				// The plane holds level flight toward a point 1000 ahead at height 120 while the
				// fight step finishes.
				Steer(new Vector3(p.x + f.x * 1000, 120, p.z + f.z * 1000));
			}
			else if (!pm.isground) { Press("accflagBtn", false); Steer(new Vector3(p.x + f.x * 400, -100, p.z + f.z * 400)); }
			else { Stick(0, 0); Press("decflagBtn", true); World.Wait(dt); }
		}
	}

	/// <summary>
	/// After the crash, 3.1 s is waited before the relive screen is checked.
	/// </summary>
	static void Crash() { plane_smothfollow.instance.crashcollision(); World.Wait(3.1f); }
	static bool Shown<T>() where T : Component { return World.Find<T>().gameObject.activeInHierarchy; }
	/// <summary>
	/// The wait is up to 400 frames for the scene to load and finish its loading view, then half a
	/// second for it to settle.
	/// </summary>
	static void WaitForScene(int level) { for (int i = 0; i < 400 && !(Engine.LoadedLevel == level && GlobalInf.loading_over); i++) World.Wait(dt); World.Wait(0.5f); }

	[Fact]
	public void StoryLevelFromTheMenuPaysTheWinAndSavesTheNextLevel()
	{
		GlobalInf.gameover = false;
		World.Start(0);
		// Clearing gamefirst skips the first-flight tutorial.
		PlayerPrefs.SetInt("gamefirst", 0); GlobalInf.gamefirst = false;
		World.Wait(4);
		foreach (string b in new[] { "battlebtn", "btn1", "levelbtn", "startbtn" }) { Assert.True(World.Tap(b), b); World.Wait(0.5f); }
		for (int i = 0; i < 100 && Engine.LoadedLevel != 2; i++) World.Wait(dt);
		World.Wait(dt);
		Assert.True(Shown<GameLoad>());
		Assert.Equal(0, GameUIController.instance.mainui2d.alpha);
		// While the loading view is up, the pool holds one AI, already dead.
		Assert.Equal(new[] { true }, AIPool.instance.AIList.Select(a => a.isdie));
		WaitForScene(2);
		Assert.False(Shown<GameLoad>());
		Assert.Equal(1, GameUIController.instance.mainui2d.alpha);
		World.Wait(0.6f);
		Assert.Equal("Take off from the runway", World.Label("hitinfo_label"));
		FlyLevel0();
		World.Wait(3.6f);
		Assert.Equal(new[] { true, true, true }, TasksController.instance.TaskIsSuccess);
		Assert.True(Shown<ResultUI_level_win>());
		Assert.Equal("40", World.Label("explabel"));
		Assert.Equal("100", World.Label("moneylabel"));
		Assert.True(World.Tap("mainbtn"));
		WaitForScene(0);
		Assert.True(Shown<MainUI>());
		// The menu's 200 coins plus the 100 won.
		Assert.Equal("300", World.Label("moneylabel"));
		// The level's 3 energy was spent when it started.
		Assert.Equal("27/30", World.Label("energylabel"));
		Assert.Equal(40, PlayerPrefs.GetInt("exp"));
		Assert.Equal(1, PlayerPrefs.GetInt("curlevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("nextlevel"));
		Assert.Equal(111, PlayerPrefs.GetInt("levelstar0"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FirstFlightTutorialWaitsForEachControlAndEndsInAFullWin()
	{
		// first = true selects the first-flight tutorial.
		Game(true);
		World.Wait(3.5f);
		TasksController tc = TasksController.instance; PlaneMoveController pm = PlaneMoveController.instance; plane_smothfollow me = plane_smothfollow.instance;
		GuideTask g = World.Find<GuideTask>();
		Assert.Equal(1, g.curstep);
		World.Wait(1);
		// The guide pauses the game by setting timeScale to 0 while it waits for the player.
		Assert.Equal(0, Time.timeScale);
		// only the HUD's speed group is shown yet
		Assert.False(Program.Tap("pausebtn"));
		Assert.False(Program.Press("machinegunbtn", true));
		Assert.Equal(0, pm.speed);
		Press("accflagBtn", true);
		for (int n = 0; n < 2000 && !tc.is_gameover; n++)
		{
			// Steps 1 and 2 only need time to pass; step 2 also needs the stick pulled up.
			if (g.curstep < 3) { if (g.curstep == 2) Stick(0, 40); World.Wait(dt); continue; }
			// despos is private, so reflection reads the point that step 3 asks the player to fly
			// to.
			if (g.curstep == 3) { Steer((Vector3)typeof(GuideTask).GetField("despos", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(g)); continue; }
			AIController ai = AIPool.instance.AIList[0];
			// A paused game in the fight means the guide is waiting for a weapon. The machine gun
			// comes first, then the missile.
			if (Time.timeScale == 0)
			{
				bool gun = !me.machinegunFlag;
				Assert.Equal(gun ? "click the machinegun button and fire!" : "click the missile button and fire!", World.Label("hitinfo_label"));
				Press(gun ? "machinegunbtn" : "singlemissilebtn", true);
			}
			Vector3 l = pm.transform.InverseTransformPoint(ai.m_transform.position);
			// The target counts as behind unless it is more than 100 units ahead in the plane's
			// own frame beyond its sideways and vertical offsets. When it is behind, the plane
			// brakes to let it pass.
			bool behind = l.z < Mathf.Abs(l.x) + Mathf.Abs(l.y) + 100;
			// The throttle buttons are switched only when the choice changes.
			if (behind != pm.decflagstate) { Press("accflagBtn", !behind); Press("decflagBtn", behind); }
			Steer(ai.m_transform.position);
		}
		Assert.True(tc.is_gameover);
		Assert.True(me.machinegunFlag && me.singlemissileFlag);
		Assert.Equal(1, me.fightinfo.killnum_plane);
		World.Wait(3.6f);
		Assert.True(Shown<ResultUI_level_win>());
		Assert.All(World.Find<ResultUI_level_win>().starflag.Take(3), s => Assert.True(s.enabled));
		Assert.Equal(0, PlayerPrefs.GetInt("gamefirst", 1));
		Assert.Equal(111, PlayerPrefs.GetInt("levelstar0"));
		Assert.Equal(1, PlayerPrefs.GetInt("item_achi6"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LostLevelPaysItsShareAndOpensTheGarageGuideOnlyTheFirstTime()
	{
		Game();
		World.Wait(1.2f);
		Crash();
		Assert.True(Shown<ReliveUI>());
		Assert.Equal(0, Time.timeScale);
		Assert.True(World.Tap("nobtn"));
		ResultUI_level_lose lose = World.Find<ResultUI_level_lose>();
		Assert.True(lose.gameObject.activeInHierarchy);
		// A loss pays 12 exp and 30 coins, so 200 coins become 230.
		Assert.Equal("12", World.Label("explabel"));
		Assert.Equal("30", World.Label("moneylabel"));
		Assert.Equal(12, PlayerPrefs.GetInt("exp"));
		Assert.Equal(230, PlayerPrefs.GetInt("coin"));
		// On the first loss, the guide panel shows, with strongbtn moved under parentwi and the
		// finger placed on it.
		Assert.Equal(1, lose.guidepanel.alpha);
		Assert.Equal(lose.parentwi, lose.strongbtn.transform.parent);
		Assert.Equal(lose.strongbtn.transform, lose.fingerflag.parent);
		Assert.Equal(0, PlayerPrefs.GetInt("falsefirst", 1));
		Assert.Equal(2, PlayerPrefs.GetInt("menufirst"));
		// These flags record that the first loss has happened, and menufirst 2 makes the menu open
		// the garage guide.
		Assert.Equal(0, PlayerPrefs.GetInt("levelfirst_lose0", 1));
		Assert.True(World.Tap("strongbtn"));
		WaitForScene(0);
		Assert.True(Shown<GarageUI>());
		Assert.Empty(Engine.Errors);

		Game();
		// falsefirst 0 is written after Game and before the crash, so the second loss is not
		// treated as the first.
		PlayerPrefs.SetInt("falsefirst", 0);
		World.Wait(1.2f);
		Crash();
		World.Tap("nobtn");
		Assert.True(Shown<ResultUI_level_lose>());
		lose = World.Find<ResultUI_level_lose>();
		Assert.NotEqual(lose.parentwi, lose.strongbtn.transform.parent);
		World.Wait(0.6f);
		// Without the guide, colliderwi stays hidden.
		Assert.Equal(0, lose.colliderwi.alpha);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RetrySpendsTheLevelsEnergyOrOpensTheEnergyShop()
	{
		Game();
		World.Wait(1.2f);
		Crash();
		World.Tap("nobtn");
		Assert.True(World.Tap("retrybtn"));
		// A retry spends the level's 3 energy: 30→27.
		Assert.Equal(27, PlayerPrefs.GetInt("energy"));
		WaitForScene(2);
		Assert.Equal(1, TasksController.instance.GetTasknum());
		Assert.False(GlobalInf.gameover);

		Game();
		// 2 energy is below the 3 a retry needs, so the game returns to the menu with the shop
		// open.
		PlayerPrefs.SetInt("energy", 2);
		World.Wait(1.2f);
		Crash();
		World.Tap("nobtn");
		World.Tap("retrybtn");
		Assert.Equal(2, PlayerPrefs.GetInt("energy"));
		WaitForScene(0);
		Assert.True(Shown<ChargeUI>());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PauseOptionsAndEscapeStopAndResumeTheGame()
	{
		Game();
		World.Wait(1.2f);
		Assert.True(World.Tap("pausebtn"));
		Assert.True(Shown<PauseUI_level>());
		Assert.Equal(0, Time.timeScale);
		// the pause screen lies over the HUD
		Assert.False(World.Tap("pausebtn"));
		Assert.Equal("Level 1-1", World.Label("titlename"));
		Assert.Equal("3. at least 50% HP", World.Label("taskstarlabel2"));
		World.Tap("continuebtn");
		Assert.False(Shown<PauseUI_level>());
		Assert.Equal(1, Time.timeScale);
		// Escape opens pause during play, and a second Escape resumes it.
		Input.SimulateKey(KeyCode.Escape); World.Wait(dt);
		Assert.True(Shown<PauseUI_level>());
		Input.SimulateKey(KeyCode.Escape); World.Wait(dt);
		Assert.Equal(GameUIState.normal, gamebackctl.instance.curstate);
		Assert.Equal(1, Time.timeScale);
		World.Tap("setbtn");
		Assert.True(Shown<optionUI>());
		// Options pauses the game, and closing it resumes play.
		Assert.Equal(0, Time.timeScale);
		World.Tap("closebtn");
		Assert.Equal(1, Time.timeScale);
		World.Tap("pausebtn"); World.Tap("settingbtn");
		World.Tap("creditsbtn");
		Assert.True(Shown<InterfaceUI>());
		Input.SimulateKey(KeyCode.Escape); World.Wait(dt);
		Assert.False(Shown<InterfaceUI>());
		World.Tap("closebtn");
		Assert.True(Shown<PauseUI_level>());
		// Closing settings returns to the pause screen, which is still paused.
		Assert.Equal(0, Time.timeScale);
		World.Tap("mainbtn");
		// Leaving for the menu restores normal time before the scene changes.
		Assert.Equal(1, Time.timeScale);
		WaitForScene(0);
		Assert.True(Shown<MainUI>());
		Assert.Empty(Engine.Errors);
	}

	// Issue 19: the take-off message fades in (hitinfo_appear) and out a second after hitinfo_disappear, 4 s into the step.
	[Fact]
	public void TheCentreMessageFadesInAndOut()
	{
		Game();
		World.Wait(2.5f);
		// At 2.5 s the message is on screen, and five seconds later it is gone.
		Assert.Contains("hitinfo_label: Take off from the runway", Program.Show());
		World.Wait(5);
		Assert.DoesNotContain("hitinfo_label", Program.Show());
	}

	[Fact]
	public void ReliveCostsFiveDiamondsAndPutsThePlaneBackOnTheRunway()
	{
		Game();
		World.Wait(1.2f);
		// Throttle is applied before the crash so the check at the end can show that the revived
		// plane moves again.
		Press("accflagBtn", true);
		World.Wait(2);
		Crash();
		Assert.True(World.Tap("yesbtn"));
		Assert.False(Shown<ReliveUI>());
		// Reliving costs 5 of the 20 diamonds.
		Assert.Equal(15, PlayerPrefs.GetInt("diamond"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(plane_smothfollow.instance.isdied);
		Assert.Equal(1, plane_smothfollow.instance.GetHPpercent());
		// The revived plane is within 1 unit of the level's recorded start.
		Assert.True((PlaneMoveController.instance.transform.position - DataController.instance.DataLevel[0].start_pr.pos).magnitude < 1);
		World.Wait(1);
		Assert.True(PlaneMoveController.instance.speed > 0);

		Game();
		// 3 diamonds cannot pay the 5: the hint shows and nothing is taken.
		PlayerPrefs.SetInt("diamond", 3);
		World.Wait(1.2f);
		Crash();
		World.Tap("yesbtn");
		Assert.True(Shown<ReliveUI>());
		Assert.Equal(1, World.Find<ReliveUI>().hintwi.alpha);
		Assert.Equal(3, PlayerPrefs.GetInt("diamond"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ReplayWinWithLowHpKeepsTheRecordAndPopsRankUpAndTheRatePrompt()
	{
		var log = new List<string>();
		Game();
		Engine.Log = m => log.Add(m);
		// These saved values make this a replay of an already-recorded level 0 with 150 exp.
		PlayerPrefs.SetInt("exp", 150); PlayerPrefs.SetInt("curlevel", 3); PlayerPrefs.SetInt("levelstar0", 111); PlayerPrefs.SetInt("biglevel0", 1000333);
		World.Wait(1.2f);
		// The damage is large enough that the third star (at least 50% HP) is lost.
		plane_smothfollow.instance.getdamage(700, 100, 0, true);
		FlyLevel0();
		World.Wait(3.6f);
		ResultUI_level_win win = World.Find<ResultUI_level_win>();
		Assert.True(win.starflag[0].enabled && win.starflag[1].enabled && !win.starflag[2].enabled);
		// 150 + 40 exp, and 200 + 100 coins.
		Assert.Equal(190, PlayerPrefs.GetInt("exp"));
		Assert.Equal(300, PlayerPrefs.GetInt("coin"));
		// The replay's two stars do not overwrite the saved three-star record or the curlevel
		// progress.
		Assert.Equal(111, PlayerPrefs.GetInt("levelstar0"));
		Assert.Equal(1000333, PlayerPrefs.GetInt("biglevel0"));
		Assert.Equal(3, PlayerPrefs.GetInt("curlevel"));
		World.Wait(1.5f);
		Assert.True(Shown<ShowRankUI>());
		Assert.Equal("2.Airman", World.Find<ShowRankUI>().rankflag.spriteName);
		Assert.Equal(GameUIState.rate, gamebackctl.instance.curstate);
		Assert.Equal(1, PlayerPrefs.GetInt("showrate"));
		Assert.Equal(1, win.ratewi.alpha);
		Assert.True(World.Tap("rateyesbtn"));
		Assert.Contains(log, m => m.Contains("Rating"));
		// After the prompt is answered, its close button can no longer be tapped.
		Assert.False(World.Tap("rateclosebtn"));
		Input.SimulateKey(KeyCode.Escape); World.Wait(1);
		Assert.False(Shown<ShowRankUI>());
		Assert.Equal(GameUIState.result, gamebackctl.instance.curstate);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheRatePromptIsAskedOnlyAfterTheFirstWin()
	{
		Game();
		// showrate already 1 means the prompt was shown before, so it is not offered again.
		PlayerPrefs.SetInt("showrate", 1);
		World.Wait(1.2f);
		TasksController.instance.gameover(true);
		World.Wait(5.5f);
		ResultUI_level_win win = World.Find<ResultUI_level_win>();
		Assert.True(win.gameObject.activeInHierarchy);
		Assert.Equal(0, win.ratewi.alpha);
		Assert.False(World.Tap("rateyesbtn"));
		Assert.Equal(GameUIState.result, gamebackctl.instance.curstate);
		Assert.Empty(Engine.Errors);
	}

	// The start and the battle centre that the editor recorded for the level (editlevel) or challenge (EditChaMode) being loaded.
	[Fact]
	public void ALevelOrChallengeStartsThePlaneAtItsRecordedStartAroundItsCentre()
	{
		// The same check runs for a story level and for a challenge.
		foreach (bool story in new[] { true, false })
		{
			GlobalInf.gamemode = story ? TASKMODE.level : TASKMODE.chanllenge; GlobalInf.CurrentLevel = 1; GlobalInf.chanllengeid = 7; GlobalInf.chanllenge_mode = 0;
			GlobalInf.gamefirst = false; GlobalInf.gameover = false; MidLoading.loadlevel = 2;
			World.Start(1);
			while (Engine.LoadedLevel != 2) World.Wait(dt);
			DataController d = DataController.instance;
			PosRot start = story ? d.DataLevel[1].start_pr : d.tdmdata[0].gcinfo.start_pr;
			// The recorded start and centre are overwritten after scene 2 loads and before the
			// next frame, so the plane's placement has to read these values.
			start.pos = new Vector3(300, 0, -800); start.rot = new Vector3(0, 90, 0);
			if (story) d.DataLevel[1].center = new Vector3(100, 0, 500); else d.tdmdata[0].gcinfo.center = new Vector3(100, 0, 500);
			World.Wait(dt);
			Transform t = PlaneMoveController.instance.transform;
			Assert.Equal(start.pos, t.position);
			// The yaw is compared to 3 decimal places.
			Assert.Equal(90f, t.eulerAngles.y, 3);
			Assert.Equal(new Vector3(100, 0, 500), GlobalInf.centerpoint);
		}
		Assert.Empty(Engine.Errors);
	}

	// A phone tilted back pulls the nose up, as the stick does; the stick is hidden.
	[Fact]
	public void GravityControlFliesThePlaneByTiltingThePhone()
	{
		// Gravity control is set before the scene starts. It is put back to BUTTON before the
		// asserts, so a failing assert cannot leave this static changed for other tests.
		GlobalInf.PlaneCtrlType = PLANECTRLTYPE.GRAVITY;
		Game();
		World.Wait(1.2f);
		Assert.False(Program.Touchable(World.Find<Joystick>().joyStickAreaBtn.gameObject));
		Press("accflagBtn", true);
		// The tilt command holds the phone tilted back for the ten seconds that follow.
		Program.Run("tilt 0 -0.75");
		World.Wait(10);
		GlobalInf.PlaneCtrlType = PLANECTRLTYPE.BUTTON;
		Assert.False(PlaneMoveController.instance.isground);
		Assert.True(PlaneMoveController.instance.transform.position.y > 100);
		Assert.Empty(Engine.Errors);
	}

	// Level 1-4 opens with the hide step: fly through its points below 200 m.
	[Fact]
	public void TheHideStepIsFlownLowThroughItsPoints()
	{
		// Level index 3 is level 1-4.
		Game(false, 3);
		World.Wait(1.2f);
		TasksController tc = TasksController.instance;
		HideTask h = tc.hidetask;
		Assert.Same(h, tc.CurTask);
		Press("accflagBtn", true);
		// Each frame steers at the current point until the hide task ends, capped at 3000 frames.
		for (int n = 0; n < 3000 && tc.CurTask == h; n++) Steer(h.DesObj.position);
		Assert.True(tc.TaskIsSuccess[0]);
		// hide_find false means the plane finished the step without being found.
		Assert.False(tc.hide_find);
		Assert.Empty(Engine.Errors);
	}
}
