/*
 * Reads the player's commands from standard input, one a line, and drives the engine with them
 * until input ends or the game quits. Boot resets the engine, opens PlayerPrefs, registers
 * Scenes.All as the scene builders and loads scene 0, so it must come before any Run. Each Run
 * applies one command, turns any exception into a "can't" line, then runs a frame and calls Show.
 * Show compares the screen with the snapshot kept from its last call, so the output lists only
 * what changed, followed by a status line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the scenes, runs the frames and hands the player's commands, one a
/// line, to the scripts. After each command it runs a frame and prints what changed on screen.
/// </summary>
public static class Program
{
	/// <summary>
	/// The last snapshot: "+" or "-" for whether each object is active, and for each component the
	/// text Look gives, null when hidden.
	/// </summary>
	static Dictionary<UnityEngine.Object, string> seen = new Dictionary<UnityEngine.Object, string>();
	/// <summary>
	/// Engine.loads as of the last Show; a different value means a scene was loaded in between.
	/// </summary>
	static int loads;

	public static void Main()
	{
		Boot("playerprefs.txt");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Run(line);
	}

	// Starts the game on the splash scene with the PlayerPrefs kept in the given file.
	public static void Boot(string prefs)
	{
		Engine.Reset();
		PlayerPrefs.Open(prefs);
		SceneManager.builders.Clear();
		SceneManager.builders.AddRange(Scenes.All);
		seen.Clear();
		loads = 0;
		Engine.Load(0);
		// An empty command only runs a frame and calls Show, which prints the first screen and
		// fills the snapshot.
		Run("");
	}

	public static void Run(string line)
	{
		// Extra spaces give no empty words, and a blank line gives none at all, so Do does nothing
		// and the frame still runs.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			Do(w);
		}
		catch (Exception e)
		{
			Console.WriteLine("can't: " + line + " (" + e.Message + ")");
		}
		Engine.Frame();
		Show();
	}

	static void Do(string[] w)
	{
		if (w.Length == 0)
			return;
		switch (w[0])
		{
		case "key":
			// A key counts as pressed only for the frame Run runs next, because Frame clears the
			// pressed keys when it ends.
			Engine.Press(Enum.Parse<KeyCode>(w[1]));
			return;
		case "wait":
			// Seconds become frames at Engine.frameTime: "wait 1" at 0.02 gives 50 frames, and
			// "wait 0.01" rounds to 0. It stops early on quit.
			for (int i = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / Engine.frameTime); i > 0 && !Engine.quit; i--)
				Engine.Frame();
			return;
		case "stick":
			CNAbstractController stick = UnityEngine.Object.FindObjectOfType<CNAbstractController>() ?? throw new Exception("no stick on screen");
			stick.horizontal = float.Parse(w[1], CultureInfo.InvariantCulture);
			stick.vertical = float.Parse(w[2], CultureInfo.InvariantCulture);
			return;
		case "destroy":
			UnityEngine.Object.Destroy(Seen(w[1]));
			return;
		}
		GameObject o = Seen(w[0]);
		// Any other command is an object name, a message name and an optional argument, as in
		// "Canvas OnClick 2".
		o.SendMessage(w[1], w.Length > 2 ? Arg(o, w[1], w[2]) : null);
	}

	static GameObject Seen(string name)
	{
		return GameObject.Find(name) ?? throw new Exception("no " + name + " on screen");
	}

	// The argument turned into the parameter type of the method that the object's scripts have.
	static object Arg(GameObject o, string method, string text)
	{
		// The first one-parameter method of that name on any script of the object; when there is
		// none, First throws and Run prints "can't".
		Type type = o.GetComponents<MonoBehaviour>()
			.SelectMany(b => b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			.First(m => m.Name == method && m.GetParameters().Length == 1).GetParameters()[0].ParameterType;
		// For a Collider parameter, the text names another active object, whose Collider is
		// passed.
		if (type == typeof(Collider))
			return GameObject.Find(text).GetComponent<Collider>();
		return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	// What the player sees of an object or a component, null when it is hidden.
	static string Look(Component c)
	{
		if (!c.gameObject.activeInHierarchy)
			return null;
		switch (c)
		{
		case Text t: return "\"" + t.text + "\"";
		case Slider s: return s.value.ToString("0.##", CultureInfo.InvariantCulture);
		case Scrollbar s: return s.value.ToString("0.##", CultureInfo.InvariantCulture);
		case Image i: return i.sprite?.name;
		case Animator a: return a.enabled ? "animator on" : "animator off";
		case MotionBlur m: return m.enabled ? "motion blur on" : "motion blur off";
		case Camera m: return m.enabled ? "camera on" : "camera off";
		}
		return null;
	}

	static void Show()
	{
		bool loaded = loads != Engine.loads;
		loads = Engine.loads;
		var now = new Dictionary<UnityEngine.Object, string>();
		var changes = new List<string>();
		foreach (GameObject o in Engine.Objects)
		{
			now[o] = o.activeInHierarchy ? "+" : "-";
			// A known object is listed when its mark flips. A new one is listed only if it is
			// active.
			if (seen.TryGetValue(o, out string was) ? was != now[o] : now[o] == "+")
				changes.Add(now[o] + o.name);
			foreach (Component c in o.GetComponents<Component>())
			{
				now[c] = Look(c);
				// A component is listed only when it shows something new or different. Hidden ones
				// give null and are never listed.
				if (now[c] != null && (!seen.TryGetValue(c, out was) || was != now[c]))
					changes.Add(c.name + " " + now[c]);
			}
		}
		// Objects that were active and are gone are listed with "-". After a load the scene line
		// stands for them instead.
		if (!loaded)
			changes.AddRange(seen.Where(p => p.Key is GameObject && p.Value == "+" && !now.ContainsKey(p.Key)).Select(p => "-" + p.Key.name));
		seen = now;
		if (loaded)
			Console.WriteLine("== scene " + Application.loadedLevel);
		if (changes.Count > 0)
			Console.WriteLine(string.Join("  ", changes));
		LevelControl level = LevelControl.Instance;
		InputControl player = UnityEngine.Object.FindObjectOfType<InputControl>();
		Console.WriteLine("[scene " + Application.loadedLevel + " | " + (level ? level.gameStatus.ToString() : "menu") + " | time " + Time.timeScale
			+ " | controls " + (InputControl.lockControls ? "locked" : "free") + (player ? " | move " + player.moveX + " " + player.moveY : "")
			+ (CameraClimber.climbNow ? " | climbing" : "") + "]");
	}
}
