/*
 * Each test starts a fresh in-process run and plays a level by scripted key holds, waits, clicks
 * and mouse moves. It then checks the HUD labels and the player's transform through Camera.main's
 * parent, which the tests treat as the player. Tests cover finishing, dying, resetting, looking,
 * jumping, sprinting, pausing, training mode, the HUD keys, key binding and a tutorial restart.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void RunningToTheEndDoorShowsTheTimeAndKeepsTheBestTime()
	{
		GameRun game = new GameRun();
		game.PlayLevel("Level One");
		// Holding W for this long carries the player from the start to the end door, which shows
		// the run's time.
		game.Run("hold W 200", "wait 200");
		string time = game.Find("label: Time: ").Substring("label: Time: ".Length);
		Assert.True(game.Shows("label: Best time: " + time));
		Assert.True(game.Shows("label: Developer time: 00:04:200"));

		// A slower run keeps the best time.
		game.Run("click Restart", "hold W 60", "wait 90", "hold W 200", "wait 200");
		// The 90-frame wait between the two holds makes this run slower, so its time differs while
		// Best time keeps the first run's value.
		Assert.NotEqual("label: Time: " + time, game.Find("label: Time: "));
		Assert.True(game.Shows("label: Best time: " + time));
	}

	[Fact]
	public void TheDeathBoxAndTheResetKeyCountADeathAndSetTheTimeBack()
	{
		GameRun game = new GameRun();
		game.PlayLevel("Level One");
		// Walking backwards for 30 frames reaches the death box. The first death sets the timer
		// back near zero and returns the player to about z 0, the start.
		game.Run("hold S 30", "wait 30");
		Assert.True(game.Shows("label: Deaths: 1"));
		Assert.StartsWith("label: 00:00:0", game.Find("label: 00:"));
		Assert.True(Camera.main.transform.parent.position.z > -1f);

		// R counts a second death. One frame after it the clock reads exactly zero.
		game.Run("hold W 30", "wait 40", "press R", "wait 1");
		Assert.True(game.Shows("label: Deaths: 2"));
		Assert.True(game.Shows("label: 00:00:000"));
	}

	[Fact]
	public void LookingTurnsThePlayerAndPitchesTheCameraAndJumpingLands()
	{
		GameRun game = new GameRun();
		game.PlayLevel("Level One");
		Transform player = Camera.main.transform.parent;
		game.Run("look 9 2");
		// Sensitivity 5 on each axis.
		Assert.Equal(45f, player.eulerAngles.y, 3);
		Assert.Equal(10f, Camera.main.GetComponent<MouseLook>().rotationY);
		// The camera's pitch of 10 degrees upward is a rotation of -10 about x, which
		// localEulerAngles report within 0 to 360 as 350.
		Assert.Equal(350f, Camera.main.transform.localEulerAngles.x, 3);
		game.Run("press Space", "wait 10");
		// Mid-jump the player is above 1.5; after 60 more frames it is back on the ground at the
		// start height of 1.
		Assert.True(player.position.y > 1.5f);
		game.Run("wait 60");
		Assert.Equal(1f, player.position.y, 3);
	}

	[Fact]
	public void SprintingWidensTheFieldOfView()
	{
		GameRun game = new GameRun();
		game.PlayLevel("Level One");
		game.Run("hold W 30", "hold LeftShift 30", "wait 30");
		// While sprinting the field of view is 100 and the speed label reads 1000; walking alone
		// gives 90 and 0800.
		Assert.Equal(100f, Camera.main.fieldOfView);
		Assert.True(game.Shows("label: 1000 u/s"));
		game.Run("hold W 30", "wait 30");
		Assert.Equal(90f, Camera.main.fieldOfView);
		Assert.True(game.Shows("label: 0800 u/s"));
	}

	[Fact]
	public void ThePauseKeyOpensThePauseMenuAndContinueClosesIt()
	{
		GameRun game = new GameRun();
		game.PlayLevel("Level One");
		game.Run("press Escape", "hold W 30", "wait 30");
		Assert.True(game.Shows("button: Continue"));
		// Holding W while paused leaves the player at the start position (0, 1, 0).
		Assert.Equal(new Vector3(0, 1, 0), Camera.main.transform.parent.position);
		game.Run("click Continue");
		Assert.False(game.Shows("button: Continue"));
		Assert.True(Screen.lockCursor);
	}

	[Fact]
	public void TrainingModeShowsThePanelAndReturnsToTheSavedPositionWithoutABestTime()
	{
		GameRun game = new GameRun();
		game.Go("Single player");
		// The mode button shows the current mode, so clicking "Normal" switches to Training.
		game.Run("click Game mode: Normal");
		game.Go("Back");
		game.PlayLevel("Level One");
		Assert.True(game.Shows("label: Training mode"));
		// Mouse button 0 saves the current position, which the panel shows, and mouse button 1
		// returns the player to it.
		game.Run("hold W 30", "wait 30", "mouse 0");
		Vector3 saved = Camera.main.transform.parent.position;
		Assert.True(game.Shows("label: Position: " + saved));
		game.Run("hold W 30", "wait 30", "mouse 1");
		Assert.Equal(saved, Camera.main.transform.parent.position);

		game.Run("hold W 200", "wait 200");
		// A finished training run records no time: Best time stays 00:00:000 and the leaderboard
		// has no scores.
		Assert.True(game.Shows("label: Best time: 00:00:000"));
		game.Run("click Leaderboards", "wait 30");
		Assert.True(game.Shows("button: No scores found"));
	}

	[Fact]
	public void F2ShowsTheFpsCounterAndF1HidesTheHud()
	{
		GameRun game = new GameRun();
		game.PlayLevel("Level One");
		game.Run("press F2", "wait 20");
		Assert.EndsWith("FPS", game.Find("label: "));
		game.Run("press F1");
		Assert.Null(game.Find("label: Deaths"));
	}

	[Fact]
	public void TheSprintHintNamesTheBoundSprintKey()
	{
		GameRun game = new GameRun();
		game.PlayLevel("Tutorial");
		// Rebinding slot 4, the sprint key, after the level has loaded still changes the hint, so
		// the hint reads the binding when it is shown.
		Options.keyArrayInputList[4] = KeyCode.RightShift;
		game.Run("hold W 60", "wait 120");
		Assert.True(game.Shows("label: Hold RightShift to sprint and go faster."));
	}

	[Fact]
	public void RestartingTheTutorialResetsItsLightsAndFog()
	{
		GameRun game = new GameRun();
		game.PlayLevel("Tutorial");
		game.Run("hold W 200", "wait 200", "click Restart");
		// After the restart, one Light-tagged object remains, the fog is Linear again and the
		// player is back at the start.
		Assert.Single(GameObject.FindGameObjectsWithTag("Light"));
		Assert.Equal(FogMode.Linear, RenderSettings.fogMode);
		Assert.Equal(new Vector3(0, 1, 0), Camera.main.transform.parent.position);
	}
}
