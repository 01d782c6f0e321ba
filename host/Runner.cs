/*
 * Drives the game from text commands read one per line on standard input. Main fixes the culture,
 * builds the scene and hands each line to Do until "quit" or the input's end. Do turns each
 * command into input changes and whole frames: a click spans two frames, a drag or swipe spans
 * seven, and a wait runs as many frames as the seconds cover. A malformed command prints an error
 * line and the loop goes on.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: loads the scene, then reads typed commands, one a line, until quit or the input's
/// end. Points are GUI pixels from the top-left corner of the 320x568 screen.
/// </summary>
public static class Runner
{
	public static void Main()
	{
		// Printed numbers, such as rects and positions from Show, then use a dot as the decimal
		// separator on any machine locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Scene.Start();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") Do(line);
	}

	public static void Do(string line)
	{
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			// A blank line splits into no parts and maps to "", which does nothing.
			switch (a.Length == 0 ? "" : a[0]) {
			case "": break;
			case "wait": Engine.Run(Number(a[1])); break;
			case "key": Input.SetKey(Key(a[1]), true); break;
			case "release": Input.SetKey(Key(a[1]), false); break;
			// With three or more parts the click goes to the x y point; with only a name it goes
			// to the centre of the control drawn with that style name, as in "click
			// MainMenu_Start".
			case "click": Click(a.Length > 2 ? Point(a, 1) : Control(a[1])); break;
			case "drag": Move(Point(a, 1), Point(a, 3), false); break;
			case "swipe": Move(Point(a, 1), Point(a, 3), true); break;
			case "pause": Engine.SendAll("OnApplicationPause", true); Engine.Frame(); break;
			case "resume": Engine.SendAll("OnApplicationPause", false); Engine.Frame(); break;
			case "show": Show(); break;
			default: throw new ArgumentException("unknown command " + a[0]);
			}
		} catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) {
			// A command too short for its arguments, such as a bare "wait", indexes past the array
			// and is reported as "missing argument".
			Console.WriteLine("error: " + (e is IndexOutOfRangeException ? "missing argument" : e.Message) + " in: " + line);
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static Vector2 Point(string[] a, int i) { return new Vector2(Number(a[i]), Number(a[i + 1])); }

	static KeyCode Key(string name)
	{
		// Enum.TryParse also accepts numeric strings such as "99", so IsDefined rejects numbers
		// that name no key.
		if (!Enum.TryParse(name, out KeyCode key) || !Enum.IsDefined(key)) throw new ArgumentException("unknown key " + name);
		return key;
	}

	static Vector2 Control(string name)
	{
		if (!GUI.drawn.Exists(c => c.name == name)) throw new ArgumentException("no control " + name + " on screen");
		// Control names are style names; if several controls share one, the last one drawn this
		// frame is used.
		return GUI.drawn.FindLast(c => c.name == name).rect.center;
	}

	/// <summary>
	/// GUI points count y down from the top and mousePosition counts it up from the bottom; if
	/// Screen.height is 568, a GUI y of 100 becomes 468.
	/// </summary>
	static void Pointer(Vector2 p) { Input.mousePosition = new Vector3(p.x, Screen.height - p.y, 0); }

	// A press on one frame, the release on the next.
	static void Click(Vector2 p)
	{
		Pointer(p);
		Input.SetMouseButton(true);
		Engine.Frame();
		Input.SetMouseButton(false);
		Engine.Frame();
	}

	// A press (or touch) at from, five frames of moves to to, and the release.
	static void Move(Vector2 from, Vector2 to, bool touch)
	{
		// Starting at from gives the Began touch a zero delta.
		Vector2 last = new Vector2(from.x, Screen.height - from.y);
		for (int i = 0; i <= 6; i++) {
			// i runs from 0 to 6, but the fraction stops at 1 from i = 5. A move from (0,0) to
			// (100,50) passes (40,20) at i = 2, and i = 6 repeats the end point for the release:
			// an Ended touch or the mouse button going up.
			Vector2 p = from + (to - from) * (Math.Min(i, 5) / 5.0f);
			Vector2 screen = new Vector2(p.x, Screen.height - p.y);
			if (touch) {
				TouchPhase phase = i == 0 ? TouchPhase.Began : i == 6 ? TouchPhase.Ended : TouchPhase.Moved;
				Input.touches = new[] { new Touch { phase = phase, position = screen, deltaPosition = screen - last } };
			} else {
				Pointer(p);
				Input.SetMouseButton(i < 6);
			}
			last = screen;
			Engine.Frame();
		}
		// Without this, the Ended touch would still be reported on every later frame.
		Input.touches = new Touch[0];
	}

	static void Show()
	{
		Console.WriteLine("frame " + Engine.frame);
		foreach (var c in GUI.drawn) Console.WriteLine("  " + c.kind + " " + c.name + " " + c.rect + (c.text == null ? "" : " \"" + c.text + "\""));
		// The filter relies on Object's bool conversion, which drops objects without a GUIText.
		foreach (GUIText t in Engine.Objects.Select(o => o.GetComponent<GUIText>()).Where(t => t))
			Console.WriteLine("  popup \"" + t.text + "\" at " + t.transform.position);
		foreach (GameObject o in Engine.Objects.Where(o => !o.transform.parent))
			Console.WriteLine("  " + o.name + " " + o.transform.position);
	}
}
