using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class StoryTests
{
	readonly ITestOutputHelper o;
	public StoryTests(ITestOutputHelper o) { this.o = o; }

	static GameObject Obj(string name) { return Engine.Objects.First(g => g.name == name && g.activeInHierarchy && g.GetComponent<UIEventListener>() != null); }
	static void Press(string name, bool down) { GameObject g = Obj(name); g.GetComponent<UIEventListener>().onPress(g, down); }
	static UICamera.MouseOrTouch touch;
	// The stick: press at its middle, then drag by (x, y) UI units.
	static void Stick(float x, float y)
	{
		Joystick j = World.Find<Joystick>();
		if (touch == null) { touch = new UICamera.MouseOrTouch { pos = new Vector2(100, 100) }; UICamera.currentTouch = touch; j.joyStickAreaBtn.onPress(j.joyStickAreaBtn.gameObject, true); UICamera.currentTouch = null; }
		touch.pos = new Vector2(100 + x, 100 + y);
	}

	[Fact]
	public void Probe()
	{
		GlobalInf.gamemode = TASKMODE.level; GlobalInf.CurrentLevel = 0; GlobalInf.gamefirst = false; GlobalInf.gameover = false; GlobalInf.loading_over = false;
		GlobalInf.CurPlayerAtt.curheal.maxhp = 1100; GlobalInf.CurPlayerAtt.curheal.def = 10; GlobalInf.CurPlayerAtt.curweapon.machgun = 20; GlobalInf.CurPlayerAtt.curweapon.machgun_pen = 20; GlobalInf.CurPlayerAtt.curweapon.machgun_max = 30; GlobalInf.CurPlayerAtt.curweapon.machgun_fill_time = 4;
		var log = new System.Collections.Generic.List<string>();
		World.Start(2);
		Engine.Log = m => { if (!m.StartsWith("Exception")) log.Add(Time.time.ToString("0.00") + " " + m); if (m.Contains("flurryEvent_level 0 3")) log.Add(string.Join("\n", Environment.StackTrace.Split('\n').Skip(3).Take(12))); };
		World.Wait(4);
		o.WriteLine("objects " + Engine.Objects.Count() + " tasks " + Engine.Objects.Count(g => g.GetComponent<TasksController>() != null) + " results " + Engine.Objects.Count(g => g.GetComponent<ResultUI_level_win>() != null));
		var sw0 = System.Diagnostics.Stopwatch.StartNew(); World.Wait(3); o.WriteLine("idle 90 frames ms " + sw0.ElapsedMilliseconds);
		var pm = PlaneMoveController.instance; var tc = TasksController.instance;
		var sw = System.Diagnostics.Stopwatch.StartNew();
		Press("accflagBtn", true);
		bool killed = false, landing = false;
		for (int i = 0; i < 120 && !(tc.is_gameover); i++)
		{
			if (tc.CurTask is TakeoffTask) { if (pm.speed >= 140) Stick(0, 60); }
			else if (tc.CurTask is FightingTask) { Stick(0, 0); if (!killed && AIPool.instance.AIList.Any(a => !a.isdie)) { foreach (var a in AIPool.instance.AIList.Where(a => !a.isdie)) a.GetDamage(100000, 1000, -1); killed = true; } }
			else if (tc.CurTask is LandingTask) { if (!landing) { landing = true; Press("accflagBtn", false); } if (pm.isground) { Stick(0, 0); Press("decflagBtn", true); } else Stick(0, -40); }
			World.Wait(0.5f);
			o.WriteLine($"{Time.time:0.0} speed {pm.speed:0} pos {pm.transform.position} task {tc.GetTasknum()} {tc.CurTask?.GetType().Name} fin {tc.CurTask?.FinishState} ai {AIPool.instance.AIList.Count(a => !a.isdie)} hit {World.Label("hitinfo_label")}");
		}
		World.Wait(5);
		o.WriteLine("ms " + sw.ElapsedMilliseconds + " succ " + string.Join(",", tc.TaskIsSuccess));
		foreach (var l in log.Take(80)) o.WriteLine(l);
		foreach (var e in Engine.Errors.GroupBy(e => e.GetType().Name + e.StackTrace?.Split('\n')[0])) o.WriteLine(e.Count() + " " + e.First().ToString().Split('\n').Take(8).Aggregate((a, b) => a + "\n" + b));
		o.WriteLine(Program.Show());
	}
}
