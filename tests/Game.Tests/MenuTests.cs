using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class MenuTests
{
	readonly ITestOutputHelper o;
	public MenuTests(ITestOutputHelper o) { this.o = o; }

	[Fact]
	public void Scratch()
	{
		World.Start();
		World.Wait(4);
		World.Tap("battlebtn");
		World.Wait(1);
		var b = World.Find<BattleUI>();
		o.WriteLine("battleui " + b.name + " active " + b.gameObject.activeInHierarchy + " btn " + b.islandbtns[0].name + " " + string.Join(",", System.Linq.Enumerable.Select(b.islandbtns[0].onClick.GetInvocationList(), d => d.Method.Name)));
		var f = typeof(MonoBehaviour).GetField("started", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance);
		var a = typeof(MonoBehaviour).GetField("awoken", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance);
		o.WriteLine("started " + f.GetValue(b) + " awoken " + a.GetValue(b) + " lastbtn " + (b.lastbtn.onClick != null));
		o.WriteLine(string.Join("\n", Engine.Errors));
	}
}
