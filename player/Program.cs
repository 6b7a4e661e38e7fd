using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The start: loads scene 0 as Unity would, runs the frames, and reads typed lines:
// tap NAME, hold NAME [SECONDS], press NAME, release NAME, stick [X Y], wait SECONDS, key escape, show, quit.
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
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] w = line.Trim().Split(new[] { ' ' }, 2);
			switch (w[0])
			{
			case "tap": if (!Tap(w.Length > 1 ? w[1] : "")) Console.WriteLine("no active button " + (w.Length > 1 ? w[1] : "")); Wait(FrameTime); break;
			case "wait": Wait(float.Parse(w[1])); break;
			case "hold": { string[] h = w[1].Split(' '); if (!Press(h[0], true)) Console.WriteLine("no active button " + h[0]); Wait(h.Length > 1 ? float.Parse(h[1]) : FrameTime); Press(h[0], false); Wait(FrameTime); break; }
			case "press": case "release": if (!Press(w.Length > 1 ? w[1] : "", w[0] == "press")) Console.WriteLine("no active button " + (w.Length > 1 ? w[1] : "")); Wait(FrameTime); break;
			case "stick": Stick(w.Length > 1 ? w[1] : null); Wait(FrameTime); break;
			case "key": Input.SimulateKey(KeyCode.Escape); Wait(FrameTime); break;
			case "show": Console.WriteLine(Show()); break;
			case "quit": Engine.QuitRequested = true; break;
			case "": break;
			default: Console.WriteLine("commands: tap NAME, hold NAME [SECONDS], press NAME, release NAME, stick [X Y], wait SECONDS, key escape, show, quit"); break;
			}
		}
		PlayerPrefs.Save();
		return 0;
	}

	public static void Wait(float seconds)
	{
		for (float t = 0; t < seconds - 0.0001f; t += FrameTime) Engine.Frame(FrameTime);
	}

	// A tap on the active button of that name (PARENT/NAME where rows share a name): its UIEventListener's onClick.
	public static bool Tap(string name)
	{
		string[] p = name.Split('/');
		foreach (GameObject go in Engine.Objects.ToList())
		{
			if (go == null || go.name != p[p.Length - 1] || !go.activeInHierarchy) continue;
			if (p.Length > 1 && (go.transform.parent == null || go.transform.parent.name != p[0])) continue;
			UIEventListener l = go.GetComponent<UIEventListener>();
			if (l == null || l.onClick == null) continue;
			l.onClick(go);
			return true;
		}
		return false;
	}

	// A touch held down on (true) or lifted from (false) the active button of that name: its onPress, as the HUD's fire buttons take it.
	public static bool Press(string name, bool down)
	{
		GameObject go = Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy && g.GetComponent<UIEventListener>()?.onPress != null);
		if (go == null) return false;
		go.GetComponent<UIEventListener>().onPress(go, down);
		return true;
	}

	// The finger on the flight stick: held pushed by X Y of its reach (right, up; -1..1), or lifted without them.
	static UICamera.MouseOrTouch finger;
	static void Stick(string xy)
	{
		Joystick j = Engine.Objects.Select(g => g.GetComponent<Joystick>()).FirstOrDefault(c => c != null && c.gameObject.activeInHierarchy);
		if (j == null) return;
		if (xy == null) { if (j.isPressed) j.joyStickAreaBtn.onPress(j.joyStickAreaBtn.gameObject, false); return; }
		string[] v = xy.Split(' ');
		if (finger == null || !j.isPressed) { finger = new UICamera.MouseOrTouch { pos = new Vector2(100, 100) }; UICamera.currentTouch = finger; j.joyStickAreaBtn.onPress(j.joyStickAreaBtn.gameObject, true); UICamera.currentTouch = null; }
		finger.pos = new Vector2(100, 100) + new Vector2(float.Parse(v[0]), float.Parse(v[1])) * j.radius * GlobalInf.ratioReltoUI;
	}

	// The screen: the active labels' text and sprites, and the buttons that can be tapped.
	public static string Show()
	{
		var live = Engine.Objects.Where(g => g != null && g.activeInHierarchy).ToList();
		var labels = live.Select(g => g.GetComponent<UILabel>()).Where(l => l != null && l.enabled && !string.IsNullOrEmpty(l.text) && l.text.Trim() != "")
			.Select(l => l.name + ": " + l.text.Replace("\n", " "));
		var sprites = live.Select(g => g.GetComponent<UISprite>()).Where(s => s != null && s.enabled && !string.IsNullOrEmpty(s.spriteName))
			.Select(s => s.name + "=" + s.spriteName);
		var tappable = live.Where(g => { UIEventListener l = g.GetComponent<UIEventListener>(); return l != null && (l.onClick != null || l.onPress != null); }).ToList();
		var buttons = tappable.Select(g => tappable.Count(b => b.name == g.name) > 1 && g.transform.parent != null ? g.transform.parent.name + "/" + g.name : g.name).Distinct();
		return "labels:\n  " + string.Join("\n  ", labels) + "\nsprites: " + string.Join(" ", sprites) + "\nbuttons: " + string.Join(" ", buttons);
	}
}
