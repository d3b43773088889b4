using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

/// <summary>
/// An instance of the start in its own process, for the multiplayer tests: its own PlayerPrefs and
/// Steam name, the folder it shares with the other instances, and commands typed into it.
/// </summary>
public sealed class Instance : IDisposable
{
	readonly Process process;
	readonly List<string> output = new List<string>();

	public Instance(string folder, string persona, params string[] args)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
		info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
		foreach (string arg in args) info.ArgumentList.Add(arg);
		info.Environment["STANDIN_PREFS"] = Path.Combine(folder, persona + ".txt");
		info.Environment["STANDIN_SHARED"] = Path.Combine(folder, "shared");
		info.Environment["STANDIN_PERSONA"] = persona;
		process = new Process { StartInfo = info };
		process.OutputDataReceived += (sender, e) => { lock (output) output.Add(e.Data ?? string.Empty); };
		process.Start();
		process.BeginOutputReadLine();
	}

	public void Send(params string[] lines)
	{
		foreach (string line in lines) process.StandardInput.WriteLine(line);
		process.StandardInput.Flush();
	}

	/// <summary>The first printed line that starts with this, waiting for it.</summary>
	public string WaitForOutput(string start)
	{
		for (int i = 0; i < 150; i++)
		{
			lock (output)
			{
				string line = output.FirstOrDefault(l => l.StartsWith(start));
				if (line != null) return line;
			}
			Thread.Sleep(100);
		}
		Assert.Fail("no output starting with: " + start);
		return null;
	}

	/// <summary>Shows the screen until an element of it starts with this.</summary>
	public void WaitForScreen(string start)
	{
		for (int i = 0; i < 60; i++)
		{
			int seen;
			lock (output) seen = output.Count;
			Send("show");
			for (int j = 0; j < 20 && Screen(seen) == null; j++) Thread.Sleep(50);
			List<string> screen = Screen(seen);
			if (screen != null && screen.Any(e => e.StartsWith(start))) return;
			Thread.Sleep(200);
		}
		lock (output) Assert.Fail("no element starting with: " + start + "\n" + string.Join("\n", output.TakeLast(40)));
	}

	// The screen printed after line `from`, once it is complete.
	List<string> Screen(int from)
	{
		lock (output)
		{
			int begin = output.IndexOf("--- screen", from);
			int end = begin < 0 ? -1 : output.IndexOf("---", begin + 1);
			return end < 0 ? null : output.GetRange(begin + 1, end - begin - 1);
		}
	}

	public void Dispose()
	{
		if (!process.HasExited) process.Kill();
		process.WaitForExit();
	}
}
