using System.Linq;
using UnityEngine;
using Xunit;

// Jobs B6-B9: the challenge modes, each run to its result screen and its rewards, and back to the menu.
public class ChallengeTests
{
	// The loading scene on its way to the game as the hub's difficulty button leaves it (Challenge_item.modeclick, nextscene),
	// flying the garage's default plane; then the round's 4 s intro.
	static void Enter(int id, int mode)
	{
		// The challenge number and mode are set directly, as the hub's buttons would set them, so
		// the loading scene goes on to level 2 as a challenge round.
		GlobalInf.gamemode = TASKMODE.chanllenge; GlobalInf.chanllengeid = id; GlobalInf.chanllenge_mode = mode;
		GlobalInf.gamefirst = false; GlobalInf.gameover = false; MidLoading.loadlevel = 2;
		GlobalInf.CurPlayerAtt.curheal.maxhp = 1100; GlobalInf.CurPlayerAtt.curheal.def = 10;
		GlobalInf.CurPlayerAtt.curweapon.machgun = 20; GlobalInf.CurPlayerAtt.curweapon.machgun_pen = 20; GlobalInf.CurPlayerAtt.curweapon.machgun_max = 30;
		World.Start(1);
		Assert.NotNull(Adunion4Unity.Instance);	// made at the app's start, its callback objects kept across loads
		while (Engine.LoadedLevel != 2 || !GlobalInf.loading_over) World.Wait(0.1f);
		// 4 s intro plus half a second of margin, so the fighters are in play when the test acts.
		World.Wait(4.5f);
	}

	// Long stretches (waves' breaks, most of a 300 s round) in one-second frames; the round's end in the game's own frames.
	static void Run(float seconds) { for (float t = 0; t < seconds; t++) Engine.Frame(1); }

	// Stand-ins for the fighters' skill: a hit for the whole health through the game's damage path, credited to the shooter (-1 = the player).
	static int Down(System.Func<AIController, bool> which, int by = -1)
	{
		// The list is copied before any hit, so only those alive now are hit and counted; any the
		// hits bring into AIList (a next wave) are left alone.
		var l = AIPool.instance.AIList.Where(a => !a.isdie && which(a)).ToList();
		foreach (AIController a in l) a.GetDamage(a.health_con.MaxHP, a.health_con.ArmorVal, by);
		// Gives the game a moment to act on the deaths before the caller checks waves or results.
		World.Wait(0.1f);
		return l.Count;
	}
	static void DownPlayer(int by) { HealthController h = plane_smothfollow.instance.PlayerHealth; plane_smothfollow.instance.getdamage(h.MaxHP, h.ArmorVal, by, true); }

	/// <summary>
	/// Most keys start at 0; pass a start where a missing key should read otherwise.
	/// </summary>
	static int Pref(string key, int start = 0) { return PlayerPrefs.GetInt(key, start); }
	static bool Plane(AIController a) { return a.ai_type == AI_TYPE.aiplane; }

	[Fact]
	public void TeamDeathMatchFromTheHubPausesQuitsToItsResultAndBackToTheMenu()
	{
		GlobalInf.gameover = false;
		World.Start(0);
		PlayerPrefs.SetInt("menufirst", 0); PlayerPrefs.SetInt("gamefirst", 0); GlobalInf.gamefirst = false;
		World.Wait(4);
		Assert.True(World.Tap("challengebtn"));
		Assert.True(World.Tap("picbtn"));
		World.Wait(0.5f);
		Assert.True(World.Tap("easy"));
		Assert.Equal(7, GlobalInf.chanllengeid);
		Assert.Equal(0, GlobalInf.chanllenge_mode);
		Assert.Equal(27, Pref("energy"));
		Assert.Equal(2, Pref("challengenum1"));
		World.Wait(10);
		Assert.Equal(2, Engine.LoadedLevel);
		Assert.IsType<TeamDeathmatch>(TasksController.instance.CurTask);
		Assert.Equal(1100, plane_smothfollow.instance.PlayerHealth.MaxHP);
		// Enemies alive plus friends alive: the team round's full field.
		Assert.Equal(9, AIPool.instance.AIList.Count(a => !a.isdie) + FriendPool.instance.friendlist.Count(f => !f.isdie));

		Assert.True(World.Tap("pausebtn"));
		// Pausing stops game time, so nothing moves while the pause and result panels are checked.
		Assert.Equal(0, Time.timeScale);
		Assert.True(World.Find<PauseUITDM>().gameObject.activeInHierarchy);
		Assert.True(World.Tap("quitbtn"));
		ResultUITDM r = World.Find<ResultUITDM>();
		Assert.True(r.gameObject.activeInHierarchy);
		// 0:0 is a loss: the loss rates, scaled by the time flown, at least 1; no diamonds.
		Assert.Equal("Score:0", World.Label("friScore"));
		Assert.False(r.titlename.activeSelf);
		Assert.False(r.diamondobj.activeSelf);
		Assert.Equal(1, Pref("exp"));
		// Coins start at 200 in these rounds: 200 + the loss's minimum 1.
		Assert.Equal(201, Pref("coin"));
		Assert.Equal(1, Pref("item_achi10"));
		Assert.Equal(1, Pref("daytask2"));

		Assert.True(World.Tap("mainbtn"));
		Assert.Equal(1, Engine.LoadedLevel);
		World.Wait(9);
		Assert.Equal(0, Engine.LoadedLevel);
		Assert.True(World.Find<MainUI>().gameObject.activeInHierarchy);
		Assert.Equal("201", World.Label("moneylabel"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SurvivalAdvancesAWaveWhenItsEnemiesAreDownAndPaysTheWaveReachedOnDeath()
	{
		Enter(6, 0);
		SurvivalChanllenge s = TasksController.instance.survivalchanllenge;
		World.Wait(1);
		Assert.Equal(1, s.curwave);
		Assert.Equal(1, Down(Plane));
		Assert.Equal(2, s.curwave);
		// This counter is zero-based and names the wave just fought: 0 here while the survival's
		// own counter already reads 2, 19 after wave 20.
		Assert.Equal(0, TasksController.instance.curwave);
		World.Wait(1.5f);
		// Read 1.5 s into the break; the label counts down the seconds left before the next wave.
		Assert.Equal("wave 2 will begin in 4 sec.", World.Label("hitinfo_label"));
		World.Wait(4);
		Assert.Equal(1, Down(Plane));
		Assert.Equal(3, s.curwave);
		World.Wait(6);
		Assert.Equal(1, AIPool.instance.AIList.Count(a => !a.isdie));

		// The player falls to a live enemy, credited by its TypeIndex, so the round ends as a
		// death.
		DownPlayer(AIPool.instance.AIList.First(a => !a.isdie).TypeIndex);
		World.Wait(4);
		ResultUISur r = World.Find<ResultUISur>();
		Assert.True(r.gameObject.activeInHierarchy);
		// Two waves cleared: row 1 of the easy table (20 exp, 40 coins, 1 gem), the best wave 2.
		Assert.Equal("2", World.Label("wavelabel"));
		Assert.Equal(20, Pref("exp"));
		// 200 + 40 coins; gems 20 + 1.
		Assert.Equal(240, Pref("coin"));
		Assert.Equal(21, Pref("diamond"));
		Assert.Equal(2, Pref("surbestwave0"));
		// The piece is a random draw, so the test only checks that its flag and the saved count
		// agree.
		Assert.Equal(r.pieceobj.activeSelf ? 1 : 0, Pref("piecenum2"));
		Assert.Equal(2, Pref("item_achi11"));
		Assert.Equal(2, Pref("item_achi6"));
		Assert.Equal(1, Pref("daytask2"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SurvivalIsWonAfterTheTwentiethWave()
	{
		Enter(6, 1);
		for (int w = 1; w <= 20; w++)
		{
			// Six seconds covers the break before each wave spawns.
			Run(6);
			// Each wave must bring exactly the table's count for it; enemynum is zero-based, hence
			// w - 1.
			Assert.Equal(DataController.instance.surdata[1].enemynum[w - 1], Down(Plane));
		}
		Assert.True(TasksController.instance.is_gameover);
		Assert.Equal(19, TasksController.instance.curwave);
		World.Wait(4);
		Assert.Equal("20", World.Label("wavelabel"));
		// The last row of the medium table: 400 exp, 800 coins, 4 gems.
		Assert.Equal(400, Pref("exp"));
		// 200 + 800 coins; 20 + 4 gems.
		Assert.Equal(1000, Pref("coin"));
		Assert.Equal(24, Pref("diamond"));
		Assert.Equal(20, Pref("surbestwave1"));
		Assert.Equal(20, Pref("item_achi12"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TeamDeathMatchWonWhenTheTimerRunsOutPaysByRankWithDiamonds()
	{
		Enter(7, 0);
		Assert.Equal(5, Down(Plane));
		// 4.5 s of intro, 290 s run and 14 s waited take the 300 s round past its end to the
		// result screen.
		Run(290);
		World.Wait(14);
		ResultUITDM r = World.Find<ResultUITDM>();
		Assert.True(r.gameObject.activeInHierarchy);
		Assert.True(r.titlename.activeSelf);
		// The player tops the team (rank ratio 1.3) over the whole 300 s: 100 exp, 200 coins, 1 diamond of the easy row.
		Assert.Equal("1. You", World.Label("infoLabelsFri0name"));
		// 100 × 1.3 = 130 exp; 200 + 200 × 1.3 = 460 coins; 20 + 1 diamond.
		Assert.Equal(130, Pref("exp"));
		Assert.Equal(460, Pref("coin"));
		Assert.Equal(21, Pref("diamond"));
		Assert.Equal(5, Pref("item_achi14"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DefendTheBaseEndsWhenTheEnemyHasNoBuildingsLeft()
	{
		Enter(8, 0);
		// The nine enemy buildings, all but the planes.
		Assert.Equal(9, Down(a => a.ai_type != AI_TYPE.aiplane));
		Assert.True(TasksController.instance.is_gameover);
		// The timer has barely moved: the win came at once, yet the pay below is the whole row.
		Assert.True(TasksController.instance.defendthebase.TimeCal > 290);
		World.Wait(4);
		ResultUIDTB r = World.Find<ResultUIDTB>();
		Assert.True(r.titlename.activeSelf);
		Assert.Equal("Score:9", World.Label("friScore"));
		// A win pays the whole row whatever the time: 150 exp, 300 coins, 2 diamonds at the player's rank (first on buildings, 1.3).
		Assert.Equal("1. You", World.Label("infoLabelsFri0name"));
		// 150 × 1.3 = 195 exp; 200 + 300 × 1.3 = 590 coins; 20 + 2 diamonds.
		Assert.Equal(195, Pref("exp"));
		Assert.Equal(590, Pref("coin"));
		Assert.Equal(22, Pref("diamond"));
		Assert.Equal(1, Pref("item_achi16"));
		Assert.Equal(9, Pref("item_achi8"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DefendTheBaseAtSeaIsLostWhenOurBuildingsAreAllDown()
	{
		Enter(8, 1);
		Assert.Equal(3, AIPool.instance.AIList.Count(a => a.ai_type == AI_TYPE.aiship && !a.isdie));
		var ours = FriendPool.instance.friendlist.Where(f => f.fri_type != AI_TYPE.aiplane && f.fri_type != AI_TYPE.aiship).ToList();
		Assert.Equal(9, ours.Count);
		// All our buildings go down at once, credited to shooter 0.
		foreach (Fri_AIController f in ours) f.GetDamage(f.health_con.MaxHP, f.health_con.ArmorVal, 0);
		World.Wait(4);
		ResultUIDTB r = World.Find<ResultUIDTB>();
		Assert.True(r.gameObject.activeInHierarchy);
		Assert.False(r.titlename.activeSelf);
		Assert.Equal("Score:9", World.Label("aiScore"));
		// A loss pays the loss rates scaled by the few seconds flown: at least 1 each, no diamonds.
		Assert.False(r.diamondobj.activeSelf);
		Assert.Equal(1, Pref("exp"));
		Assert.Equal(201, Pref("coin"));
		// 20 is the starting count; a win would have raised it.
		Assert.Equal(20, Pref("diamond", 20));
		Assert.Equal(0, Pref("item_achi16"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FreeForAllRanksByKillsWhenTheTimerRunsOut()
	{
		Enter(9, 2);
		Assert.Equal(9, AIPool.instance.AIList.Count(a => !a.isdie));
		// Hard mode (2) turns on friendly fire between enemies.
		Assert.True(GlobalInf.isInternalInjury);
		// Four kills by the player, enough to lead the field of ten.
		Assert.Equal(4, Down(a => a.TypeIndex < 4));
		Run(290);
		World.Wait(14);
		ResultUIFFA r = World.Find<ResultUIFFA>();
		Assert.True(r.gameObject.activeInHierarchy);
		Assert.Equal("1. You", World.Label("rateinfo0name"));
		// First of ten (1.3) over the whole round: 200 exp, 400 coins, 3 diamonds of the hard row.
		Assert.Equal(260, Pref("exp"));
		Assert.Equal(720, Pref("coin"));
		Assert.Equal(23, Pref("diamond"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FreeForAllDropsItsPieceOnlyForATopThreeRank()
	{
		foreach (bool top in new[] { false, true })
		{
			Enter(9, 0);
			DataController.instance.ffadata[0].challdata.dropitem.gailv = 100;	// a draw that always hits: only the rank decides
			// One kill puts the player first; a death with no kills leaves the player sixth.
			if (top) Down(a => a.TypeIndex == 0);
			else DownPlayer(0);
			World.Wait(0.5f);
			Assert.True(World.Tap("pausebtn"));
			Assert.True(World.Tap("quitbtn"));
			ResultUIFFA r = World.Find<ResultUIFFA>();
			Assert.Equal(top ? "1. You" : "6. You", World.Label(top ? "rateinfo0name" : "rateinfo5name"));
			Assert.Equal(top, r.pieceobj.activeSelf);
			Assert.Equal(top ? 1 : 0, Pref("piecenum9"));
			Assert.Empty(Engine.Errors);
		}
	}
}
