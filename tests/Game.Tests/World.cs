using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty world and builds the scenes the way the player does.
public static class World
{
	public static void Start(int scene = 0)
	{
		Engine.Reset();
		// A new run has no plugin yet: its first call makes it, with its callback objects.
		typeof(Adunion4Unity).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		// Registered after Reset, which starts from an empty world.
		Scenes.Register();
		Application.LoadLevel(scene);
		// One frame, so the loaded scene's objects exist before a test looks.
		Program.Wait(Program.FrameTime);
	}

	public static void Wait(float seconds) { Program.Wait(seconds); }

	/// <summary>
	/// The frame after the tap lets its handlers run; the return value says whether anything was
	/// hit.
	/// </summary>
	public static bool Tap(string name) { bool done = Program.Tap(name); Program.Wait(Program.FrameTime); return done; }

	public static T Find<T>() where T : Component
	{
		// Takes the first match in Engine.Objects order, or null if none has T.
		return Engine.Objects.Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
	}

	public static string Label(string name)
	{
		// Only active labels count. First throws when none is found, which fails the test.
		return Engine.Objects.Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<UILabel>()).First(l => l != null).text;
	}
}
