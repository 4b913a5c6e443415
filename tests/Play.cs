using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game the way a player does, through the example's host: a scene, then typed commands.
/// Each run starts from its own prefs file and returns all that was printed.
/// </summary>
static class Play
{
	public static string Prefs;

	// A new player: no saved prefs.
	public static string Run(string scene, params string[] commands)
	{
		Prefs = Path.GetTempFileName();
		return Restart(scene, commands);
	}

	// The same player starting the program again: the prefs saved by `quit` are read back.
	public static string Restart(string scene, params string[] commands)
	{
		return Go(() =>
		{
			// A new start: what the last game left aimed, held or paused is gone.
			Time.timeScale = 1;
			EngineHost.SetAim(null, Vector3.zero);
			EngineHost.SetAxis("Horizontal", 0);
			EngineHost.SetAxis("Vertical", 0);
			Host.Start(scene, Prefs);
		}, commands);
	}

	// Goes on from where the last run left the game.
	public static string More(params string[] commands)
	{
		return Go(() => { }, commands);
	}

	static string Go(Action start, string[] commands)
	{
		TextWriter old = Console.Out;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		try
		{
			start();
			foreach (string c in commands)
				Host.Execute(c);
		}
		finally
		{
			Console.SetOut(old);
		}
		return w.ToString();
	}
}
