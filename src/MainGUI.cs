/*
 * Draws the in-game overlay for the player camera with Unity's immediate-mode GUI: the HUD, the
 * tutorial and training panels, and the pause, end-of-level, disconnect, leaderboard and settings
 * menus. Start loads Options and the Lang translator, then applies the saved effects, field of
 * view and key names. Update handles the pause, F1 and F2 keys and the training save/load clicks,
 * and OnGUI draws whatever CurrentMenuPosition selects. Menu switches go through the MenuChange
 * coroutine, which fades fGUIAlpha out, swaps the position and fades back in. Pausing, level end
 * and disconnect all set the same parent components, blur and cursor lock, and Options.SavePrefs
 * stores each settings change.
 */
using UnityEngine;
using System.Collections;
using Steamworks;
using System.Text.RegularExpressions;
using System;

public class MainGUI : MonoBehaviour
{

    /// <summary>
    /// Copy of Options.sCurrentLang, set in Start and again whenever the language button cycles it,
    /// and passed to Lame when it is built or reloaded.
    /// </summary>
    private string sMainCurrentLang = "English";
    /// <summary>
    /// Translator built in Start from xmlLang; every on-screen string except the leaderboard
    /// fallback text goes through its getString, so it must exist before the first OnGUI.
    /// </summary>
    private Lang Lame;
    /// <summary>
    /// Alpha used only for the menu contents. MenuChange animates it between 1 and 0, and OnGUI
    /// applies it after the background and logo are drawn, so only the buttons fade.
    /// </summary>
    private float fGUIAlpha = 1.0f;
    public TextAsset xmlLang;
    private SteamManager m_SteamManager;

    public GUISkin MainSkin;
    /// <summary>
    /// Text behind the FPS cap field. It starts as the saved cap and is parsed back into
    /// Options.iFPSCap whenever it is not empty.
    /// </summary>
    private string sTempFPS = string.Empty;

    public GUIStyle LogoStyle;
    public GUIStyle HUDStyle;
    public GUIStyle MiniHUDStyle;
    public GUIStyle GameModeUI;

    public Texture2D BackgroundTex;
    public Texture2D LogoTexture;
    public Texture2D CrosshairTexture;

    /// <summary>
    /// Whether the pause menu is wanted. Callers set it first and then call OnPaused, which applies
    /// it to menus, blur, movement, mouse look and cursor lock.
    /// </summary>
    private bool IsPauseEnabled;
    /// <summary>
    /// True while the keybind screen waits for a key press. While set, the pause key and training
    /// clicks in Update are ignored, so Escape can be captured as a binding.
    /// </summary>
    private bool bWaitingforinput;
    private bool ShowUI = true;

    private Vector2 vectorScrollResolution;
    private Vector2 vectorScrollCredits;

    /// <summary>
    /// Slot in keyArrayInputString and Options.keyArrayInputList (0 to 8) that the next captured
    /// key press will be written to.
    /// </summary>
    private int iTempNextInput;
    private string[] keyArrayInputString = {"W", "S", "A", "D", "LeftShift", "Space", "R", "Escape", "T"}; // Order is the same as the array in options

    public string TimeText = string.Empty;
    public string MinSpeed = string.Empty;
    private string currentTutorial = string.Empty;

    /// <summary>
    /// Screens OnGUI can draw. MENU_NOPAUSE draws no menu and leaves the HUD at full alpha; any
    /// other value draws the side panel, logo and footer and dims the HUD.
    /// </summary>
    private enum EMenuPosition
    {
        MENU_NOPAUSE,
        MENU_PAUSE,
        MENU_LEADERBOARDS,
        MENU_SERVER_VOTE_CHANGE,
        MENU_DISCONNECTEDFROMSERVER,
        MENU_ENDED,
        MENU_SETTINGS,
        MENU_SETTINGS_VIDEO,
        MENU_SETTINGS_VIDEO_RESOLUTION,
        MENU_SETTINGS_VIDEO_VISUALEFFECTS,
        MENU_SETTINGS_VIDEO_SHADOWS,
        MENU_SETTINGS_AUDIO,
        MENU_SETTINGS_INPUT,
        MENU_SETTINGS_INPUT_KEYBIND,
        MENU_SETTINGS_GAME,
    };

    private EMenuPosition CurrentMenuPosition;

    private BlurEffect PauseBlur;

    /// <summary>
    /// Objects tagged "Particles", found once in Start; ScreenEffectsToggler turns them all on or
    /// off together with visual effect slot 1.
    /// </summary>
    private GameObject[] LevelParticuleManager;
    private GameObject NetworkObjectManager;

    private NetworkManager NetworkManUser;

    /// <summary>
    /// Shows or hides the level picker in both the server options menu and the multiplayer end
    /// screen.
    /// </summary>
    private bool GameChange;
    /// <summary>
    /// Row of Options.sArrayLevels offered by the level picker. It starts at loadedLevel - 1 and
    /// each press of the picker button moves it on by one row.
    /// </summary>
    private int CurrentLevelServer;

    private CharacterMotorC ParentMovementCh;
    public GameObject LightToEnableForTutorialReset;
    private GameObject[] Lights;

    /// <summary>
    /// HorizontalSpeed, RawTime, DeathText, TimeText and MinSpeed are only read in this file, for
    /// the HUD and the end screen; other code must keep them current.
    /// </summary>
    public int HorizontalSpeed;
    public float RawTime;
    public int DeathText;


    /// <summary>
    /// Time and text frozen at the moment a level ends, so the end screen and HUD stop following
    /// the running timer.
    /// </summary>
    private float LockedRawTime;
    private string LockedEndTime;
    private string BestTime;
    private string LastWinner;

    private bool TutorialEnded;
    private bool ShowFPS;

	private int frameCount = 0;
	private float FPSdt = 0.0f;
	private float FPSUpdateRate = 4.0f;    // 4 updates per sec.
    private float ActualFPS;

    private bool bDisconnectedFromServer;

    /// <summary>
    /// Position stored by a left click in mode 1 and restored by a right click. It starts at the
    /// origin, so a right click before any left click moves the player there.
    /// </summary>
    private Vector3 SavedPosition;
    /// <summary>
    /// Which leaderboard view to fetch: the leaderboard buttons cycle it 0, 1, 2, 0, and every
    /// FindLeaderboard call passes it along.
    /// </summary>
    private int ListLeaderboard;

    /// <summary>
    /// Set when a single-player or a multiplayer level ends. While either is set, the pause key is
    /// ignored and the HUD shows LockedEndTime instead of the live timer.
    /// </summary>
    private bool IsItEndedSP;
    private bool IsItEndedMP;

    /// <summary>
    /// Typing coroutine now running, kept so a new tutorial text can stop the old one and two texts
    /// never interleave in currentTutorial.
    /// </summary>
    private IEnumerator CurrentCoroutine;

	/// <summary>
	/// Replaces whatever tutorial text is being typed. The previous coroutine is stopped first, and
	/// TutorialText then clears currentTutorial and rebuilds it letter by letter.
	/// </summary>
	public void StartTutorial(string newText)
	{
        if (CurrentCoroutine != null)
        {
            StopCoroutine(CurrentCoroutine);
        }
        CurrentCoroutine = TutorialText(newText);
		StartCoroutine(CurrentCoroutine);
    }

    /// <summary>
    /// Looks the key up in Lame and appends one character to currentTutorial every 0.015 s, which
    /// the tutorial panel redraws each frame. A 200-character text takes at least 3 s, more at low
    /// frame rates, because each wait lasts at least one frame.
    /// </summary>
    IEnumerator TutorialText(string newText)
    {
        currentTutorial = string.Empty;
        string getNewText;

        // The sprint text is the one key whose message includes a binding: it puts the current
        // sprint key, slot 4, between two translated parts so it follows rebinding.
        if (newText == "Sprint")
        {
            getNewText = Lame.getString("SINA_TUTORIAL_SPRINT1") + Options.keyArrayInputList[4] + Lame.getString("SINA_TUTORIAL_SPRINT2");
        }
        else
        {
            getNewText = Lame.getString(newText);
        }

        foreach (var letter in getNewText.ToCharArray())
        {
            currentTutorial += letter;
            yield return new WaitForSeconds(0.015f);
        }
    }

    /// <summary>
    /// Called from the keybind screen with the pressed key. A key already bound to any of the nine
    /// slots is rejected, including the slot being changed, so pressing its current key shows the
    /// already-used message and capture stays active.
    /// </summary>
    private void onKeyDown(KeyCode incomingKey)
    {
        // Check for duplicate in current settings
        for (int i = 0; i <= 8; i++)
        {
            if (incomingKey == Options.keyArrayInputList[i])
            {
                keyArrayInputString[iTempNextInput] = Lame.getString("SINA_SETTINGS_CONTROLS_KEY_ALREADY_USED");
                return;
            }
        }

        // On success the new key goes into Options, all nine labels are rebuilt from Options so
        // the waiting text is cleared, capture ends, and the bindings are saved at once.
        print("Old Key " + Options.keyArrayInputList[iTempNextInput] + " | New Key " + incomingKey);
        Options.keyArrayInputList[iTempNextInput] = incomingKey;
        SetInputString();
        bWaitingforinput = false;
        Options.SavePrefs();
    }


    /// <summary>
    /// Applies Options.bArrayVisualEffects to the camera effects: slot 0 motion blur, 1 particle
    /// objects, 2 crease, 3 post antialiasing, 4 bloom. Any component that is missing is skipped,
    /// so the call works on cameras that lack some effects.
    /// </summary>
    private void ScreenEffectsToggler()
    {
        if (GetComponent<CameraMotionBlur>() != null)
        {
            GetComponent<CameraMotionBlur>().enabled = Options.bArrayVisualEffects[0];
        }

        if (LevelParticuleManager != null)
        {
            foreach (GameObject Particules in LevelParticuleManager)
            {
                Particules.SetActive(Options.bArrayVisualEffects[1]);
            }
        }

        if (GetComponent<Crease>() != null)
        {
            GetComponent<Crease>().enabled = Options.bArrayVisualEffects[2];
        }

        if (GetComponent<AntialiasingAsPostEffect>() != null)
        {
            GetComponent<AntialiasingAsPostEffect>().enabled = Options.bArrayVisualEffects[3];
        }

        if (GetComponent<Bloom>() != null)
        {
            GetComponent<Bloom>().enabled = Options.bArrayVisualEffects[4];
        }
    }


    /// <summary>
    /// Turns off every object tagged "Light", turns on the one assigned light, and sets fog,
    /// ambient light and the camera background. It is used only when the tutorial is restarted from
    /// its end screen.
    /// </summary>
    private void TutorialReset()
    {
        Lights = GameObject.FindGameObjectsWithTag("Light");

        foreach (GameObject ObjectToDisable in Lights)
        {
            ObjectToDisable.SetActive(false);
        }

        LightToEnableForTutorialReset.SetActive(true);

        RenderSettings.fogColor = new Color32(61, 74, 94, 1);
        RenderSettings.ambientLight = new Color32(17, 25, 38, 1);
        RenderSettings.fogMode = FogMode.Linear;
        RenderSettings.fogDensity = 0.02f;
        Camera.main.backgroundColor = new Color32(61, 74, 94, 1);
    }

    /// <summary>
    /// Applies IsPauseEnabled everywhere: the menu position, blur, parent movement, the extra input
    /// lock level (2 while paused, 0 otherwise), mouse look on parent and camera, and cursor lock.
    /// Settings are saved on every call, so leaving a menu also saves.
    /// </summary>
    private void OnPaused()
    {
        if (IsPauseEnabled)
        {
            CurrentMenuPosition = EMenuPosition.MENU_PAUSE;
        }
        else
        {
            CurrentMenuPosition = EMenuPosition.MENU_NOPAUSE;
        }
        Options.SavePrefs();
        PauseBlur.enabled = IsPauseEnabled;
        transform.parent.gameObject.GetComponent<FPSInputControllerC>().MovementDisable = IsPauseEnabled;

        if (IsPauseEnabled)
        {
            transform.parent.gameObject.GetComponent<AdditionalPlayerInput>().DisableFunctions = 2;
        }
        else
        {
            transform.parent.gameObject.GetComponent<AdditionalPlayerInput>().DisableFunctions = 0;
        }
        transform.parent.gameObject.GetComponent<MouseLook>().IsMousePaused = IsPauseEnabled;
        GetComponent<MouseLook>().IsMousePaused = IsPauseEnabled;
        if (IsPauseEnabled)
        {
            Screen.lockCursor = false;
        }
        else
        {
            Screen.lockCursor = true;
        }

    }

    /// <summary>
    /// Freezes the time and opens the single-player end screen. The extra input lock level is 1
    /// here, not the 2 used for pause, and IsItEndedSP blocks the pause key until a restart clears
    /// it.
    /// </summary>
    private void OnSPLevelEnded()
    {
        CurrentMenuPosition = EMenuPosition.MENU_ENDED;
        transform.localRotation = Quaternion.identity;

        LockedEndTime = TimeText;
        LockedRawTime = RawTime;
        IsPauseEnabled = false;
        CurrentMenuPosition = EMenuPosition.MENU_ENDED;
        IsItEndedSP = true;
        TutorialEnded = true;


        // Best times are kept in seconds under the level name plus "Time", and not in mode 1.
        // RawTime is divided by 1000, so 83250 is stored as 83.25. A missing key reads as 0, so
        // the first finish always stores.
        if (Options.CurrentGameMode != 1)
        {
            if (LockedRawTime / 1000 < PlayerPrefs.GetFloat(Application.loadedLevelName + "Time") || PlayerPrefs.GetFloat(Application.loadedLevelName + "Time") == 0 )
            {
                PlayerPrefs.SetFloat(Application.loadedLevelName + "Time", LockedRawTime / 1000 );
            }
        }

        // BestTime is read back after the possible write, so the end screen shows the new record
        // when one was just set.
        BestTime = SimpleTimeConverter(PlayerPrefs.GetFloat(Application.loadedLevelName + "Time"));

        // A score is uploaded only when Steam is present, the mode is not 1, and the level row has
        // a non-empty second column; the same column also gates the leaderboard buttons and the
        // developer time line.
        if (m_SteamManager != null && Options.CurrentGameMode != 1)
        {
            if (Options.sArrayLevels[Application.loadedLevel - 1, 1] != string.Empty)
            {
                m_SteamManager.c_stats.UploadScoreToLeaderboards((int)LockedRawTime);
            }
        }

        PauseBlur.enabled = true;
        transform.parent.gameObject.GetComponent<FPSInputControllerC>().MovementDisable = true;
        transform.parent.gameObject.GetComponent<AdditionalPlayerInput>().DisableFunctions = 1;
        transform.parent.gameObject.GetComponent<MouseLook>().IsMousePaused = true;
        GetComponent<MouseLook>().IsMousePaused = true;
        Screen.lockCursor = false;

    }

    /// <summary>
    /// Resets the player, then calls OnPaused with pause off, which sets MENU_NOPAUSE and locks the
    /// cursor. The lines after it must come later, because they override that with the end screen,
    /// blur, a lock level of 2 and a free cursor.
    /// </summary>
    private void OnMPLevelEnded(string WinnerNickName)
    {
        transform.parent.GetComponent<AdditionalPlayerInput>().ResetPlayer(false, false);
        IsPauseEnabled = false;
        OnPaused();
        CurrentMenuPosition = EMenuPosition.MENU_ENDED;
        LockedEndTime = TimeText;
        LastWinner = WinnerNickName;
        IsItEndedMP = true;

        PauseBlur.enabled = true;
        transform.parent.gameObject.GetComponent<FPSInputControllerC>().MovementDisable = true;
        transform.parent.gameObject.GetComponent<AdditionalPlayerInput>().DisableFunctions = 2;
        transform.parent.gameObject.GetComponent<MouseLook>().IsMousePaused = true;
        GetComponent<MouseLook>().IsMousePaused = true;
        Screen.lockCursor = false;
    }

    /// <summary>
    /// Formats seconds as minutes:seconds:milliseconds. For 75.5 this gives minutes 1, seconds 15
    /// and milliseconds 500, so the result is "01:15:500".
    /// </summary>
    private string SimpleTimeConverter(float mytime)
    {
        int minutes = Mathf.FloorToInt(mytime / 60F);
        int seconds = Mathf.FloorToInt(mytime % 60F);
        float milliseconds = (mytime % 1) * 1000;
        return string.Format("{0:00}:{1:00}:{2:000}", minutes, seconds, milliseconds);
    }

    /// <summary>
    /// Rebuilds all nine button labels from the bound keys. It needs Options.keyArrayInputList to
    /// hold at least nine entries. It is also how the waiting and already-used texts are cleared
    /// after capture or cancel.
    /// </summary>
    private void SetInputString()
    {
        // 0 is W, 1 is S, 2 is A, 3 is D, 4 is Shift, 5 is Space, 6 is R. Matches with Options KeyArrayInputList
        for (int i = 0; i <= 8; i++)
        {
            keyArrayInputString[i] = Options.keyArrayInputList[i].ToString();
        }
    }


    /// <summary>
    /// CurrentMenuPosition changes only at the midpoint, so the old menu fades out and the new one
    /// fades in. Yielding 1 waits a single frame. Mathf.Lerp clamps, so the last fade-in step
    /// leaves fGUIAlpha at exactly 1.
    /// </summary>
    IEnumerator MenuChange(EMenuPosition NextMenu)
    {
        // Each fade runs until i passes 1. Rising by deltaTime/0.15, that takes about 0.15 s, so a
        // switch is a 0.15 s fade-out, the swap, a 0.15 s hold and a 0.15 s fade-in. At 60 fps a
        // fade is about 9 frames.
        for (float i = 0.0f; i <= 1.0f; )
        {
            i += Time.deltaTime * (1.0f / 0.15f);
            fGUIAlpha = Mathf.Lerp(1.0f, 0.0f, i);
            yield return 1;
        }
        fGUIAlpha = 0.0f;
        CurrentMenuPosition = NextMenu;
        yield return new WaitForSeconds(0.15f);
        for (float i = 0.0f; i <= 1.0f; )
        {
            i += Time.deltaTime * (1.0f / 0.15f);
            fGUIAlpha = Mathf.Lerp(0.0f, 1.0f, i);
            yield return 1;
        }
    }

    /// <summary>
    /// Clears the single-player end state and reapplies the current pause flag through OnPaused,
    /// which returns input and the menu to match IsPauseEnabled.
    /// </summary>
    public void ResetSP()
    {
        IsItEndedSP = false;
        OnPaused();
    }

    /// <summary>
    /// Unity calls this when the network link drops. It opens the disconnect screen without
    /// pausing, and bDisconnectedFromServer blocks the pause key until one of that screen's buttons
    /// is used.
    /// </summary>
    private void OnDisconnectedFromServer(NetworkDisconnection info)
    {
        IsPauseEnabled = false;
        CurrentMenuPosition = EMenuPosition.MENU_DISCONNECTEDFROMSERVER;
        PauseBlur.enabled = true;
        transform.parent.gameObject.GetComponent<FPSInputControllerC>().MovementDisable = true;
        transform.parent.gameObject.GetComponent<AdditionalPlayerInput>().DisableFunctions = 2;
        transform.parent.gameObject.GetComponent<MouseLook>().IsMousePaused = true;
        GetComponent<MouseLook>().IsMousePaused = true;
        Screen.lockCursor = false;
        bDisconnectedFromServer = true;
    }

    void Start()
    {
        // When the "FirstTime" key is missing, the current Options values are saved first and then
        // loaded, so LoadPrefs reads stored values on both paths.
        if (PlayerPrefs.HasKey("FirstTime"))
            {
                Options.LoadPrefs();
                Debug.Log("Settings Loaded!");

            }
                else
            {
                    Options.SavePrefs();
                    Options.LoadPrefs();
                    Debug.Log("First time playing/no Options. Saving and Loading!");
            }

        PauseBlur = GetComponent<BlurEffect>();

        LevelParticuleManager = GameObject.FindGameObjectsWithTag("Particles");
        ParentMovementCh = transform.parent.gameObject.GetComponent<CharacterMotorC>();


        NetworkObjectManager = GameObject.Find("NetworkManager");

        if (NetworkObjectManager != null)
        {
            NetworkManUser = NetworkObjectManager.GetComponent<NetworkManager>();
            // The chat follows the F1 HUD toggle, so the chat starts in the same state as the HUD.
            NetworkManUser.ShowChat = ShowUI;
        }

        sMainCurrentLang = Options.sCurrentLang;

        // Lame has to be built before SetInputString and before the first OnGUI, because the
        // labels and the tutorial text all come from it.
        Lame = new Lang(xmlLang.text, sMainCurrentLang, true); // Init The translator. getString... you know.

        SetInputString();
        sTempFPS = Options.iFPSCap.ToString();
        ScreenEffectsToggler();
        Camera.main.fieldOfView = Options.iFieldOfView;
        transform.parent.gameObject.GetComponent<AdditionalPlayerInput>().actualfov = Options.iFieldOfView;
        m_SteamManager = FindObjectOfType<SteamManager>();
        // A leaderboard is fetched at load only when Steam is present, the game is not networked,
        // and the level row has a leaderboard column. The index is loadedLevel - 1 because, as
        // noted below, the array has no tutorial row.
        if (m_SteamManager != null && Network.peerType == NetworkPeerType.Disconnected && Options.sArrayLevels[Application.loadedLevel - 1, 1] != string.Empty)
            m_SteamManager.c_stats.FindLeaderboard(Application.loadedLevelName, ListLeaderboard);
        Screen.lockCursor = true;
        CurrentLevelServer = Application.loadedLevel - 1; // Array doesn't have Tutorial in it
    }

    void Update()
    {
        // The pause key is whatever is bound in slot 7. It toggles pause only when no key capture,
        // level end or disconnect screen is active, since those states manage the menus
        // themselves.
        if (Input.GetKeyDown(Options.keyArrayInputList[7]) && !bWaitingforinput && !IsItEndedSP && !IsItEndedMP && !bDisconnectedFromServer)
        {
            IsPauseEnabled = !IsPauseEnabled;
            OnPaused();
        }


		if (Input.GetKeyDown(KeyCode.F1))
		{
			ShowUI = !ShowUI;
			if (NetworkObjectManager != null)
			{
				NetworkManUser.ShowChat = ShowUI;
			}
		}

        if (Input.GetKeyDown(KeyCode.F2))
        {
            ShowFPS = !ShowFPS;
        }

        // Save and load of position works in mode 1 outside the tutorial, and only when no menu or
        // end state is up, so menu clicks do not move the player.
        if (Options.CurrentGameMode == 1 && Application.loadedLevelName != "Tutorial" && !IsPauseEnabled && !bWaitingforinput && !IsItEndedSP && !IsItEndedMP && !bDisconnectedFromServer)
        {
            if (Input.GetMouseButtonDown(0))
            {
                SavedPosition = transform.parent.transform.position;
            }
            if (Input.GetMouseButtonDown(1))
            {
                transform.parent.transform.position = SavedPosition;
            }
        }


		// Frames and time are summed, and the FPS is updated every quarter second. With 15 frames
		// in 0.26 s, ActualFPS becomes 57. FPSdt keeps the leftover 0.01 s instead of resetting,
		// so no time is lost between windows.
		if (ShowFPS)
		{
			        ++frameCount;
        FPSdt += Time.deltaTime;
        if (FPSdt > 1.0 / FPSUpdateRate)
        {
            ActualFPS = frameCount / FPSdt;
            ActualFPS = (int)ActualFPS;
            frameCount = 0;
            FPSdt -= 1.0f / FPSUpdateRate;
        }
			
		}
    }

    void OnGUI()
    {
        GUI.skin = MainSkin;

		if (ShowFPS)
		{
			
        GUIStyle Style = GUI.skin.GetStyle("SmallFPS");
        int LeftMargin = 10;

        // The FPS turns red at or below the cap divided by 1.6. With a cap of 60 the threshold is
        // 37.5, so 37 FPS shows red and 38 does not.
        if (ActualFPS <= Options.iFPSCap / 1.6)
        {
            Style.normal.textColor = new Color32(255, 0, 0, 150);
        }
        else
        {
            Style.normal.textColor = new Color32(0, 0, 0, 190);
        }

        // When a menu is open, the counter moves to x 440, past the 400-wide panel drawn at x 30,
        // so the panel does not cover it.
        if (CurrentMenuPosition != EMenuPosition.MENU_NOPAUSE)
        {
            LeftMargin = 440;
        }
        else
        {
            LeftMargin = 10;
        }

        GUI.Label(new Rect(LeftMargin, 10, 200,200), ActualFPS + "FPS", "SmallFPS");
			
		}



        // The HUD behind an open menu is drawn at 40% alpha. Alpha is restored to 1 before the
        // panel background and logo are drawn.
        if (CurrentMenuPosition != EMenuPosition.MENU_NOPAUSE)
        {
            var TempGUIAlpha = GUI.color;
            TempGUIAlpha.a = 0.40f;
            GUI.color = TempGUIAlpha;
        }

		if (Options.bCrosshair)
		{
			// Centres the 8×8 crosshair using integer division. A 1920-wide screen puts its left
			// edge at 956.
			GUI.DrawTexture(new Rect((Screen.width  - 8) / 2, (Screen.height - 8) / 2, 8, 8), CrosshairTexture);
		}

        if (ShowUI)
        {
            // The tutorial panel stays until TutorialEnded is set at level end. A restart from the
            // tutorial's end screen clears the flag so it shows again.
            if (Application.loadedLevelName == "Tutorial" && !TutorialEnded)
            {
                GUILayout.BeginArea(new Rect(Screen.width - 512, 16, 480, 330));
                    GUI.Box(new Rect(0, 0, 480, 330), string.Empty);
                    GUILayout.Label(Lame.getString("SINA_TUTORIAL_CAPTION"));
                    GUILayout.Space(2);
                    GUILayout.Label(currentTutorial, "Tutorial");
                GUILayout.EndArea();
            }

            // In mode 1 outside the tutorial, the panel shows the player's live position,
            // rotation, velocity and grounded state. Grounded is turned into 0 or 1 to choose a
            // translated state string.
            if (Options.CurrentGameMode == 1 && Application.loadedLevelName != "Tutorial")
            {
                GUILayout.BeginArea(new Rect(Screen.width - 512, 16, 480, 330));
                        GUI.Box(new Rect(0, 0, 480, 330), string.Empty);
                        GUILayout.Label(Lame.getString("SINA_TRAINING"));
                        GUILayout.Space(2);

                        GUILayout.Label(Lame.getString("SINA_TRAINING_POSITION") + transform.parent.transform.position, GameModeUI);
                        GUILayout.Label(Lame.getString("SINA_TRAINING_ROTATION") + transform.eulerAngles, GameModeUI);
                        GUILayout.Label(Lame.getString("SINA_TRAINING_VELOCITY") + ParentMovementCh.movement.velocity, GameModeUI);
						GUILayout.Label(Lame.getString("SINA_TRAINING_GROUNDED") + Lame.getString("SINA_GENERICS_STATE_" + Convert.ToInt32(ParentMovementCh.grounded)), GameModeUI);
                        GUILayout.Label(Lame.getString("SINA_TRAINING_SAVE"), GameModeUI);
                        GUILayout.Label(Lame.getString("SINA_TRAINING_LOAD"), GameModeUI);
                GUILayout.EndArea();
            }

            GUI.Label(new Rect(130, (Screen.height - 165), 200, 200), Lame.getString("SINA_INGAME_LEFT_SIDE") + DeathText, MiniHUDStyle);
            // After either end state the time label shows the frozen LockedEndTime, so the HUD no
            // longer follows the timer.
            if (!IsItEndedSP && !IsItEndedMP)
            {
                GUI.Label(new Rect(125, (Screen.height - 145), 200, 200), TimeText, HUDStyle);
            }
            else
            {
                GUI.Label(new Rect(125, (Screen.height - 145), 200, 200), LockedEndTime, HUDStyle);
            }
            GUI.Label(new Rect(Screen.width - 340, (Screen.height - 165), 200, 200), Lame.getString("SINA_INGAME_RIGHT_SIDE") + MinSpeed, MiniHUDStyle);
            GUI.Label(new Rect(Screen.width - 344, (Screen.height - 145), 200, 200), HorizontalSpeed.ToString("0000") + Lame.getString("SINA_INGAME_RIGHT_SIDE_SPEED"), HUDStyle);


        }

        {
            var TempGUIAlpha = GUI.color;
            TempGUIAlpha.a = 1.0f;
            GUI.color = TempGUIAlpha;
        }

        if (CurrentMenuPosition != EMenuPosition.MENU_NOPAUSE)
        {
            GUI.DrawTexture(new Rect(30f, 0f, 400f, Screen.height), BackgroundTex);
        }

        GUILayout.BeginArea(new Rect(30, 20, 400, Screen.height - 20));

        if (CurrentMenuPosition != EMenuPosition.MENU_NOPAUSE)
        {
            GUILayout.BeginHorizontal();
            GUILayout.Space(20);
            GUILayout.Box(LogoTexture, "Logo");
            GUILayout.EndHorizontal();
            GUILayout.Space(10);
        }
		

        {
            // From here on the menu contents use the fade alpha from MenuChange, while the
            // background and logo above stay fully opaque.
            var TempGUIAlpha = GUI.color;
            TempGUIAlpha.a = fGUIAlpha;
            GUI.color = TempGUIAlpha;
        }

        // "Continue alone" toggles the pause flag through OnPaused and reloads the current level.
        // The disconnect button forces pause off before loading the main menu.
        if (bDisconnectedFromServer)
        {
            GUILayout.Label(Lame.getString("SINA_MP_NETWORK_FEEDBACK_DISCONNECTED"));
            if (GUILayout.Button(Lame.getString("SINA_MP_NETWORK_FEEDBACK_CONTINUE_ALONE")))
            {
                IsPauseEnabled = !IsPauseEnabled;
                OnPaused();
                bDisconnectedFromServer = false;
                Application.LoadLevel(Application.loadedLevel);
            }

            if (GUILayout.Button(Lame.getString("SINA_GENERICS_DISCONNECT")))
            {
                IsPauseEnabled = false;
                OnPaused();
                Application.LoadLevel("MainMenu");
            }
        }

        // The single-player end screen is drawn only while the position is MENU_ENDED, so it gives
        // way to the leaderboard view opened from it.
        if (IsItEndedSP && CurrentMenuPosition == EMenuPosition.MENU_ENDED)
        {
            GUILayout.Label(Lame.getString("SINA_END_SCREEN_TIME") + LockedEndTime);
            GUILayout.Space(5);
            GUILayout.Label(Lame.getString("SINA_END_SCREEN_BEST_TIME") + BestTime);
            if (Options.sArrayLevels[Application.loadedLevel - 1, 1] != string.Empty)
            {
                GUILayout.Label(Lame.getString("SINA_END_SCREEN_DEV_TIME") + Options.sArrayLevels[Application.loadedLevel - 1, 1]);
            }
            GUILayout.Space(5);
            if (GUILayout.Button(Lame.getString("SINA_END_SCREEN_RESTART")))
            {
                // Restarting the tutorial also clears TutorialEnded, resets the player with a
                // different second argument, and reapplies the tutorial lighting. Other levels
                // just clear the end state and reset the player.
                if (Application.loadedLevelName == "Tutorial")
                {
                    IsItEndedSP = false;
                    TutorialEnded = false;
                    OnPaused();
                    transform.parent.GetComponent<AdditionalPlayerInput>().ResetPlayer(false, true);
                    TutorialReset();
                }
                else 
                {
                    IsItEndedSP = false;
                    OnPaused();
                    transform.parent.GetComponent<AdditionalPlayerInput>().ResetPlayer(false, false);
                }
            }

            // GUI.enabled greys out the leaderboard button for levels without a leaderboard
            // column. It is turned back on right after, so the main menu button below stays
            // usable.
            if (Options.sArrayLevels[Application.loadedLevel - 1, 1] == string.Empty)
            {
                GUI.enabled = false;
            }

            if (GUILayout.Button(Lame.getString("SINA_END_SCREEN_LEADERBOARDS")))
            {
                m_SteamManager.c_stats.FindLeaderboard(Application.loadedLevelName, ListLeaderboard);
                StartCoroutine(MenuChange(EMenuPosition.MENU_LEADERBOARDS));
            }

            if (Options.sArrayLevels[Application.loadedLevel - 1, 1] == string.Empty)
            {
                GUI.enabled = true;
            }

            if (GUILayout.Button(Lame.getString("SINA_END_SCREEN_MAIN_MENU")))
            {
                Camera.main.gameObject.GetComponent<MouseLook>().IsMousePaused = false;
                Application.LoadLevel("MainMenu");
            }
        }

        // The multiplayer end screen stays up unless a disconnect screen replaces it. Only the
        // host gets level controls; clients see a waiting message.
        if (IsItEndedMP && CurrentMenuPosition != EMenuPosition.MENU_DISCONNECTEDFROMSERVER)
        {
            GUILayout.Label(Lame.getString("SINA_END_SCREEN_MP_WINNER") + LastWinner);
            GUILayout.Label(Lame.getString("SINA_END_SCREEN_MP_LOCAL_TIME") + LockedEndTime);

            if (Network.isServer)
            {
                if (GUILayout.Button(Lame.getString("SINA_INGAME_PAUSE_SERVER_OPTIONS_GAME_OPTIONS")))
                {
                    GameChange = !GameChange;
                }

                if (GameChange)
                {
                    // The picker button shows the level name at CurrentLevelServer and moves to
                    // the next row. On this screen it wraps to row 1 after the last row.
                    if (GUILayout.Button(Options.sArrayLevels[CurrentLevelServer, 0]))
                    {
                        CurrentLevelServer += 1;
                        if (CurrentLevelServer == Options.sArrayLevels.GetLength(0))
                        {
                            CurrentLevelServer = 1;
                        }
                    }
                    if (GUILayout.Button(Lame.getString("SINA_INGAME_PAUSE_SERVER_OPTIONS_PLAY")))
                    {
                        // Level names in column 0 have every run of spaces removed to get the
                        // scene name loaded on all peers. For example, "Big Hall" becomes
                        // "BigHall".
                        NetworkManUser.SimpleLevelLoad(Regex.Replace(Options.sArrayLevels[CurrentLevelServer, 0], @"( )+", string.Empty));
                    }
                }

                if (GUILayout.Button(Lame.getString("SINA_END_SCREEN_MP_RESTART_LEVEL")))
                {
                    NetworkManUser.SimpleLevelLoad(Application.loadedLevelName);
                }
            }
            else
            {
                GUILayout.Label(Lame.getString("SINA_END_SCREEN_MP_WAITING_HOST"));
            }
            

            if (GUILayout.Button(Lame.getString("SINA_GENERICS_DISCONNECT")))
            {
                // Network.isServer is read before Network.Disconnect, because after the disconnect
                // the peer is no longer a server and the host would never be unregistered.
                bool wasServer = Network.isServer;
                Network.Disconnect();
                NetworkManUser.chatEntries.Clear();
                NetworkManUser.LeaveSteamLobby();
                if (wasServer)
                {
                    MasterServer.UnregisterHost();
                }

                IsPauseEnabled = false;
                OnPaused();
                Application.LoadLevel("MainMenu");
            }
        }

        // The pause menu depends on the network role. Offline play gets leaderboards and the main
        // menu, a client gets invite and disconnect, and the server also gets server options and
        // unregisters its host when it disconnects.
        if (CurrentMenuPosition == EMenuPosition.MENU_PAUSE)
        {

            if (Network.peerType == NetworkPeerType.Disconnected)
            {
                if (GUILayout.Button(Lame.getString("SINA_INGAME_PAUSE_CONTINUE")))
                {
                    IsPauseEnabled = false;
                    OnPaused();
                }
                if (GUILayout.Button(Lame.getString("SINA_INGAME_PAUSE_RESTART")))
                {
                    IsPauseEnabled = false;
                    OnPaused();
                    transform.parent.GetComponent<AdditionalPlayerInput>().ResetPlayer(false, false);
                }
                if (GUILayout.Button(Lame.getString("SINA_MM_SETTINGS")))
                {
                    StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS));
                }
                if (Options.sArrayLevels[Application.loadedLevel - 1, 1] == string.Empty)
                {
                    GUI.enabled = false;
                }
                if (GUILayout.Button(Lame.getString("SINA_END_SCREEN_LEADERBOARDS")))
                {
                    m_SteamManager.c_stats.FindLeaderboard(Application.loadedLevelName, ListLeaderboard);
                    StartCoroutine(MenuChange(EMenuPosition.MENU_LEADERBOARDS));
                }

                if (Options.sArrayLevels[Application.loadedLevel - 1, 1] == string.Empty)
                {
                    GUI.enabled = true;
                }

                if (GUILayout.Button(Lame.getString("SINA_INGAME_PAUSE_MAIN_MENU")))
                {
                    Application.LoadLevel("MainMenu");
                }
            }
            else if (Network.isClient)
            {
                if (GUILayout.Button(Lame.getString("SINA_INGAME_PAUSE_CONTINUE")))
                {
                    IsPauseEnabled = false;
                    OnPaused();
                }
                if (GUILayout.Button(Lame.getString("SINA_INGAME_PAUSE_RESTART")))
                {
                    IsPauseEnabled = false;
                    OnPaused();
                    transform.parent.GetComponent<AdditionalPlayerInput>().ResetPlayer(false, false);
                }
                if (GUILayout.Button(Lame.getString("SINA_MP_INVITE_FRIENDS")))
                {
                    NetworkManUser.OverlaySteamFriendsInvite();
                }
                if (GUILayout.Button(Lame.getString("SINA_MM_SETTINGS")))
                {
                    StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS));
                }
                if (GUILayout.Button(Lame.getString("SINA_GENERICS_DISCONNECT")))
                {
                    Network.Disconnect();
                    NetworkManUser.chatEntries.Clear();
                    NetworkManUser.LeaveSteamLobby();
                    Application.LoadLevel("MainMenu");
                }
            }
            else if (Network.isServer)
            {
                if (GUILayout.Button(Lame.getString("SINA_INGAME_PAUSE_CONTINUE")))
                {
                    IsPauseEnabled = false;
                    OnPaused();
                }
                if (GUILayout.Button(Lame.getString("SINA_INGAME_PAUSE_RESTART")))
                {
                    IsPauseEnabled = false;
                    OnPaused();
                    transform.parent.GetComponent<AdditionalPlayerInput>().ResetPlayer(false, false);
                }
                if (GUILayout.Button(Lame.getString("SINA_INGAME_PAUSE_SERVER_OPTIONS")))
                {
                    StartCoroutine(MenuChange(EMenuPosition.MENU_SERVER_VOTE_CHANGE));
                }
                if (GUILayout.Button(Lame.getString("SINA_MP_INVITE_FRIENDS")))
                {
                    NetworkManUser.OverlaySteamFriendsInvite();
                }
                if (GUILayout.Button(Lame.getString("SINA_MM_SETTINGS")))
                {
                    StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS));
                }
                if (GUILayout.Button(Lame.getString("SINA_GENERICS_DISCONNECT")))
                {
                    MasterServer.UnregisterHost();
                    Network.Disconnect();
                    NetworkManUser.chatEntries.Clear();
                    NetworkManUser.LeaveSteamLobby();
                    Application.LoadLevel("MainMenu");
                }
            }

            


        }

        // Each press moves ListLeaderboard to the next view (0, 1, 2, 0) and fetches again. The
        // rows below are read from LeaderboardsResults every frame, so they show whatever the last
        // fetch stored.
        if (CurrentMenuPosition == EMenuPosition.MENU_LEADERBOARDS)
        {
            switch (ListLeaderboard)
            {
                case 0:
                    if (GUILayout.Button(Lame.getString("SINA_LEADERBOARDS_GLOBAL")))
                    {
                        ListLeaderboard = 1;
                        m_SteamManager.c_stats.FindLeaderboard(Application.loadedLevelName, ListLeaderboard);

                    }
                    break;

                case 1:
                    if (GUILayout.Button(Lame.getString("SINA_LEADERBOARDS_FRIENDS")))
                    {
                        ListLeaderboard = 2;
                        m_SteamManager.c_stats.FindLeaderboard(Application.loadedLevelName, ListLeaderboard);
                    }
                    break;

                case 2:
                    if (GUILayout.Button(Lame.getString("SINA_LEADERBOARDS_AROUNDUSERS")))
                    {
                        ListLeaderboard = 0;
                        m_SteamManager.c_stats.FindLeaderboard(Application.loadedLevelName, ListLeaderboard);
                    }
                    break;

            }

            // An empty first entry counts as no results: a label-like button and a Refresh button
            // are shown, and Refresh fetches the same view again.
            if (m_SteamManager.c_stats.LeaderboardsResults[0] == null)
            {
                GUILayout.Button("No scores found");
                if (GUILayout.Button("Refresh"))
                {
                    m_SteamManager.c_stats.FindLeaderboard(Application.loadedLevelName, ListLeaderboard);
                }
            }

            for (int i = 0; i < m_SteamManager.c_stats.LeaderboardsResults.Length ; i++)
            {
                if (m_SteamManager.c_stats.LeaderboardsResults[i] != null)
                {
                    GUILayout.BeginHorizontal();
                    // Each entry holds a name at index 0, a rank at 1 and a score at 2. The row
                    // whose name matches the local nickname uses the "LeaderboardMyself" style.
                    if (m_SteamManager.c_stats.LeaderboardsResults[i][0].ToString() == Options.sPlayerNickname)
                    {
                        GUILayout.Label("#" + m_SteamManager.c_stats.LeaderboardsResults[i][1] + " " + m_SteamManager.c_stats.LeaderboardsResults[i][0] + " ", "LeaderboardMyself", GUILayout.Width(283));
                        GUILayout.Space(2);
                        GUILayout.Button(SimpleTimeConverter(Convert.ToSingle(m_SteamManager.c_stats.LeaderboardsResults[i][2])), "LeaderboardMyself", GUILayout.Width(115));
                    }
                    else
                    {
                        GUILayout.Label("#" + m_SteamManager.c_stats.LeaderboardsResults[i][1] + " " + m_SteamManager.c_stats.LeaderboardsResults[i][0] + " ", "Leaderboards", GUILayout.Width(283));
                        GUILayout.Space(2);
                        GUILayout.Button(SimpleTimeConverter(Convert.ToSingle(m_SteamManager.c_stats.LeaderboardsResults[i][2])), "Leaderboards", GUILayout.Width(115));
                    }
                    GUILayout.EndHorizontal();
                }
            }

            GUILayout.Space(5);

            // With GUI.enabled false, the full-view button below cannot be pressed. Enabling is
            // restored before Back is drawn.
            GUI.enabled = false; // Disable the button for now

            if (GUILayout.Button(Lame.getString("SINA_LEADERBOARDS_VIEW_FULL")))
            {
                StartCoroutine(MenuChange(EMenuPosition.MENU_PAUSE));
            }

            GUI.enabled = true;

            if (GUILayout.Button(Lame.getString("SINA_GENERICS_BACK")))
            {
                // Back returns to the end screen if the single-player level has ended, and to the
                // pause menu otherwise, since both screens can open the leaderboard.
                if (!IsItEndedSP)
                {
                    StartCoroutine(MenuChange(EMenuPosition.MENU_PAUSE));
                }
                else
                {
                    StartCoroutine(MenuChange(EMenuPosition.MENU_ENDED));
                }
            }
        }

        // This is the host's level picker from the pause menu. Unlike the end screen, it wraps to
        // row 0 after the last row. Cancel also hides the picker for the next visit.
        if (CurrentMenuPosition == EMenuPosition.MENU_SERVER_VOTE_CHANGE)
        {
            if (GUILayout.Button(Lame.getString("SINA_INGAME_PAUSE_SERVER_OPTIONS_GAME_OPTIONS")))
            {
                GameChange = !GameChange;
            }

            if (GameChange)
            {
                if (GUILayout.Button(Options.sArrayLevels[CurrentLevelServer, 0]))
                {
                    CurrentLevelServer += 1;
                    if (CurrentLevelServer == Options.sArrayLevels.GetLength(0))
                    {
                        CurrentLevelServer = 0;
                    }
                }
                if (GUILayout.Button(Lame.getString("SINA_INGAME_PAUSE_SERVER_OPTIONS_PLAY")))
                {
                    NetworkManUser.SimpleLevelLoad(Regex.Replace(Options.sArrayLevels[CurrentLevelServer,0], @"( )+", string.Empty));
                    
                }
            }
            
            if (GUILayout.Button(Lame.getString("SINA_GENERICS_CANCEL")))
            {
                StartCoroutine(MenuChange(EMenuPosition.MENU_PAUSE));
                GameChange = false;
            }
        }

        if (CurrentMenuPosition == EMenuPosition.MENU_SETTINGS)
        {
            // Blur is turned off on entering the video menu and turned back on only by that menu's
            // Back. Its submenus return to the video menu, so blur stays off while any of them is
            // open.
            if (GUILayout.Button(Lame.getString("SINA_SETTINGS_VIDEO")))
            {
                StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS_VIDEO));
                PauseBlur.enabled = false;
            }
            if (GUILayout.Button(Lame.getString("SINA_SETTINGS_AUDIO")))
            {
                StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS_AUDIO));
            }
            if (GUILayout.Button(Lame.getString("SINA_SETTINGS_GAME")))
            {
                StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS_GAME));
            }
            if (GUILayout.Button(Lame.getString("SINA_SETTINGS_INPUT")))
            {
                StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS_INPUT));
            }
            if (GUILayout.Button(Lame.getString("SINA_GENERICS_BACK")))
            {
                StartCoroutine(MenuChange(EMenuPosition.MENU_PAUSE));
            }
        }

        if (CurrentMenuPosition == EMenuPosition.MENU_SETTINGS_VIDEO)
        {
            if (GUILayout.Button(Lame.getString("SINA_SETTINGS_VIDEO_RESOLUTION")))
            {
                StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS_VIDEO_RESOLUTION));
            }
            // Both button labels read the live Screen.fullScreen and QualitySettings.vSyncCount,
            // not the Options fields the buttons change.
            if (GUILayout.Button(Lame.getString("SINA_SETTINGS_VIDEO_FULLSCREEN") + Lame.getString("SINA_GENERICS_ABLED_" + Convert.ToInt32(Screen.fullScreen))))
            {
                Options.bFullScreen = !Options.bFullScreen;
                Options.SavePrefs();
            }
            if (GUILayout.Button(Lame.getString("SINA_SETTINGS_VIDEO_VSYNC") + Lame.getString("SINA_SETTINGS_VIDEO_VSYNC_" + QualitySettings.vSyncCount)))
            {
                // VSync cycles 0, 1, 2, 0. A stored value outside those three is left unchanged,
                // but the settings are still saved.
                switch (Options.iVsync)
                {
                    case 0:
                        Options.iVsync = 1;
                        break;
                    case 1:
                        Options.iVsync = 2;
                        break;
                    case 2:
                        Options.iVsync = 0;
                        break;
                }
                Options.SavePrefs();
            }
            // The FPS cap field appears only with VSync off. Non-digits are stripped each frame
            // and the field holds at most three characters, so the cap ranges from 0 to 999. An
            // empty field keeps the previous cap.
            if (Options.iVsync == 0 )
            {
                sTempFPS = Regex.Replace(sTempFPS, "[^0-9]", string.Empty);
                GUILayout.BeginHorizontal();
                    GUILayout.Label(Lame.getString("SINA_SETTINGS_VIDEO_FPS_CAP"));
                    sTempFPS = GUILayout.TextField(sTempFPS, 3, GUILayout.MinWidth(125));
                    if (sTempFPS != string.Empty)
                    {
                        Options.iFPSCap = Convert.ToInt32(sTempFPS);
                    }
                GUILayout.EndHorizontal();
            }
            if (GUILayout.Button(Lame.getString("SINA_SETTINGS_VIDEO_VISUAL_EFFECTS")))
            {
                StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS_VIDEO_VISUALEFFECTS));
            }
            if (GUILayout.Button(Lame.getString("SINA_SETTINGS_VIDEO_SHADOWS")))
            {
                StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS_VIDEO_SHADOWS));
            }
            if (GUILayout.Button(Lame.getString("SINA_GENERICS_BACK")))
            {
                Options.SavePrefs();
                StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS));
                PauseBlur.enabled = true;
            }
        }

        if (CurrentMenuPosition == EMenuPosition.MENU_SETTINGS_VIDEO_RESOLUTION)
        {
            GUILayout.Label(Lame.getString("SINA_SETTINGS_VIDEO_CURRENT_RESOLUTION") + Screen.width + "x" + Screen.height);
            if (GUILayout.Button(Lame.getString("SINA_SETTINGS_VIDEO_FULLSCREEN") + Lame.getString("SINA_GENERICS_ABLED_" + Convert.ToInt32(Screen.fullScreen))))
            {
                Options.bFullScreen = !Options.bFullScreen;
                Options.SavePrefs();
            }
            vectorScrollResolution = GUILayout.BeginScrollView(vectorScrollResolution, GUILayout.Width(380), GUILayout.Height(225));
            Resolution[] resolutions = Screen.resolutions;
            foreach (Resolution resolution in resolutions)
            {
                // Only modes strictly larger than 800×600 are listed. Choosing one stores the
                // width and height in Options and saves at once.
                if (resolution.width > 800 && resolution.height > 600)
                {
                    if (GUILayout.Button(resolution.width + "x" + resolution.height))
                    {
                        Options.iArrayRes = new int[2] { resolution.width, resolution.height };
                        Options.SavePrefs();
                    }
                }
            }
            GUILayout.EndScrollView();
            if (GUILayout.Button(Lame.getString("SINA_SETTINGS_VIDEO_AUTOMATIC")))
            {
                // Automatic takes the desktop's current resolution and forces fullscreen.
                Options.iArrayRes = new int[2] { Screen.currentResolution.width, Screen.currentResolution.height };
                Options.bFullScreen = true;
                Options.SavePrefs();
            }
            if (GUILayout.Button(Lame.getString("SINA_GENERICS_BACK")))
            {
                Options.SavePrefs();
                StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS_VIDEO));
            }


        }

        if (CurrentMenuPosition == EMenuPosition.MENU_SETTINGS_VIDEO_VISUALEFFECTS)
        {
            if (GUILayout.Button(Lame.getString("SINA_SETTINGS_VIDEO_ANTIALIASING") + Lame.getString("SINA_SETTINGS_VIDEO_ANTIALIASING_" + QualitySettings.antiAliasing)))
            {
                // Antialiasing cycles 0, 2, 4, 8, 0. Any other stored value is left as it is. The
                // label shows the live QualitySettings value.
                switch (Options.iAntiAliasing)
                {
                    case 0:
                        Options.iAntiAliasing = 2;
                        break;
                    case 2:
                        Options.iAntiAliasing = 4;
                        break;
                    case 4:
                        Options.iAntiAliasing = 8;
                        break;
                    case 8:
                        Options.iAntiAliasing = 0;
                        break;
                }
                Options.SavePrefs();
            }

            // Each effect button flips one slot of bArrayVisualEffects and reapplies all effects
            // at once. The flips are saved only when Back is pressed.
            if (GUILayout.Button(Lame.getString("SINA_SETTINGS_VIDEO_EFFECT_MOTION_BLUR") + Lame.getString("SINA_GENERICS_ON_" + Convert.ToInt32(Options.bArrayVisualEffects[0]))))
            {
                Options.bArrayVisualEffects[0] = !Options.bArrayVisualEffects[0];
                ScreenEffectsToggler();
            }
            if (GUILayout.Button(Lame.getString("SINA_SETTINGS_VIDEO_EFFECT_PARTICLES") + Lame.getString("SINA_GENERICS_ON_" + Convert.ToInt32(Options.bArrayVisualEffects[1]))))
            {
                Options.bArrayVisualEffects[1] = !Options.bArrayVisualEffects[1];
                ScreenEffectsToggler();
            }
            if (GUILayout.Button(Lame.getString("SINA_SETTINGS_VIDEO_EFFECT_CREASE") + Lame.getString("SINA_GENERICS_ON_" + Convert.ToInt32(Options.bArrayVisualEffects[2]))))
            {
                Options.bArrayVisualEffects[2] = !Options.bArrayVisualEffects[2];
                ScreenEffectsToggler();
            }
            if (GUILayout.Button(Lame.getString("SINA_SETTINGS_VIDEO_EFFECT_POST_ANTIALIASING") + Lame.getString("SINA_GENERICS_ON_" + Convert.ToInt32(Options.bArrayVisualEffects[3]))))
            {
                Options.bArrayVisualEffects[3] = !Options.bArrayVisualEffects[3];
                ScreenEffectsToggler();
            }
            if (GUILayout.Button(Lame.getString("SINA_SETTINGS_VIDEO_EFFECT_BLOOM") + Lame.getString("SINA_GENERICS_ON_" + Convert.ToInt32(Options.bArrayVisualEffects[4]))))
            {
                Options.bArrayVisualEffects[4] = !Options.bArrayVisualEffects[4];
                ScreenEffectsToggler();
            }
            if (GUILayout.Button(Lame.getString("SINA_GENERICS_BACK")))
            {
                Options.SavePrefs();
                StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS_VIDEO));
            }
        }

        if (CurrentMenuPosition == EMenuPosition.MENU_SETTINGS_VIDEO_SHADOWS)
        {
            GUILayout.Label(Lame.getString("SINA_SETTINGS_VIDEO_SHADOWS_DISTANCE") + Options.fShadowDistance);
            // Shadow distance is rounded to whole units within 75 to 500 and applied every frame
            // while this screen is shown.
            Options.fShadowDistance = Mathf.Round(GUILayout.HorizontalSlider(Options.fShadowDistance, 75, 500, GUILayout.Width(392)));
            QualitySettings.shadowDistance = Options.fShadowDistance;
            if (GUILayout.Button(Lame.getString("SINA_GENERICS_BACK")))
            {
                Options.SavePrefs();
                StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS_VIDEO));
            }
        }

        if (CurrentMenuPosition == EMenuPosition.MENU_SETTINGS_AUDIO)
        {
            GUILayout.Label(Lame.getString("SINA_SETTINGS_AUDIO_VOLUME") + Options.fMainVolume);
            Options.fMainVolume = GUILayout.HorizontalSlider(Options.fMainVolume, 0.0f, 1.0f, GUILayout.Width(392));
            // Volume is rounded to two decimals, so a slider value of 0.456 becomes 0.46.
            Options.fMainVolume = Mathf.Round(Options.fMainVolume * 100) / 100;
            if (GUILayout.Button(Lame.getString("SINA_GENERICS_BACK")))
            {
                Options.SavePrefs();
                StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS));
            }
        }

        if (CurrentMenuPosition == EMenuPosition.MENU_SETTINGS_GAME)
        {
            GUILayout.Label(Lame.getString("SINA_SETTINGS_GAME_FIELD_OF_VIEW") + Options.iFieldOfView);
            // Field of view is a whole number from 50 to 110. It is pushed to the main camera and
            // to AdditionalPlayerInput.actualfov each frame so both agree.
            Options.iFieldOfView = Mathf.RoundToInt(GUILayout.HorizontalSlider(Options.iFieldOfView, 50.0f, 110.0f, GUILayout.Width(392)));
            Camera.main.fieldOfView = Options.iFieldOfView;
            transform.parent.gameObject.GetComponent<AdditionalPlayerInput>().actualfov = Options.iFieldOfView;
            if (GUILayout.Button(Lame.getString("SINA_SETTINGS_GAME_CROSSHAIR") + Lame.getString("SINA_GENERICS_ON_" + Convert.ToInt32(Options.bCrosshair))))
            {
                Options.bCrosshair = !Options.bCrosshair;
            }
            if (GUILayout.Button(Lame.getString("SINA_SETTINGS_GAME_LANGUAGE") + Options.sCurrentLang))
            {
                // The language cycles through its three supported values. Any other value stays
                // unchanged. The translator is then reloaded from the same XML, so labels change
                // on the next repaint.
                switch(Options.sCurrentLang)
                {
                   case "English":
                       Options.sCurrentLang = "Français";
                       break;
                   case "Français":
                        Options.sCurrentLang = "Polski";
                       break;
                   case "Polski":
                        Options.sCurrentLang = "English";
                       break;
                }
                
                Options.SavePrefs();
                sMainCurrentLang = Options.sCurrentLang; //It's bad, I know
                Lame.setLanguageWeb(xmlLang.text, sMainCurrentLang);
            }

            if (GUILayout.Button(Lame.getString("SINA_GENERICS_BACK")))
            {
                Options.SavePrefs();
                StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS));
            }
        }

        if (CurrentMenuPosition == EMenuPosition.MENU_SETTINGS_INPUT)
        {
            GUILayout.Label(Lame.getString("SINA_SETTINGS_INPUT_X_SENS") + Options.iArraySens[0]);
            // Sensitivities are whole numbers from 1 to 10. Equalize copies the X value to Y.
            Options.iArraySens[0] = Mathf.RoundToInt(GUILayout.HorizontalSlider(Options.iArraySens[0], 1.0f, 10.0f, GUILayout.Width(392)));
            GUILayout.Label(Lame.getString("SINA_SETTINGS_INPUT_Y_SENS") + Options.iArraySens[1]);
            Options.iArraySens[1] = Mathf.RoundToInt(GUILayout.HorizontalSlider(Options.iArraySens[1], 1.0f, 10.0f, GUILayout.Width(392)));

            if (GUILayout.Button(Lame.getString("SINA_SETTINGS_INPUT_EQUALIZE")))
            {
                Options.iArraySens[1] = Options.iArraySens[0];
            }

            if (GUILayout.Button(Lame.getString("SINA_SETTINGS_INPUT_CHANGE_INPUT")))
            {
                Options.SavePrefs();
                StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS_INPUT_KEYBIND));
            }
            if (GUILayout.Button(Lame.getString("SINA_GENERICS_BACK")))
            {
                Options.SavePrefs();
                StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS));
            }
        }

        if (CurrentMenuPosition == EMenuPosition.MENU_SETTINGS_INPUT_KEYBIND)
        {
            if (bWaitingforinput == true)
            {
                // While waiting, the next key-down event from OnGUI goes to onKeyDown.
                // Input.anyKeyDown limits this to presses, and KeyCode None is skipped so events
                // without a key code are ignored.
                Event e = Event.current;
                if (e.isKey && Input.anyKeyDown && e.keyCode.ToString() != "None")
                {
                    onKeyDown(e.keyCode);
                }
            }

            // During capture the nine bind buttons are disabled, so another slot cannot be chosen
            // until the key is accepted or capture is cancelled.
            if (bWaitingforinput == true)
            {
                GUI.enabled = false;
            }

            

                // Each bind button records its slot and shows the waiting text in that label until
                // onKeyDown or Cancel rebuilds the labels.
                if (GUILayout.Button(Lame.getString("SINA_SETTINGS_CONTROLS_FORWARD") + keyArrayInputString[0]))
                {
                    bWaitingforinput = true;
                    iTempNextInput = 0;
                    keyArrayInputString[0] = Lame.getString("SINA_SETTINGS_CONTROLS_WAITING");
                }
                
                if (GUILayout.Button(Lame.getString("SINA_SETTINGS_CONTROLS_BACKWARD") + keyArrayInputString[1]))
                {
                    bWaitingforinput = true;
                    iTempNextInput = 1;
                    keyArrayInputString[1] = Lame.getString("SINA_SETTINGS_CONTROLS_WAITING");
                }

                if (GUILayout.Button(Lame.getString("SINA_SETTINGS_CONTROLS_LEFT") + keyArrayInputString[2]))
                {
                    bWaitingforinput = true;
                    iTempNextInput = 2;
                    keyArrayInputString[2] = Lame.getString("SINA_SETTINGS_CONTROLS_WAITING");
                }

                if (GUILayout.Button(Lame.getString("SINA_SETTINGS_CONTROLS_RIGHT") + keyArrayInputString[3]))
                {
                    bWaitingforinput = true;
                    iTempNextInput = 3;
                    keyArrayInputString[3] = Lame.getString("SINA_SETTINGS_CONTROLS_WAITING");
                }

                if (GUILayout.Button(Lame.getString("SINA_SETTINGS_CONTROLS_SPRINT") + keyArrayInputString[4]))
                {
                    bWaitingforinput = true;
                    iTempNextInput = 4;
                    keyArrayInputString[4] = Lame.getString("SINA_SETTINGS_CONTROLS_WAITING");
                }

                if (GUILayout.Button(Lame.getString("SINA_SETTINGS_CONTROLS_JUMP") + keyArrayInputString[5]))
                {
                    bWaitingforinput = true;
                    iTempNextInput = 5;
                    keyArrayInputString[5] = Lame.getString("SINA_SETTINGS_CONTROLS_WAITING");
                }

                if (GUILayout.Button(Lame.getString("SINA_SETTINGS_CONTROLS_RESET") + keyArrayInputString[6]))
                {
                    bWaitingforinput = true;
                    iTempNextInput = 6;
                    keyArrayInputString[6] = Lame.getString("SINA_SETTINGS_CONTROLS_WAITING");
                }
                if (GUILayout.Button(Lame.getString("SINA_SETTINGS_CONTROLS_PAUSE") + keyArrayInputString[7]))
                {
                    bWaitingforinput = true;
                    iTempNextInput = 7;
                    keyArrayInputString[7] = Lame.getString("SINA_SETTINGS_CONTROLS_WAITING");
                }
                if (GUILayout.Button(Lame.getString("SINA_SETTINGS_CONTROLS_CHAT") + keyArrayInputString[8]))
                {
                    bWaitingforinput = true;
                    iTempNextInput = 8;
                    keyArrayInputString[8] = Lame.getString("SINA_SETTINGS_CONTROLS_WAITING");
                }

            if (bWaitingforinput == true)
            {
                GUI.enabled = true;
            }
            // Cancel ends capture and restores the labels from Options, leaving the binding
            // unchanged. Back is hidden during capture, so the screen cannot be left mid-capture.
            if (bWaitingforinput == true)
            {
                if (GUILayout.Button(Lame.getString("SINA_GENERICS_CANCEL")))
                {
                    bWaitingforinput = false;
                    SetInputString();
                }
            }
            else
            {
                if (GUILayout.Button(Lame.getString("SINA_GENERICS_BACK")))
                {
                    Options.SavePrefs();
                    StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS));
                }
            }
        }       
   



        // The footer is pushed to the bottom of the panel and drawn at full alpha so it does not
        // fade during menu switches. Each icon button and the version button opens an external
        // page.
        if (CurrentMenuPosition != EMenuPosition.MENU_NOPAUSE)
        {
            GUILayout.FlexibleSpace();
            {
                var TempGUIAlpha = GUI.color;
                TempGUIAlpha.a = 1.0f;
                GUI.color = TempGUIAlpha;
            }

            GUILayout.BeginHorizontal(GUI.skin.box);
            GUILayout.Space(5);
            if (GUILayout.Button(string.Empty, "Icon"))
            {
                Application.OpenURL("https://twitter.com/ExampleStudio");
            }
            GUILayout.Space(5);
            if (GUILayout.Button(string.Empty, "RedditIcon"))
            {
                Application.OpenURL("https://www.reddit.com/r/sinarun");
            }
            GUILayout.Space(5);
            if (GUILayout.Button(string.Empty, "WWWIcon"))
            {
                Application.OpenURL("http://studio.example");
            }

            GUILayout.FlexibleSpace();

                if (GUILayout.Button(Options.sVersion, "Footer"))
                {
                    Application.OpenURL("http://steamcommunity.com/app/APP_ID/discussions/0/490123197959034754/");
                }

            GUILayout.EndHorizontal();
        }

        GUILayout.EndArea();
    }

}
