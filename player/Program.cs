using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The start: loads scene 0 as Unity would, runs the frames, and reads typed lines:
// tap NAME, hold NAME [SECONDS], press NAME, release NAME, stick [X Y], touch X Y, tilt X Y, wait SECONDS, key escape, show, quit.
public static class Program
{
	public const float FrameTime = 1f / 30f;

	public static int Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		PlayerPrefs.FilePath = args.Length > 0 ? args[0] : "player.prefs";
		Scenes.Register();
		Application.LoadLevel(0);
		Wait(0.1f);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) Run(line);
		Quit();
		return 0;
	}

	// One typed line.
	public static void Run(string line)
	{
		string[] w = line.Trim().Split(' ');
		string arg = w.Length > 1 ? w[1] : "";
		float[] n = w.Skip(1).Select(x => float.TryParse(x, out float f) ? f : float.NaN).ToArray();
		bool ok = true;
		switch (w[0])
		{
		case "tap": ok = Tap(arg); Wait(FrameTime); break;
		case "press": case "release": ok = Press(arg, w[0] == "press"); Wait(FrameTime); break;
		case "hold": ok = Press(arg, true); Wait(n.Length > 1 && n[1] > 0 ? n[1] : FrameTime); Press(arg, false); Wait(FrameTime); break;
		case "wait": if (n.Length == 1 && n[0] >= 0) Wait(n[0]); else Usage(); break;
		case "stick": if (n.Length == 0 || Two(n)) Stick(n); else Usage(); Wait(FrameTime); break;
		case "touch": if (Two(n)) Input.SimulateTouch(new Vector2(n[0], n[1]), TouchPhase.Began); else Usage(); Wait(FrameTime); break;
		case "tilt": if (Two(n)) Input.SetAcceleration(new Vector3(n[0], n[1], 0)); else Usage(); Wait(FrameTime); break;
		case "key": Input.SimulateKey(KeyCode.Escape); Wait(FrameTime); break;
		case "show": Console.WriteLine(Show()); break;
		case "quit": Engine.QuitRequested = true; break;
		case "": break;
		default: Usage(); break;
		}
		if (!ok) Console.WriteLine("no active button " + arg);
	}

	// As Unity ends the app: OnApplicationQuit to the scene, then what was set is saved.
	public static void Quit()
	{
		Engine.Broadcast("OnApplicationQuit");
		PlayerPrefs.Save();
	}

	static bool Two(float[] n) { return n.Length == 2 && !float.IsNaN(n[0] + n[1]); }

	static void Usage() { Console.WriteLine("commands: tap NAME, press NAME, release NAME, hold NAME [SECONDS], stick [X Y], touch X Y, tilt X Y, wait SECONDS, key escape, show, quit"); }

	public static void Wait(float seconds)
	{
		for (float t = 0; t < seconds - 0.0001f; t += FrameTime) Engine.Frame(FrameTime);
	}

	// What NGUI draws: an active object whose own widget is enabled, with no alpha 0 on it or on any widget or panel above it.
	public static bool Visible(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		UIWidget w = go.GetComponent<UIWidget>();
		if (w != null && !w.enabled) return false;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			UIRect r = t.GetComponent<UIRect>();
			if (r != null && r.alpha < 0.001f) return false;
		}
		return true;
	}

	// What a finger reaches: a visible object that no full-screen layer lies over. While the menu guide's background (bgbtn) is up,
	// only the guide's own panel takes a tap; while a game window (pause, result, relive, options...) shows a button, the HUD under it takes none.
	public static bool Touchable(GameObject go) { return Touchable(go, Cover()); }
	static bool Touchable(GameObject go, Func<Transform, bool> covered) { return Visible(go) && !covered(go.transform); }

	// What the layer that is up covers.
	static Func<Transform, bool> Cover()
	{
		GuideUI g = Engine.Objects.Select(o => o.GetComponent<GuideUI>()).FirstOrDefault(c => c != null && Visible(c.bgbtn.gameObject));
		if (g != null) return t => !t.IsChildOf(g.transform);
		GameUIController s = Engine.Objects.Select(o => o.GetComponent<GameUIController>()).FirstOrDefault(c => c != null);
		if (s != null && Windows(s).Any(w => w.GetComponentsInChildren<UIEventListener>().Any(l => l.onClick != null && Visible(l.gameObject))))
			return t => t.IsChildOf(s.mainui2d.transform) || t.IsChildOf(s.mainui3d.transform);
		return t => false;
	}

	// The game scene's windows: GameUIController's screens but the HUD, the loading screen and the first-flight guide.
	static IEnumerable<MonoBehaviour> Windows(GameUIController s)
	{
		return typeof(GameUIController).GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => typeof(MonoBehaviour).IsAssignableFrom(f.FieldType) && !typeof(UIWidget).IsAssignableFrom(f.FieldType)
			&& f.Name != "loadui" && f.Name != "gameguideui").Select(f => (MonoBehaviour)f.GetValue(s)).Where(w => w != null);
	}

	// The touchable button of that name (PARENT/NAME where rows share a name: PARENT is its row, any object above it) whose listener has the delegate asked for.
	static GameObject Button(string name, Func<UIEventListener, bool> has)
	{
		string[] p = name.Split('/');
		Func<Transform, bool> cover = Cover();
		return Engine.Objects.FirstOrDefault(go => go.name == p[p.Length - 1] && Touchable(go, cover)
			&& (p.Length == 1 || Above(go).Any(t => t.name == p[0]))
			&& go.GetComponent<UIEventListener>() != null && has(go.GetComponent<UIEventListener>()));
	}

	// A tap: NGUI's OnClick message to the button, whose UIEventListener calls onClick; an exception in it is logged, as Unity does.
	public static bool Tap(string name)
	{
		GameObject go = Button(name, l => l.onClick != null);
		if (go != null) go.SendMessage("OnClick");
		return go != null;
	}

	// A touch held down on (true) or lifted from (false) the button: its OnPress message, as the HUD's fire buttons take it.
	public static bool Press(string name, bool down)
	{
		GameObject go = Button(name, l => l.onPress != null);
		if (go != null) go.SendMessage("OnPress", down);
		return go != null;
	}

	// The finger on the flight stick: held pushed by X Y of its reach (right, up; -1..1), or lifted without them.
	static UICamera.MouseOrTouch finger;
	static void Stick(float[] xy)
	{
		Joystick j = Engine.Objects.Select(g => g.GetComponent<Joystick>()).FirstOrDefault(c => c != null && c.gameObject.activeInHierarchy);
		if (j == null || !Touchable(j.joyStickAreaBtn.gameObject)) { Console.WriteLine("no joystick"); return; }
		if (xy.Length == 0) { if (j.isPressed) j.joyStickAreaBtn.gameObject.SendMessage("OnPress", false); return; }
		if (finger == null || !j.isPressed) { finger = new UICamera.MouseOrTouch { pos = new Vector2(100, 100) }; UICamera.currentTouch = finger; j.joyStickAreaBtn.gameObject.SendMessage("OnPress", true); UICamera.currentTouch = null; }
		finger.pos = new Vector2(100, 100) + new Vector2(xy[0], xy[1]) * j.radius * GlobalInf.ratioReltoUI;
	}

	static IEnumerable<Transform> Above(GameObject go) { for (Transform t = go.transform.parent; t != null; t = t.parent) yield return t; }

	// Where buttons share a name: the nearest object above this one that is above none of the others.
	static string Row(GameObject go, List<GameObject> same)
	{
		if (same.Count == 0) return "";
		Transform row = Above(go).FirstOrDefault(t => !same.Any(b => Above(b).Any(a => a.name == t.name)));
		return row == null ? "" : row.name + "/";
	}

	// The screen: the visible labels' text and sprites, and the buttons that can be tapped.
	public static string Show()
	{
		var live = Engine.Objects.Where(Visible).ToList();
		var labels = live.Select(g => g.GetComponent<UILabel>()).Where(l => l != null && !string.IsNullOrEmpty(l.text) && l.text.Trim() != "")
			.Select(l => l.name + ": " + l.text.Replace("\n", " "));
		var sprites = live.Select(g => g.GetComponent<UISprite>()).Where(s => s != null && !string.IsNullOrEmpty(s.spriteName))
			.Select(s => s.name + "=" + s.spriteName);
		Func<Transform, bool> cover = Cover();
		var tappable = live.Where(g => { UIEventListener l = g.GetComponent<UIEventListener>(); return l != null && (l.onClick != null || l.onPress != null) && Touchable(g, cover); }).ToList();
		var buttons = tappable.Select(g => Row(g, tappable.Where(b => b != g && b.name == g.name).ToList()) + g.name).Distinct();
		return "labels:\n  " + string.Join("\n  ", labels) + "\nsprites: " + string.Join(" ", sprites) + "\nbuttons: " + string.Join(" ", buttons);
	}
}
