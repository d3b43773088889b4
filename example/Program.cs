using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: loads MainMenu and runs the frames, about 60 a second, until the game quits or its
/// input ends, taking the player's commands from standard input between frames.
/// </summary>
public static class Program {
	public static void Main(string[] args) {
		BlockingCollection<string> lines = new BlockingCollection<string>();
		Thread reader = new Thread(() => {
			string line;
			while ((line = Console.In.ReadLine()) != null) lines.Add(line);
			lines.CompleteAdding();
		}) { IsBackground = true };
		reader.Start();

		Scenes.Register();
		Engine.LoadFirstScene();
		Stopwatch clock = Stopwatch.StartNew();
		long frames = 0;
		int framesToRun = 0;
		while (!Engine.HasQuit) {
			while (framesToRun == 0 && !Engine.HasQuit && lines.TryTake(out string line)) {
				framesToRun = Host.Execute(line);
			}
			if (framesToRun == 0 && lines.IsCompleted) break;
			if (framesToRun > 0) framesToRun--;
			Engine.Frame();
			Host.AfterFrame();
			frames++;
			int ahead = (int)(frames * 1000 / 60 - clock.ElapsedMilliseconds);
			if (ahead > 0) Thread.Sleep(ahead);
		}
		Network.Disconnect();
		PlayerPrefs.Save();
	}
}
