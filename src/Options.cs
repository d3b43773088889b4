using UnityEngine;

/// <summary>
/// Every setting of the game, its saving to PlayerPrefs, its loading and its applying to the
/// engine, and the level table.
/// </summary>
public static class Options {
	public static string sVersion = "1.5";

	public static float fMainVolume = 1f;
	// Forward, backward, left, right, sprint, jump, reset, pause and chat: the order of the bind buttons.
	public static KeyCode[] keyArrayInputList = {KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D, KeyCode.LeftShift, KeyCode.Space, KeyCode.R, KeyCode.Escape, KeyCode.T};
	public static string sPlayerNickname = "Player";
	public static int CurrentGameMode = 0;		// 0 normal, 1 training
	public static string sCurrentLang = "English";
	public static int iFPSCap = 60;
	public static int iFieldOfView = 90;
	// Motion blur, particles, crease, post anti-aliasing, bloom.
	public static bool[] bArrayVisualEffects = {true, true, true, true, true};
	public static bool bFullScreen = true;
	public static int iVsync = 0;
	public static int[] iArrayRes = {1280, 720};
	public static int iAntiAliasing = 0;
	public static float fShadowDistance = 150f;
	public static bool bCrosshair = true;
	public static int[] iArraySens = {5, 5};

	/// <summary>
	/// A row a level, in build order after MainMenu: the Tutorial, the main-line levels, the
	/// experimental ones, then the classic ones. Column 0 is the name shown, column 1 the dev time,
	/// empty where the level has none (and then no leaderboard).
	/// </summary>
	public static string[,] sArrayLevels = {
		{"Tutorial", ""},
		{"Level One", "00:04:200"},
		{"Level Two", "00:05:100"},
		{"Experiment One", "00:03:900"},
		{"Experiment Two", ""},
		{"Classic One", "00:04:500"},
		{"Classic Two", ""}
	};

	public static void SavePrefs() {
		PlayerPrefs.SetInt("FirstTime", 1);
		PlayerPrefs.SetFloat("MainVolume", fMainVolume);
		for (int i = 0; i < keyArrayInputList.Length; i++) {
			PlayerPrefs.SetInt("Key" + i, (int)keyArrayInputList[i]);
		}
		PlayerPrefs.SetInt("GameMode", CurrentGameMode);
		PlayerPrefs.SetString("Language", sCurrentLang);
		PlayerPrefs.SetInt("FPSCap", iFPSCap);
		PlayerPrefs.SetInt("FieldOfView", iFieldOfView);
		for (int i = 0; i < bArrayVisualEffects.Length; i++) {
			PlayerPrefs.SetInt("VisualEffect" + i, bArrayVisualEffects[i] ? 1 : 0);
		}
		PlayerPrefs.SetInt("FullScreen", bFullScreen ? 1 : 0);
		PlayerPrefs.SetInt("Vsync", iVsync);
		PlayerPrefs.SetInt("ResolutionWidth", iArrayRes[0]);
		PlayerPrefs.SetInt("ResolutionHeight", iArrayRes[1]);
		PlayerPrefs.SetInt("AntiAliasing", iAntiAliasing);
		PlayerPrefs.SetFloat("ShadowDistance", fShadowDistance);
		PlayerPrefs.SetInt("Crosshair", bCrosshair ? 1 : 0);
		PlayerPrefs.SetInt("SensitivityX", iArraySens[0]);
		PlayerPrefs.SetInt("SensitivityY", iArraySens[1]);
		PlayerPrefs.Save();
		ApplySettings();
	}

	public static void LoadPrefs() {
		fMainVolume = PlayerPrefs.GetFloat("MainVolume", fMainVolume);
		for (int i = 0; i < keyArrayInputList.Length; i++) {
			keyArrayInputList[i] = (KeyCode)PlayerPrefs.GetInt("Key" + i, (int)keyArrayInputList[i]);
		}
		CurrentGameMode = PlayerPrefs.GetInt("GameMode", CurrentGameMode);
		sCurrentLang = PlayerPrefs.GetString("Language", sCurrentLang);
		iFPSCap = PlayerPrefs.GetInt("FPSCap", iFPSCap);
		iFieldOfView = PlayerPrefs.GetInt("FieldOfView", iFieldOfView);
		for (int i = 0; i < bArrayVisualEffects.Length; i++) {
			bArrayVisualEffects[i] = PlayerPrefs.GetInt("VisualEffect" + i, bArrayVisualEffects[i] ? 1 : 0) == 1;
		}
		bFullScreen = PlayerPrefs.GetInt("FullScreen", bFullScreen ? 1 : 0) == 1;
		iVsync = PlayerPrefs.GetInt("Vsync", iVsync);
		iArrayRes = new int[2] {PlayerPrefs.GetInt("ResolutionWidth", iArrayRes[0]), PlayerPrefs.GetInt("ResolutionHeight", iArrayRes[1])};
		iAntiAliasing = PlayerPrefs.GetInt("AntiAliasing", iAntiAliasing);
		fShadowDistance = PlayerPrefs.GetFloat("ShadowDistance", fShadowDistance);
		bCrosshair = PlayerPrefs.GetInt("Crosshair", bCrosshair ? 1 : 0) == 1;
		iArraySens = new int[2] {PlayerPrefs.GetInt("SensitivityX", iArraySens[0]), PlayerPrefs.GetInt("SensitivityY", iArraySens[1])};
		ApplySettings();
	}

	// Hands the saved values to the engine; the settings screens read them back from there.
	static void ApplySettings() {
		Screen.SetResolution(iArrayRes[0], iArrayRes[1], bFullScreen);
		QualitySettings.vSyncCount = iVsync;
		QualitySettings.antiAliasing = iAntiAliasing;
		QualitySettings.shadowDistance = fShadowDistance;
		Application.targetFrameRate = iFPSCap;
	}
}
