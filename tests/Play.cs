using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes through its own command handling, each test on a clean engine with
/// its own PlayerPrefs file.
/// </summary>
public abstract class Play : IDisposable
{
	readonly string prefs = Path.GetTempFileName();

	// Starts the game as a new process would, with these key=value lines saved; returns what it printed.
	protected string Boot(params string[] saved)
	{
		File.WriteAllLines(prefs, saved);
		InputControl.lockControls = IndicatorDistance.isShowingMap = CameraClimber.climbNow = GHQCommunication.isNotSkip = false;
		return Capture(() => Program.Boot(prefs));
	}

	protected static string Do(params string[] commands)
	{
		return Capture(() => Array.ForEach(commands, Program.Run));
	}

	static string Capture(Action play)
	{
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try
		{
			play();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	// From the menu into level n (unlocked), up to its intro.
	protected static string Level(int n)
	{
		return Do("wait 1", "Canvas MenuStartButton_Click", "MapView selectLevel " + n, "Canvas MapPlay_click", "wait 1");
	}

	// Level n past its intro and radio, into the HQ briefing.
	protected static string Briefing(int n)
	{
		return Level(n) + Do("Intro eyeSimulationEnded", "Intro standupEnded", "wait 1");
	}

	protected static GameObject Obj(string name) { return Engine.Objects.FirstOrDefault(o => o.name == name); }
	protected static bool Shown(string name) { return Obj(name) != null && Obj(name).activeInHierarchy; }
	protected static T Get<T>(string name) where T : Component { return Obj(name).GetComponent<T>(); }
	protected static GameStatus Status { get { return LevelControl.Instance.gameStatus; } }

	public void Dispose()
	{
		File.Delete(prefs);
	}
}
