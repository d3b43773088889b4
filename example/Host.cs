using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host's commands, taken between frames: each one feeds the input or the GUI, or prints the
/// screen, and tells how many frames must run before the next command is taken (a click, typing
/// or a slide takes its frame and one more, so that the screen shows what it did).
/// </summary>
public static class Host {
	public const string Commands = "click TEXT | press KEY | hold KEY FRAMES | mouse BUTTON | look DX DY | type N TEXT | slide N VALUE | wait FRAMES | show | quit";

	/// <summary>A button that the last click named, checked once its frame has run.</summary>
	public static string ClickToCheck;

	public static int Execute(string line) {
		string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return 0;
		string rest = line.Trim().Substring(words[0].Length).Trim();
		try {
			switch (words[0]) {
			case "click":
				if (rest.Length == 0) break;
				GUI.Click(rest);
				ClickToCheck = rest;
				return 2;
			case "press":
				Input.Hold(Key(words[1]), 1);
				return 1;
			case "hold":
				Input.Hold(Key(words[1]), Number(words[2]));
				return 0;
			case "mouse":
				Input.Click(Number(words[1]));
				return 1;
			case "look":
				Input.Move(Decimal(words[1]), Decimal(words[2]));
				return 1;
			case "type":
				GUI.Type(Number(words[1]), words.Length > 2 ? words[2] : string.Empty);
				return 2;
			case "slide":
				GUI.Slide(Number(words[1]), Decimal(words[2]));
				return 2;
			case "wait":
				return Number(words[1]);
			case "show":
				Console.WriteLine("--- screen");
				foreach (string element in GUI.Drawn) Console.WriteLine(element);
				Console.WriteLine("---");
				return 0;
			case "quit":
				Application.Quit();
				return 0;
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
		}
		Console.WriteLine("Unknown command: " + line.Trim() + " (commands: " + Commands + ")");
		return 0;
	}

	/// <summary>Runs after each frame: tells a click that found no button.</summary>
	public static void AfterFrame() {
		if (ClickToCheck != null && !GUI.Clicked) Console.WriteLine("No button starts with: " + ClickToCheck);
		ClickToCheck = null;
	}

	static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }
	static int Number(string text) { return int.Parse(text, CultureInfo.InvariantCulture); }
	static float Decimal(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }
}
