/*
 * Finishes Level One to get a time, then plays Level Two and goes back to the main menu. It steps
 * the level picker back to Level One and checks that the leaderboard lists the player as #1 with
 * that time. It then clicks through the board's scope button.
 */
using Xunit;

public class LeaderboardTests
{
	[Fact]
	public void AFinishedLevelsTimeIsFirstOnItsLeaderboardInTheMenu()
	{
		GameRun game = new GameRun();
		game.PlayLevel("Level One");
		game.Run("hold W 200", "wait 200");
		string time = game.Find("label: Time: ").Substring("label: Time: ".Length);
		game.Run("click Main menu", "wait 2");
		game.PlayLevel("Level Two");
		game.Run("press Escape", "click Main menu", "wait 2");
		// The picker may open on another level, so the loop below clicks < until Level One's
		// button is drawn.
		game.Go("Single player");
		while (!game.Shows("button: Level One")) game.Run("click <");
		game.Go("Leaderboards");
		Assert.True(game.Shows("label: #1 Tester "));
		Assert.True(game.Shows("button: " + time));
		// The scope button's caption moves on with each click: Global gives Friends, and Friends
		// then Around me gives Global. The player's lone entry stays #1 throughout.
		game.Run("click Global");
		Assert.True(game.Shows("button: Friends"));
		Assert.True(game.Shows("label: #1 Tester "));
		game.Run("click Friends", "click Around me");
		Assert.True(game.Shows("button: Global"));
	}
}
