using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests
{
	// The loadout comes from the menu (MainUI.disable on the way to battle); then the level's scene loads, and the
	// fight step's countdown (5 s) spawns its enemies. Levels 23 and 29 open with a fight: 23 "Defeat the enemy ace"
	// (AIList[0] the ace, 2000 HP, armour 40, straight ahead; AIList[1] 800 HP, armour 30, gun 12 / pen 30), 29 two fighters (300 HP, armour 10).
	static void Battle(int level, float wait = 5.7f, int lures = 0)
	{
		World.Start(0);
		World.Wait(0.5f);
		World.Tap("battlebtn");
		GlobalInf.gamemode = TASKMODE.level; GlobalInf.CurrentLevel = level; GlobalInf.gamefirst = false; GlobalInf.gameover = false;
		GlobalInf.loading_over = false; GlobalInf.isInternalInjury = false; GlobalInf.CurPlayerAtt.curweapon.youdaodan = lures;
		World.Start(2);
		// Fails the test if loading hasn't finished within 4 s.
		Until(() => GlobalInf.loading_over, 4);
		PlaneMoveController.instance.set_start(Vector3.zero, 0);	// on a runway at the battle's centre, 800 m from the fight
		// 5.7 s lets the 5 s countdown spawn the fight; a wait of 0 tests the HUD before any enemy
		// appears.
		World.Wait(wait);
	}

	// A HUD fire button held down or lifted, for a frame.
	static void Hold(string button, bool down) { Assert.True(Program.Press(button, down)); World.Wait(Program.FrameTime); }

	static void Until(Func<bool> done, float seconds)
	{
		// Polls once a frame until the condition holds or time runs out, then asserts, so a slow
		// condition fails here rather than later.
		for (float t = 0; t < seconds && !done(); t += Program.FrameTime) World.Wait(Program.FrameTime);
		Assert.True(done());
	}

	// One round as AI_plane.fightstate fires it (its missiles below likewise).
	static void Shoot(AI_plane from, Vector3 at)
	{
		bulletmove b = NPCbulletpool.instance.GetBullet();
		b.transform.position = from.leftfire.position; b.transform.rotation = from.leftfire.rotation;
		// Speed 900 matches the speed passed to the aim calculations below, so the round lands
		// where it was aimed.
		b.targetAI = null; b.isplayerbullet = false; b.movespeed = 900f; b.endpos = at;
		b.shot(from.bullet_hurtdamage, from.bullet_penetrationVal, from.TypeIndex, false);
	}

	// A missile fired from the plane at the player, locked on it.
	static missilemove LockOn(AI_plane from)
	{
		missilemove m = NPCmissilepool.instance.GetMissile();
		m.transform.position = from.leftfire.position; m.transform.rotation = from.leftfire.rotation;
		m.targetAI = null; m.targetai_fri = null; m.targetTra = plane_smothfollow.instance.plane_body; m.isplayerbullet = false;
		m.shot(from.missile_hurtdamage, from.missile_penetrationVal, from.TypeIndex, from.AIspeed);
		return m;
	}

	[Fact]
	public void HudMissileReachesTheLockedEnemyAndTakesDamageScaledByItsArmour()
	{
		Battle(23);
		AIController ace = AIPool.instance.AIList[0];
		UIweaponCDcon w = UIController.instance.weaponUIcon;
		Assert.Same(ace, plane_smothfollow.instance.missileCurAi);
		Assert.Equal("2", w.numlabels[2].text);
		Hold("singlemissilebtn", true);
		Hold("singlemissilebtn", false);
		Assert.Equal("1", w.numlabels[2].text);
		missilemove m = missilepool.instance.enablelist[0];
		Assert.True(m.isplayerbullet && m.ishaveaim);
		Until(() => missilepool.instance.enablelist.Count == 0, 9);
		// 1000 damage, penetration 30 against armour 40
		Assert.Equal(2000 - 1000 * 30 / 40, ace.health_con.CurrentHP);
		Assert.False(ace.isdie);
		Assert.Equal(800, AIPool.instance.AIList[1].health_con.CurrentHP);
		Assert.Empty(ace.curaimmissilelist);
		Assert.Contains(m, missilepool.instance.disablelist);
		Assert.False(m.gameObject.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ShotDownPlaneExplodesAndLeavesTheBattle()
	{
		Battle(29);
		AIController ai = AIPool.instance.AIList[0], other = AIPool.instance.AIList[1];
		UISprite hp = UIController.instance.hplist[ai.TypeIndex];
		Assert.Same(ai, plane_smothfollow.instance.missileCurAi);
		Assert.True(hp.gameObject.activeSelf);
		Hold("singlemissilebtn", true);
		Hold("singlemissilebtn", false);
		Until(() => ai.isdie, 9);
		Assert.Equal(0, ai.health_con.CurrentHP);
		Effectobj boom = ai.explosionobj;
		Assert.Equal(EFFECTTYPE.diedexplosion, boom.type);
		Assert.True(boom.gameObject.activeInHierarchy);
		Assert.Same(ai.bodyself, boom.transform.parent);
		Assert.Equal(1, plane_smothfollow.instance.fightinfo.killnum_plane);
		Assert.Equal(0f, hp.fillAmount);
		World.Wait(0.1f);
		Assert.NotSame(ai, AIPool.instance.curaimAI);
		Assert.False(hp.gameObject.activeSelf);
		World.Wait(5.1f);
		Assert.False(ai.gameObject.activeSelf);
		Assert.Null(ai.explosionobj);
		Assert.Contains(boom, EffectPool.instance.disablelist);
		Assert.False(boom.gameObject.activeSelf);
		Assert.False(other.isdie);
		Assert.Equal(300, other.health_con.CurrentHP);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EnemyFireHurtsThePlayerAndNotOtherEnemiesUnlessInternalInjury()
	{
		Battle(23);
		AI_plane ace = (AI_plane)AIPool.instance.AIList[0], wing = (AI_plane)AIPool.instance.AIList[1];
		plane_smothfollow p = plane_smothfollow.instance;
		// Aimed at the ace: without internal injury an enemy's round does it no harm.
		Shoot(wing, ace.CalcAimPos(wing.leftfire.position, 900f));
		Until(() => NPCbulletpool.instance.enablelist.Count == 0, 2.5f);
		Assert.Equal(2000, ace.health_con.CurrentHP);
		Shoot(wing, p.playerAim(wing.leftfire.position, 900f));
		Until(() => NPCbulletpool.instance.enablelist.Count == 0, 2.5f);
		// 12 damage, penetration 30 against the player's armour 10
		Assert.Equal(1100 - 12, p.PlayerHealth.CurrentHP);
		// The HP bar shows the fraction left: 1088 / 1100 ≈ 0.9891.
		Assert.Equal(1088f / 1100, UIController.instance.player_hp.value, 4);
		// Each hit on the player adds one hole to the HUD.
		Assert.Equal(1, UIController.instance.holesnum);
		GlobalInf.isInternalInjury = true;
		Shoot(wing, ace.CalcAimPos(wing.leftfire.position, 900f));
		Until(() => NPCbulletpool.instance.enablelist.Count == 0, 2.5f);
		GlobalInf.isInternalInjury = false;
		// 12 × 30 / 40 = 9, leaving 1991; the wing is the shooter and stays whole.
		Assert.Equal(2000 - 12 * 30 / 40, ace.health_con.CurrentHP);
		Assert.Equal(800, wing.health_con.CurrentHP);
		Assert.Equal(1088, p.PlayerHealth.CurrentHP);
		// a missile locked on the player: the HUD warns until it hits (200, penetration 40)
		missilemove m = LockOn(wing);
		// Full alpha while a missile is locked on; it drops to 0 once the missile is spent.
		Assert.Equal(1f, UIController.instance.missilelockwi.alpha);
		Until(() => !m.gameObject.activeSelf, 5);
		Assert.Equal(1088 - 200, p.PlayerHealth.CurrentHP);
		Assert.Equal(0f, UIController.instance.missilelockwi.alpha);
		Assert.Empty(p.curMissileAimlist);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void HudGunAmmunitionRunsDownAndReloads()
	{
		Battle(23, 0);
		UIweaponCDcon w = UIController.instance.weaponUIcon;
		Assert.Equal("30", w.numlabels[0].text);
		Hold("machinegunbtn", true);
		World.Wait(0.3f);
		// A 30-round magazine partly spent after 0.3 s of fire.
		Assert.InRange(w.cur_gun, 1, 29);
		Assert.Equal(w.cur_gun.ToString(), w.numlabels[0].text);
		Assert.NotEmpty(bulletpool.instance.enablelist);
		Until(() => w.cur_gun == 0, 2);
		float empty = Time.time;
		Assert.Equal("0", w.numlabels[0].text);
		Assert.False(plane_smothfollow.instance.machinegunFlag);
		// refill time 4 s; the held button fires again once it is full
		World.Wait(2);
		// Halfway through the 4 s refill the cooldown sprite is about half full.
		Assert.InRange(w.cdsprites[0].fillAmount, 0.45f, 0.55f);
		Until(() => w.cur_gun > 0, 2.1f);
		Assert.InRange(Time.time - empty, 3.9f, 4.1f);
		// Refilled to 30, then one round fired at once because the button is still held.
		Assert.Equal(29, w.cur_gun);
		Assert.Equal("29", w.numlabels[0].text);
		Assert.True(plane_smothfollow.instance.machinegunFlag);
		Hold("machinegunbtn", false);
		Assert.False(plane_smothfollow.instance.machinegunFlag);
		// no multiple-target missiles in this loadout: the button fires nothing
		Assert.Equal("0", w.numlabels[1].text);
		Hold("missilebtn", true);
		Assert.False(plane_smothfollow.instance.guidedmissileFlag);
		Assert.Empty(missilepool.instance.enablelist);
		Hold("missilebtn", false);
		Assert.Empty(Engine.Errors);
	}

	// The lure flag waits at 0.3 until an enemy missile locks on; only then does the lure button spend one.
	[Fact]
	public void TheLureIsSpentOnlyWhileAnEnemyMissileIsLockedOn()
	{
		Battle(23, lures: 2);
		UIweaponCDcon w = UIController.instance.weaponUIcon;
		Hold("youdaodanbtn", true);
		Hold("youdaodanbtn", false);
		// No missile is locked on yet, so the press spends nothing.
		Assert.Equal(2, w.cur_youdaodan);
		AI_plane wing = (AI_plane)AIPool.instance.AIList[1];
		LockOn(wing);
		Assert.Equal(1f, UIController.instance.youdaodan_flag.alpha);
		Hold("youdaodanbtn", true);
		Hold("youdaodanbtn", false);
		Assert.Equal(1, w.cur_youdaodan);
		// After spending one the flag falls back to its waiting alpha.
		Assert.Equal(0.3f, UIController.instance.youdaodan_flag.alpha);
		Assert.Empty(Engine.Errors);
	}

	// Level 29 opens with two fighters 800 m ahead, facing away from the plane on the runway.
	[Fact]
	public void AnEnemyFighterTurnsOntoThePlaneAndFires()
	{
		Battle(29);
		AI_plane ai = (AI_plane)AIPool.instance.AIList[0];
		Transform me = plane_smothfollow.instance.plane_body;
		// Facing away at the start, so the fire below proves the fighter turned.
		Assert.True(Vector3.Angle(ai.m_transform.forward, me.position - ai.m_transform.position) > 90);
		Until(() => NPCbulletpool.instance.enablelist.Count > 0, 40);
		bulletmove b = NPCbulletpool.instance.enablelist[0];
		Assert.False(b.isplayerbullet);
		// Some fighter points within 10° of the plane when its first round is in the air.
		Assert.True(AIPool.instance.AIList.Any(a => a is AI_plane p && Vector3.Angle(p.m_transform.forward, me.position - p.m_transform.position) < 10));
		Assert.Empty(Engine.Errors);
	}

	// Level 1-6 opens with the command post and two gun towers: a tower fires only at a plane within its range.
	[Fact]
	public void AGunTowerFiresOnlyAtAPlaneWithinItsRange()
	{
		Battle(5, 0);
		PlaneMoveController pm = PlaneMoveController.instance;
		// 4000 m behind the centre, well outside any tower's range, so the first shot marks where
		// range begins.
		pm.set_start(new Vector3(0, 0, -4000), 0);
		Hold("accflagBtn", true);
		Until(() => pm.speed >= 140, 10);
		Program.Run("stick 0 0.3");
		World.Wait(1);
		Program.Run("stick");
		Until(() => NPCbulletpool.instance.enablelist.Count > 0, 30);
		float near = AIPool.instance.AIList.Where(a => a.ai_type == AI_TYPE.aihgtw && !a.isdie).Min(a => Vector3.Distance(a.m_transform.position, pm.transform.position));
		// The nearest live tower was 1400–2000 m off when it first fired.
		Assert.InRange(near, 1400, 2000);
		Assert.Empty(Engine.Errors);
	}
}
