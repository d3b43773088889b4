/*
 * Tests the settings screens end to end: GameRun opens menus by name, clicks buttons, types, moves
 * sliders and presses keys, then each test checks engine values and Options fields. Restart starts
 * the game again, so values read after it must have been saved and loaded back.
 */
using UnityEngine;
using Xunit;

public class SettingsTests
{
	[Fact]
	public void SettingsChangedOnTheScreensAreSavedAndAppliedOnTheNextStart()
	{
		GameRun game = new GameRun();
		game.Go("Settings", "Video");
		// Each click flips the setting shown on the button, so clicking "Fullscreen: Enabled"
		// turns fullscreen off.
		game.Run("click Fullscreen: Enabled", "type 1 144");
		game.Go("Visual effects");
		game.Run("click Motion blur: On");
		game.Go("Back", "Back", "Audio");
		game.Run("slide 1 0.25");
		game.Go("Back", "Game");
		game.Run("slide 1 100", "click Crosshair: On");
		game.Go("Back", "Input");
		// The second slider on the Input screen is stored in iArraySens[1].
		game.Run("slide 2 8");
		game.Go("Change controls");
		game.Run("click Jump: Space", "press J");
		Assert.True(game.Shows("button: Jump: J"));

		game.Restart();
		Assert.False(Screen.fullScreen);
		Assert.Equal(144, Application.targetFrameRate);
		Assert.False(Options.bArrayVisualEffects[0]);
		Assert.Equal(0.25f, Options.fMainVolume);
		// The menu music volume is read only after a wait step.
		game.Run("wait 1");
		Assert.Equal(0.25f, GameObject.Find("MainMenu").GetComponent<AudioSource>().volume);
		Assert.Equal(100, Options.iFieldOfView);
		Assert.False(Options.bCrosshair);
		Assert.Equal(8, Options.iArraySens[1]);
		// Jump is stored at index 5 of keyArrayInputList.
		Assert.Equal(KeyCode.J, Options.keyArrayInputList[5]);
		game.Go("Settings", "Video");
		Assert.True(game.Shows("button: Fullscreen: Disabled"));
		// Clicking cycles V-Sync from Off to Every frame, which is vSyncCount 1.
		game.Run("click V-Sync: Off");
		Assert.Equal(1, QualitySettings.vSyncCount);
		Assert.True(game.Shows("button: V-Sync: Every frame"));
	}

	[Fact]
	public void TheResolutionListLeavesOut800x600AndAutomaticTakesTheDesktopsMode()
	{
		GameRun game = new GameRun();
		game.Go("Settings", "Video", "Resolution");
		Assert.EndsWith("FPS", game.Find("label: "));
		Assert.False(game.Shows("button: 800x600"));
		game.Run("click 1024x768");
		Assert.True(game.Shows("label: Current resolution: 1024x768"));
		game.Run("click Automatic");
		// In this run, Automatic gives 1920x1080 and also turns fullscreen on.
		Assert.True(game.Shows("label: Current resolution: 1920x1080"));
		Assert.True(Screen.fullScreen);
	}

	[Fact]
	public void RebindingToAKeyThatIsBoundAlreadyIsRefused()
	{
		GameRun game = new GameRun();
		game.Go("Settings", "Input", "Change controls");
		// T is the chat key, the last of the nine.
		game.Run("click Move forward: W", "press T");
		// A refused key leaves slot 0 at W, and the button stays disabled until Cancel is clicked.
		Assert.True(game.Shows("button (disabled): Move forward: Key already in use!"));
		Assert.Equal(KeyCode.W, Options.keyArrayInputList[0]);
		game.Run("click Cancel");
		Assert.True(game.Shows("button: Move forward: W"));
	}

	[Fact]
	public void SwitchingTheLanguageChangesTheTextsAtOnceAndOnTheNextStart()
	{
		GameRun game = new GameRun();
		game.Go("Settings", "Game");
		game.Run("click Language: English");
		// Texts already on screen switch language without reopening the menu.
		Assert.True(game.Shows("button: Langue : Français"));
		Assert.True(game.Shows("button: Retour"));
		game.Restart();
		Assert.True(game.Shows("button: Un joueur"));
	}

	[Fact]
	public void PauseMenuSettingsApplyInTheLevel()
	{
		GameRun game = new GameRun();
		game.PlayLevel("Level One");
		game.Run("press Escape");
		game.Go("Settings", "Game");
		game.Run("slide 1 70");
		Assert.Equal(70f, Camera.main.fieldOfView);
		// The new field of view reaches the main camera and the AdditionalPlayerInput on the
		// camera's parent.
		Assert.Equal(70f, Camera.main.transform.parent.GetComponent<AdditionalPlayerInput>().actualfov);
	}
}
