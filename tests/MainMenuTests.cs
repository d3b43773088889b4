/*
 * Drives a fresh run through the main menu. The tests check the first-run prefs file, the level
 * picker's category, level and mode buttons, the scene that Play loads, and the credits links and
 * Exit.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	[Fact]
	public void StartShowsTheMainMenuAndAFirstRunSavesTheDefaults()
	{
		GameRun game = new GameRun();
		Assert.True(game.Shows("button: Single player"));
		Assert.True(game.Shows("button: Multiplayer (WIP)"));
		Assert.True(game.Shows("button: Exit"));
		// The prefs file exists right after start, so a first run saves its defaults, including
		// FirstTime, without any other action.
		Assert.Contains("FirstTime", File.ReadAllText(StandInSettings.PrefsFile));
	}

	[Fact]
	public void SinglePlayerPicksALevelCategoryAndModeAndPlayLoadsIt()
	{
		GameRun game = new GameRun();
		game.Go("Single player");
		Assert.True(game.Shows("button: Tutorial"));
		// The Tutorial has no dev time, so no leaderboard.
		Assert.True(game.Shows("button (disabled): Leaderboards"));
		// From the Tutorial, < goes back to Level Two.
		game.Run("click <");
		Assert.True(game.Shows("button: Level Two"));
		// The category button shows the current category, and clicking it moves on to the next
		// one.
		game.Run("click Category: Main-line");
		Assert.True(game.Shows("button: Experiment One"));
		game.Run("click Category: Experimental");
		Assert.True(game.Shows("button: Classic One"));
		// Clicking a level's own button moves on to the next level.
		game.Run("click Classic One");
		// Classic Two has no dev time either.
		Assert.True(game.Shows("button (disabled): Leaderboards"));
		game.Run("click Game mode: Normal");
		Assert.True(game.Shows("button: Game mode: Training"));
		game.Run("click Play", "wait 1");
		Assert.Equal("ClassicTwo", Application.loadedLevelName);
		Assert.Equal(7, Application.loadedLevel);
	}

	[Fact]
	public void CreditsOpenTheirLinksAndExitQuits()
	{
		GameRun game = new GameRun();
		StringWriter output = new StringWriter();
		System.Console.SetOut(output);
		game.Run("click Extras");
		game.Go("Credits");
		game.Run("click Musique par");
		game.Go("Back");
		game.Run("click Exit");
		// Console.SetOut is process-wide, so standard output is put back here for the tests that
		// follow.
		System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
		Assert.Contains("Open URL: http://sabledrift.example/", output.ToString());
		Assert.True(Engine.HasQuit);
	}
}
