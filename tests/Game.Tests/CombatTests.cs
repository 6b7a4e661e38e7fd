using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class CombatTests
{
	readonly ITestOutputHelper o;
	public CombatTests(ITestOutputHelper o) { this.o = o; }

	[Fact]
	public void Probe()
	{
		GlobalInf.gamemode = TASKMODE.level; GlobalInf.CurrentLevel = 0; GlobalInf.gamefirst = false; GlobalInf.gameover = false; GlobalInf.loading_over = false;
		World.Start(2);
		World.Wait(6);
		o.WriteLine("loading_over " + GlobalInf.loading_over + " ai " + AIPool.instance.AIList.Count + " died " + plane_smothfollow.instance.isdied);
		foreach (var a in AIPool.instance.AIList) o.WriteLine(a.name + " " + a.ai_type + " idx " + a.TypeIndex + " pos " + a.m_transform.position + " hp " + a.health_con.CurrentHP + "/" + a.health_con.MaxHP + " arm " + a.health_con.ArmorVal + " active " + a.gameObject.activeInHierarchy+" state "+((AI_plane)a).CurAIState + " speed " + a.AIspeed + " dmg " + ((AI_plane)a).bullet_hurtdamage);
		var p = plane_smothfollow.instance; o.WriteLine("player " + p.plane_body.position + " fwd " + p.plane_body.forward + " hp " + p.PlayerHealth.CurrentHP + "/" + p.PlayerHealth.MaxHP + " arm " + p.PlayerHealth.ArmorVal + " gun " + p.bullet_hurtdamage + "/" + p.bullet_penetrationVal + " mis " + p.missile_hurtdamage + "/" + p.missile_penetrationVal + " duo " + p.missile_duo_hurt + " speeds " + p.machinespeed + "/" + p.guidemissilespeed + " fight " + p.fightdistance + " pm speed " + PlaneMoveController.instance.speed);
		var w = UIController.instance.weaponUIcon; o.WriteLine("ammo " + w.cur_gun + " " + w.cur_missile + " " + w.cur_singlemissile + " " + w.cur_youdaodan + " friends " + FriendPool.instance.friendlist.Count + " ctl " + GlobalInf.PlaneCtrlType);
		foreach (var e in Engine.Errors.GroupBy(e => e.GetType().Name + e.StackTrace?.Split('\n')[0])) o.WriteLine(e.Count() + " " + e.First().ToString().Split('\n').Take(5).Aggregate((a, b) => a + "\n" + b));
	}
}
