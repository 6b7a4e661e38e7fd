// Not a Unity type: the control the player and tests use to run the stand-in engine (frames, scenes, prefabs, reset).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		public static Action<string> Log = Console.WriteLine;
		public static bool AssetMode, QuitRequested;
		public static int LoadedLevel;
		public static readonly List<Exception> Errors = new List<Exception>();
		public static IEnumerable<GameObject> Objects => all.Where(g => !g.destroyed).ToArray();

		internal class Inv { public MonoBehaviour mb; public string name; public float due; }
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Inv> invokes = new List<Inv>();
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly List<(string go, string method, string arg)> answers = new List<(string, string, string)>();
		static HashSet<(int, int)> touching = new HashSet<(int, int)>();
		internal static int pendingLevel = -1;
		internal static AsyncOperation pendingOp;

		public static void RegisterPrefab(string path, GameObject asset) => prefabs[path] = asset;
		public static void RegisterScene(int index, Action build) => scenes[index] = build;

		public static void Reset()
		{
			foreach (var g in all) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
			all.Clear(); toDestroy.Clear(); routines.Clear(); invokes.Clear(); prefabs.Clear(); answers.Clear(); touching.Clear(); Errors.Clear();
			pendingLevel = -1; pendingOp = null; LoadedLevel = 0; AssetMode = false; QuitRequested = false;
			Time.Reset(); Input.Reset(); PlayerPrefs.Reset(); Random.seed = 0; Screen.width = 800; Screen.height = 480;
			UnityCallOffAside.Reset(); PayCallAsideOff.Reset();
		}

		// An SDK answer: UnitySendMessage(go, method, arg) delivered at the start of the next frame.
		internal static void Answer(string go, string method, string arg) => answers.Add((go, method, arg));

		public static void Activate(GameObject asset)
		{
			var t = new List<Transform>();
			Tree(asset.transform, t);
			foreach (var x in t) if (!x.gameObject.live) { x.gameObject.live = true; all.Add(x.gameObject); }
			if (asset.activeInHierarchy) Enable(asset);
		}
		static void Tree(Transform t, List<Transform> l) { l.Add(t); foreach (var k in t.kids) Tree(k, l); }

		static IEnumerable<MonoBehaviour> Behaviours() =>
			all.ToArray().SelectMany(g => g.comps.ToArray()).OfType<MonoBehaviour>();
		static bool Running(MonoBehaviour mb) => !mb.destroyed && mb.go.live && mb.enabled && mb.go.activeInHierarchy;

		public static void Frame(float deltaTime)
		{
			Time.Advance(deltaTime);
			var a = answers.ToArray(); answers.Clear();
			foreach (var (go, method, arg) in a)
			{
				var g = GameObject.Find(go);
				if (g == null) Log("UnitySendMessage: object " + go + " not found!"); else g.SendMessage(method, arg);
			}
			foreach (var mb in Behaviours()) if (!mb.started && mb.awoken && Running(mb)) { mb.started = true; mb.Call("Start"); }
			Triggers();
			foreach (var mb in Behaviours())
			{
				if (!mb.awoken || !Running(mb)) continue;
				if (!mb.started) { mb.started = true; mb.Call("Start"); if (!Running(mb)) continue; }
				mb.Call("Update");
			}
			foreach (var c in routines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
				if (c.Ready()) c.Step();
			}
			routines.RemoveAll(c => c.done);
			foreach (var i in invokes.ToArray())
			{
				if (i.mb.destroyed) { invokes.Remove(i); continue; }
				if (Time.time < i.due || !invokes.Remove(i)) continue;
				i.mb.Call(i.name);
			}
			foreach (var mb in Behaviours()) if (mb.started && Running(mb)) mb.Call("LateUpdate");
			EndOfFrame();
			Input.EndFrame();
		}

		static void EndOfFrame()
		{
			while (toDestroy.Count > 0) { var o = toDestroy[0]; toDestroy.RemoveAt(0); Kill(o); }
			if (pendingLevel >= 0)
			{
				int level = pendingLevel; var op = pendingOp; pendingLevel = -1; pendingOp = null;
				foreach (var g in all.ToArray()) if (!g.destroyed && g.transform.par == null && !g.keep) Kill(g);
				LoadedLevel = level;
				if (scenes.TryGetValue(level, out var build)) build(); else Log("Level " + level + " has no scene builder");
				if (op != null) { op.isDone = true; op.progress = 1f; }
			}
			all.RemoveAll(g => g.destroyed);
		}

		internal static void Kill(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				if (g.live && g.activeInHierarchy) Disable(g);
				var t = new List<Transform>();
				Tree(g.transform, t);
				foreach (var x in t) foreach (var c in x.gameObject.comps.ToArray()) if (c is MonoBehaviour mb && mb.awoken && x.gameObject.live) mb.Call("OnDestroy");
				g.transform.par?.kids.Remove(g.transform);
				g.transform.par = null;
				foreach (var x in t) { x.gameObject.destroyed = true; foreach (var c in x.gameObject.comps) c.destroyed = true; }
			}
			else if (o is Component c)
			{
				// Destroying a Transform is silently ignored here, where Unity refuses it with an
				// error.
				if (c is Transform) return;
				if (c is MonoBehaviour mb && mb.awoken && c.go.live)
				{
					if (mb.enabled && c.go.activeInHierarchy) mb.Call("OnDisable");
					mb.Call("OnDestroy");
				}
				c.go.comps.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}

		// Lifecycle on activation: Awake once, then OnEnable, per component, parents before children.
		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; mb.Call("Awake"); }
			if (mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) mb.Call("OnEnable");
		}
		internal static void Enable(GameObject g)
		{
			foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour mb && !mb.destroyed && g.activeInHierarchy) Wake(mb);
			foreach (var k in g.transform.kids.ToArray()) if (k.gameObject.active && g.activeInHierarchy) Enable(k.gameObject);
		}
		internal static void Disable(GameObject g)
		{
			foreach (var c in g.comps.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken)
				{
					foreach (var r in routines) if (r.owner == (object)mb) r.done = true;
					if (mb.enabled) mb.Call("OnDisable");
				}
			foreach (var k in g.transform.kids.ToArray()) if (k.gameObject.active) Disable(k.gameObject);
		}
		internal static void Changed(GameObject g, bool was)
		{
			bool now = g.activeInHierarchy;
			if (!g.live || was == now) return;
			if (now) Enable(g); else Disable(g);
		}

		// OnTriggerEnter(Collider) to both sides when two colliders' world bounds start to overlap.
		static void Triggers()
		{
			// Every enabled collider pair is tested here, whether or not isTrigger is set and with
			// no Rigidbody. Unity sends trigger messages only when at least one collider is a
			// trigger and one side has a Rigidbody.
			var cols = all.ToArray().Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.comps.OfType<Collider>()).Where(c => c.enabled).ToArray();
			var now = new HashSet<(int, int)>();
			var boxes = cols.Select(c => c.WorldBounds()).ToArray();
			for (int i = 0; i < cols.Length; i++)
				for (int j = i + 1; j < cols.Length; j++)
				{
					Collider a = cols[i], b = cols[j];
					if (a.transform.IsChildOf(b.transform) || b.transform.IsChildOf(a.transform) || !Overlap(boxes[i], boxes[j])) continue;
					var key = a.id < b.id ? (a.id, b.id) : (b.id, a.id);
					now.Add(key);
					if (touching.Contains(key)) continue;
					// Only OnTriggerEnter is sent here; Unity also sends OnTriggerStay and
					// OnTriggerExit.
					a.go.SendMessage("OnTriggerEnter", b);
					b.go.SendMessage("OnTriggerEnter", a);
				}
			touching = now;
		}
		static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
			a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;

		// Sends a message (OnApplicationFocus, OnApplicationQuit, ...) to every active behaviour in the scene.
		public static void Broadcast(string message, object value = null)
		{
			foreach (var mb in Behaviours()) if (!mb.destroyed && mb.go.live && mb.go.activeInHierarchy) { if (value == null) mb.Call(message); else mb.Call(message, value); }
		}

		internal static void Error(Exception x)
		{
			Errors.Add(x);
			Log("Exception: " + x);
		}
	}
}
