using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game from host/'s scene with a PlayerPrefs file of its own and drives it
/// with the start's typed commands. Log is what the game printed; no test may log an error.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly string prefs = Path.GetTempFileName();
	readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Console.SetOut(output);
		Scene.Start(prefs);
	}

	protected string Log { get { return output.ToString(); } }
	protected int Count(string text) { return Log.Split(text).Length - 1; }
	protected void Restart(Action setup = null) { Scene.Start(prefs, setup); }

	protected static LevelManager Level { get { return LevelManager.Instance; } }
	protected static Transform Plane { get { return MyPlayer.Instance.transform; } }
	protected static Vector3 Ahead { get { return Plane.position + new Vector3(0, 0, 5); } }

	protected static void Do(params string[] commands) { foreach (string c in commands) Runner.Do(c); }
	protected static bool Drawn(string name) { return GUI.drawn.Exists(c => c.name == name); }
	protected static string Text(string name) { return GUI.drawn.Find(c => c.name == name).text; }

	protected static T[] All<T>() { return Engine.Objects.Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray(); }
	protected static int Active(string name) { return All<GameElement>().Count(e => e.isActive && e.gameObject.name == name); }
	protected static string[] Popups { get { return All<GUIText>().Select(t => t.text).ToArray(); } }

	protected static GUIStyle Style(string name, int width = 100)
	{
		GUIStyle style = new GUIStyle { name = name };
		style.normal.background = new Texture2D(width, 40);
		return style;
	}

	// Starts a game and lets its countdown run out with the given coins.
	protected static void PlayTo(int coins)
	{
		Do("click MainMenu_Start");
		Level.coin_count = coins;
		Level.checktime = 0;
		Do("wait 0.1");
	}

	public void Dispose()
	{
		Assert.DoesNotContain("Error:", Log);
		File.Delete(prefs);
	}
}
