using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A run of the game in this process, through the start's scenes and commands, with frames run
/// as fast as they go. Its PlayerPrefs and shared folder are its own; Restart is the next start.
/// </summary>
public sealed class GameRun
{
	// The settings as a new run has them, put back at each start, as the game keeps them in statics.
	static readonly Dictionary<FieldInfo, object> Defaults = typeof(Options).GetFields().ToDictionary(f => f, f => Copy(f.GetValue(null)));

	static object Copy(object value) { return value is Array array ? array.Clone() : value; }

	public readonly string Folder = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));

	public GameRun()
	{
		StandInSettings.PrefsFile = Path.Combine(Folder, "PlayerPrefs.txt");
		StandInSettings.SharedFolder = Path.Combine(Folder, "shared");
		StandInSettings.PersonaName = "Tester";
		Start();
	}

	public void Restart()
	{
		PlayerPrefs.Save();
		Start();
	}

	void Start()
	{
		Engine.Reset();
		foreach (KeyValuePair<FieldInfo, object> field in Defaults) field.Key.SetValue(null, Copy(field.Value));
		Scenes.Register();
		Engine.LoadFirstScene();
		Run("wait 1");
	}

	/// <summary>Runs each command and its frames; a click that finds no button fails the test.</summary>
	public void Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			int frames = Host.Execute(line);
			for (int i = 0; i < frames; i++) Engine.Frame();
			if (line.StartsWith("click ")) Assert.True(GUI.Clicked, "no button: " + line + "\n" + string.Join("\n", GUI.Drawn));
		}
	}

	/// <summary>Clicks a button, then lets the menu's fade finish.</summary>
	public void Go(params string[] buttons)
	{
		foreach (string button in buttons) Run("click " + button, "wait 30");
	}

	public bool Shows(string element) { return GUI.Drawn.Contains(element); }
	public string Find(string start) { return GUI.Drawn.FirstOrDefault(e => e.StartsWith(start)); }

	/// <summary>From the main menu into a single-player level, picked with the level button.</summary>
	public void PlayLevel(string level)
	{
		Go("Single player");
		for (int i = 0; i < 10 && !Shows("button: " + level); i++)
		{
			Run("click " + GUI.Drawn[GUI.Drawn.ToList().IndexOf("button: <") + 1].Substring("button: ".Length));
		}
		Run("click Play", "wait 2");
	}
}
