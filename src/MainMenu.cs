/*
 * Runs the whole main menu on Unity's immediate-mode GUI. OnGUI runs on every GUI event: it draws
 * a fade overlay and a left-hand panel, then draws whichever screen CurrentMenuPosition names, so
 * all menu state lives in fields that persist between calls. Screen changes go through the
 * MenuChange coroutine, which fades the panel out, swaps the position and fades it back in. The
 * level choice is shared state (CurrentTempLevelList, CurrentLevelListID, iCurrentLevelChoice,
 * LevelOffset). Every level picker edits it, and SetLevelPreset applies it by showing one
 * background preset, either locally or by buffered RPC in a hosted lobby. Settings screens edit
 * the static Options values and persist them through Options.SavePrefs, while legacy networking
 * callbacks move the menu to the lobby or to the error screens.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Unity calls Start once and Update every frame, but OnGUI may run several times per frame for
/// layout and repaint, so a button's click body runs only on the pass that handles the mouse event.
/// </summary>
public class MainMenu : MonoBehaviour {
	/*
		Setting up the default variables!
	*/
	private Lang Lame;					      //	The Language script!
	public TextAsset xmlLang;

	/// <summary>
	/// Copy of Options.sCurrentLang that is handed to Lang; Start and the language button keep it
	/// in step with Options.
	/// </summary>
	private string sMainCurrentLang = "English";

	/// <summary>
	/// Found in Start with FindObjectOfType. Its c_stats provides FindLeaderboard and the
	/// LeaderboardsResults rows that the leaderboard screen reads on every GUI pass.
	/// </summary>
	private SteamManager m_SteamManager;      //The script for steam stuff
	public GUISkin MainSkin;			      //	The GUI Skin for the menu
	public GUIStyle LogoStyle;			      //	And the logo's!
	public Texture2D LogoTexture;

	public Texture2D BackgroundTex;			  //	Texture used as background

	//	When looking for servers, these little symbols let us know!
	public Texture2D PasswordedServer;
	/// <summary>
	/// One of these two icons is drawn 45 pixels wide in front of each server entry, chosen by
	/// HostData.passwordProtected.
	/// </summary>
	public Texture2D NoPasswordServer;

	/// <summary>
	/// Located by name in Start. GameObject.Find returns only active objects, so the NetworkManager
	/// object must be active when the menu starts.
	/// </summary>
	private GameObject NetworkObjectManager; // The NetworkManager object!
	/// <summary>
	/// Used for lobby creation, friend invites, the shared chat entries and loading a level for
	/// everyone in a hosted lobby.
	/// </summary>
	private NetworkManager NetworkManUser;	//	Our NetworkManager
	/// <summary>
	/// Scroll positions must live in fields because GUILayout.BeginScrollView returns the new
	/// position on each pass; a local variable would snap back to the top.
	/// </summary>
	private Vector2 vectorScrollServerList;	//	Well, the Vector2 used for scrolling down.. In server list!

	[HideInInspector]
	public bool bConnecting;		//	Is the user connecting to a server?
	private bool bConnectError;		//	If so, Let him know!
	private bool bDisconnectedFromServer;	//	If he's errored, Let him know!

	/// <summary>
	/// True while the keybind screen waits for a key press. It disables the nine binding buttons
	/// and swaps Back for Cancel.
	/// </summary>
	private bool bWaitingforinput; //for the input setting menu
	/// <summary>
	/// Scroll position of the resolution list, kept for the same reason as the server list's.
	/// </summary>
	private Vector2 vectorScrollResolution; // also for mnagive in the setting menu
	private Vector2 vectorScrollCredits; // for the credits list! second one!

	/// <summary>
	/// Slot 0 to 8 of Options.keyArrayInputList being rebound. It is set by the binding button that
	/// was clicked and read by onKeyDown.
	/// </summary>
	private int iTempNextInput;
	/// <summary>
	/// Holds a password-protected server between the server list and the password screen; Back on
	/// that screen sets it to null.
	/// </summary>
	private HostData TempServerData;	//	The server picked in the list, waiting for its password

	/// <summary>
	/// Game type string sent to the master server both when registering a host and when requesting
	/// the host list, so the list shows only hosts registered with the same string.
	/// </summary>
	private const string multiplayerGameType = "SinaRun1.5";

	/// <summary>
	/// Alpha of the screen-specific buttons, 1 when fully shown. MenuChange animates it, and OnGUI
	/// applies it only between the logo and the footer.
	/// </summary>
	float fGUIAlpha = 1f;	//	GUI Alpha to some transition smoothing!
	/// <summary>
	/// This is an index into CurrentTempLevelList, not a global level id. Add LevelOffset to get
	/// the row in Options.sArrayLevels.
	/// </summary>
	private int iCurrentLevelChoice = 0;	//  The current level, by ID, for level start!
	/// <summary>
	/// Defaults that ResetIPPortPassword restores whenever the host screen, the manual connect
	/// screen or the way back to the main menu is chosen.
	/// </summary>
	private string sIPToUse = "127.0.0.1";	//	The address, if using the IP -> Connect!
	private string sPortToUse = "3074";		//	The port too, again, with IP -> Connect!
	private string sPasswordToUse = string.Empty;	// Isnt it obvious?
	/// <summary>
	/// Set to the NetworkConnectionError name in OnFailedToConnect and appended to the error label;
	/// emptied when the error or disconnected screen is left.
	/// </summary>
	private string sConnectErrorString = "Unexpected Error";

	/*
		Replacement of the old levelList, so now you can can variable amount of object! Custom...
		So yeah now you can add actual dynamic list and shit. Awesome eh? No? Whatever
	*/
	private GameObject[] CurrentTempLevelList;

	/// <summary>
	/// Display text for the nine bindings, in the same order as Options.keyArrayInputList. Start
	/// replaces these letters through SetInputString, and a slot may briefly hold the waiting or
	/// already-used text.
	/// </summary>
	private string[] keyArrayInputString = {"W", "S", "A", "D", "LeftShift", "Space", "R", "Escape", "T"};

	/// <summary>
	/// The three level categories. CurrentLevelListID 0, 1 and 2 select them in SetLevelPreset and
	/// in the category buttons. Each element is a background preset whose name, with spaces
	/// removed, is also the scene that gets loaded.
	/// </summary>
	public GameObject[] levelListMainLine;
	public GameObject[] levelListExperimental;
	public GameObject[] levelListClassic;

	/*
		Fade valus!
	*/
	public Texture2D fadeOutTexture;		//	Texture thats covering all
	/// <summary>
	/// Overlay alpha changes by this amount per second, so a full fade from 1 to 0 takes 4 seconds.
	/// </summary>
	private float fadeSpeed = 0.25f;		//	Slow it down
	private float fadealpha = 1.0f;			//	Where we start from
	/// <summary>
	/// Every assignment in this class sets -1, so the overlay only fades toward transparent;
	/// SetLevelPreset restarts it at full opacity.
	/// </summary>
	private int fadeDir = -1;				//	Fading, 1 = To black. -1 = To transparent, unvisible!

	/*
		Valus used in OnGUI on the top left corner!
	*/
	private int frameCount = 0;
	private float dt = 0.0f;
	private float fps = 0.0f;
	/// <summary>
	/// Update recomputes fps this many times per second, that is, every 0.25 seconds.
	/// </summary>
	private float updateRate = 4.0f;
	/// <summary>
	/// Text buffer for the FPS cap field. Start seeds it from Options.iFPSCap so a partly typed
	/// value survives between passes.
	/// </summary>
	private string sTempFPS = string.Empty;

	/// <summary>
	/// 0 is the main line, 1 experimental and 2 classic. The category buttons change it together
	/// with CurrentTempLevelList and LevelOffset. SetLevelPreset changes the list but not this id.
	/// </summary>
	private int CurrentLevelListID = 0;
	/// <summary>
	/// Row in Options.sArrayLevels where the current list begins. It is read only to index
	/// iCurrentLevelChoice + LevelOffset.
	/// </summary>
	private int LevelOffset = 0;
	/// <summary>
	/// Leaderboard filter passed to FindLeaderboard; the filter button on the leaderboard screen
	/// cycles it 0, 1, 2, 0.
	/// </summary>
	private int ListLeaderboard = 0;

	//The beginning
	void Start(){
		// The main line is the starting category, which matches the zero defaults of
		// CurrentLevelListID and LevelOffset.
		CurrentTempLevelList = levelListMainLine;

		// Is this the first time the player is playing?
		if (PlayerPrefs.HasKey("FirstTime"))
		{
			// Random.Range with int bounds excludes the upper bound, so this picks 1 to Length-1
			// and never index 0. With 6 presets it yields 1 to 5.
			iCurrentLevelChoice = Random.Range(1, CurrentTempLevelList.Length);
			Options.LoadPrefs();
			Debug.Log("Settings Loaded!");
		}
		else
		{
			// When the FirstTime key is missing, the current Options values are saved and then
			// loaded back, so Options matches what is stored.
			iCurrentLevelChoice = 0;
			Options.SavePrefs();
			Options.LoadPrefs();
			Debug.Log("First time playing/no Options. Saving and Loading!");
		}

	    // The language has to be read after LoadPrefs, because the Lang below is built from it.
	    sMainCurrentLang = Options.sCurrentLang;

		Screen.showCursor = true;
		Screen.lockCursor = false;
		
		// Every getString call in OnGUI depends on this object, so it must exist before the first
		// GUI pass.
		Lame = new Lang(xmlLang.text, sMainCurrentLang, true);
		
		// Fills the binding labels from the key list that was just loaded.
		SetInputString();

		sTempFPS = Options.iFPSCap.ToString();
		// Shows the chosen main-line preset; this also restarts the overlay fade from opaque.
		SetLevelPreset(iCurrentLevelChoice, 0);

		m_SteamManager = FindObjectOfType<SteamManager>();

		//FInd all object we need in this menu
		NetworkObjectManager = GameObject.Find("NetworkManager");
		NetworkManUser = NetworkObjectManager.GetComponent<NetworkManager>();

		//Fade effect!
		fadeDir = -1;
		
		// Scans the command line for +connect_lobby and passes the argument right after it to
		// JoinSteamLobbyString, so a lobby join request is acted on at startup.
		string[] args = System.Environment.GetCommandLineArgs ();
		for (int i = 0; i < args.Length; i++)
		{
			if (args [i] == "+connect_lobby")
			{
				print ("Steam Lobby - Join Request");
				print (args[i+1]);
				NetworkManUser.JoinSteamLobbyString(args[i+1]);
			}
		}
	}
	
	//	Counting the frames for the FPS display
	void Update(){
		// Averages frames over each quarter second. For example, 15 frames in 0.26 s gives 57.69,
		// which is truncated to 57. dt keeps the 0.01 s remainder instead of being zeroed, so no
		// time is lost between windows.
		frameCount++;
		dt += Time.deltaTime;
		if (dt > 1.0 / updateRate){
			fps = frameCount / dt ;
			fps = (int)fps;
			frameCount = 0;
			dt -= 1.0f / updateRate;
		}
	}

	/*
		Simple script to transition the fading alpha so it's mooch prettier!
	*/
	IEnumerator MenuChange(EMenuPosition NextMenu)
	{
		// f grows by deltaTime/0.15 each frame, so each half of the transition takes about 0.15 s,
		// roughly 9 or 10 frames at 60 frames per second. Mathf.Lerp clamps f above 1, so the last
		// step lands exactly on the end alpha.
		float f = 0f;
		while (f <= 1f)
		{
			f += Time.deltaTime*(1.0f/0.15f);
			fGUIAlpha = Mathf.Lerp(1f, 0f, f);
             yield return 1;
		}
		
		fGUIAlpha = 0f;
		// The position changes only once the panel is fully transparent, so the old screen never
		// shows up in the new screen's place mid-fade.
		CurrentMenuPosition = NextMenu;
		// The panel stays invisible for this pause before the fade-in starts.
		yield return new WaitForSeconds(0.15f);		//Waiting a little

		f = 0f;
		while (f <= 1f)
		{
			f += Time.deltaTime*(1.0f/0.15f);
			fGUIAlpha = Mathf.Lerp(0f, 1f, f);
             yield return 1;
		}
	}
	
	[RPC]
	void SetGameMode(int gameMode)
	{
		Options.CurrentGameMode = gameMode;
	}
	
	//	Shows the chosen level preset in the menu background
	[RPC]
	void SetLevelPreset(int preset, int line)
	{
		// Serves both as a local call and as the RPC target. line picks the category, and any
		// value other than 0 to 2 keeps the current list; preset is the index within that list.
		// Invalid input returns before anything changes, so a bad index leaves the current preset
		// showing. Otherwise the tagged presets are hidden, the overlay restarts opaque and the
		// chosen preset is activated.
		GameObject[] NewLevelList = CurrentTempLevelList;

		switch (line)
		{
		case 0:
			NewLevelList = levelListMainLine;
			break;
		case 1:
			NewLevelList = levelListExperimental;
			break;
		case 2:
			NewLevelList = levelListClassic;
			break;
		}

		if (NewLevelList == null || preset < 0 || preset >= NewLevelList.Length || NewLevelList[preset] == null)
		{
			return;
		}

		// FindGameObjectsWithTag returns only active objects, so presets that are already hidden
		// are skipped.
		GameObject[] LevelsList = GameObject.FindGameObjectsWithTag("LevelPreset");
		foreach(GameObject GO in LevelsList)
		{
			GO.SetActive(false);
		}
		
		fadealpha = 1.0f;
		fadeDir = -1;

		// The list is switched only after validation. CurrentLevelListID is not touched here, so a
		// client receiving this RPC keeps its own id.
		CurrentTempLevelList = NewLevelList;

		iCurrentLevelChoice = preset;
		CurrentTempLevelList[preset].SetActive(true);
	}
	
	//	Resetting those vars, so you wont have your port already given when your in the menu
	void ResetIPPortPassword()
	{
		// Called before the host and manual connect screens open, and on leaving multiplayer, so
		// values typed earlier are not reused.
		sIPToUse = "127.0.0.1";
		sPortToUse = "3074";
		sPasswordToUse = string.Empty;
	}

	void LoadCurrentLeaderboards()
	{
		// Preset names with their runs of spaces removed are the leaderboard names, for example
		// "Blue Sky" becomes "BlueSky". The same rule produces scene names when a level is played.
		string sLevelName = System.Text.RegularExpressions.Regex.Replace(CurrentTempLevelList[iCurrentLevelChoice].name, @"( )+", string.Empty);

		// Results arrive in c_stats.LeaderboardsResults, which the leaderboard screen reads on
		// every pass.
		m_SteamManager.c_stats.FindLeaderboard(sLevelName, ListLeaderboard);
	}
	
	//	When client connect successfully to server menu screen's!
	void OnConnectedToServer()
	{
		Debug.Log("Connected to server");
		// Unity calls this on the client once the connection is accepted, moving it from the
		// connecting screen to the lobby.
		StartCoroutine(MenuChange(EMenuPosition.MENU_MULTIPLAYER_LOBBY));
	}
	
	//	Also send the loaded map to the newly joined player so his map isnt like default
	void OnPlayerConnected()
	{
		// Runs on the server when a player joins. Because the RPC goes to all players and is
		// buffered, the newcomer's background and category match the host's.
		networkView.RPC("SetLevelPreset", RPCMode.AllBuffered, iCurrentLevelChoice, CurrentLevelListID);
	}
	
	//	On, error..
	void OnFailedToConnect(NetworkConnectionError error)
	{
		// The transition starts first, but the error text is stored in the same call, long before
		// the error screen becomes visible.
		StartCoroutine(MenuChange(EMenuPosition.MENU_MULTIPLAYER_CONNECTERROR));
		sConnectErrorString = error.ToString();
	}
	
	//Menu when player dc from the server.. But it will seem less like a 'bugged menu'!
	void OnDisconnectedFromServer(NetworkDisconnection info)
	{
		// Only clients react here, and only when the cause is something other than a normal
		// Disconnected, such as a lost connection. The player's own Disconnect buttons already
		// change screen themselves.
		if (!Network.isServer && info != NetworkDisconnection.Disconnected)
		{
			StartCoroutine(MenuChange(EMenuPosition.MENU_MULTIPLAYER_DISCONNECTEDFROMSERVER));
		}
	}

	//When changing the controls... So yeah
	void onKeyDown(KeyCode incomingKey)
	{
		// Rejects a key that is already bound to any of the nine actions, including the slot being
		// edited. Pressing that slot's current key therefore shows the already-used text and keeps
		// waiting.
		for (int i = 0; i <= 8; i++)
		{
			if (incomingKey == Options.keyArrayInputList[i])
			{
				keyArrayInputString[iTempNextInput] = Lame.getString("SINA_SETTINGS_CONTROLS_KEY_ALREADY_USED");
				return;
			}
		}

		print ("Old Key " + Options.keyArrayInputList[iTempNextInput] + " | New Key "+ incomingKey);
		
		// On success the new key is stored, every label is rebuilt (which clears the waiting
		// text), waiting ends and the bindings are saved at once.
		Options.keyArrayInputList[iTempNextInput] = incomingKey;
		SetInputString();
		bWaitingforinput = false;
		Options.SavePrefs();
	}
	
	//Converting the KeyArray list to string array, for the .ToString thing
	void SetInputString()
	{
		// Overwrites all nine labels, so it also clears any waiting or already-used text; the
		// Cancel button relies on this.
		for (int i = 0; i <= 8; i++)
		{
			keyArrayInputString[i] = Options.keyArrayInputList[i].ToString();
		}
	}

	//	This little script convert a 2000f 'dirty seconds' to a more actual readable Minutes:Seconds:MiliSeconds Time!
	string SimpleTimeConverter(float mytime)
	{
		// Example: 75.25 gives 1 minute, 15 seconds and 250 milliseconds, formatted as 01:15:250.
		int minutes = Mathf.FloorToInt(mytime / 60F);
		int seconds = Mathf.FloorToInt(mytime % 60F);
		float milisec = (mytime % 1)*1000;
		return string.Format("{0:00}:{1:00}:{2:000}", minutes, seconds, milisec);
	}

	/// <summary>
	/// Starts at MENU_MAIN, the enum's first value and the default value of an unassigned field.
	/// </summary>
	EMenuPosition CurrentMenuPosition;
	void OnGUI()
	{
		// The overlay alpha moves toward 0 at fadeSpeed and is clamped to 0..1 before the
		// full-screen texture is drawn with it.
		fadealpha += fadeDir * fadeSpeed * Time.deltaTime;
		fadealpha = Mathf.Clamp01(fadealpha);   

		Color alpha =  GUI.color;
		alpha.a = fadealpha;
		GUI.color = alpha;
		
		// A lower depth draws in front of other scripts' GUI, so the overlay covers everything;
		// the menu itself then draws at depth 0.
		GUI.depth = -2000;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);

		// Alpha goes back to 1 so the background strip and the logo are never faded.
		alpha = GUI.color;
		alpha.a = 1f;
		GUI.color = alpha;
		GUI.depth = 0;
		GUI.skin = MainSkin;

		// The frame-rate counter appears only on the video settings screens. It turns red when fps
		// is at or below the cap divided by 1.6, for example 90 or less with a 144 cap, and is
		// dark otherwise.
		if (CurrentMenuPosition == EMenuPosition.MENU_SETTINGS_VIDEO || 
		    CurrentMenuPosition == EMenuPosition.MENU_SETTINGS_VIDEO_RESOLUTION || 
		    CurrentMenuPosition == EMenuPosition.MENU_SETTINGS_VIDEO_VISUALEFFECTS || 
		    CurrentMenuPosition == EMenuPosition.MENU_SETTINGS_VIDEO_SHADOWS)
		{
			// GetStyle returns the skin's own style object, so the color set here is what the
			// label drawn with the SmallFPS style name picks up.
			GUIStyle tempstyle = GUI.skin.GetStyle("SmallFPS");
			if (fps <= Options.iFPSCap/1.6)
			{
				tempstyle.normal.textColor = new Color32(255,0,0,150);
			}
			else
			{
				tempstyle.normal.textColor = new Color32(0,0,0,190);
			}

			GUI.Label(new Rect(440, 10, 200, 200), fps + "FPS", "SmallFPS");
		}

		// Little GUI on the left, here we draw the poly + image...
		GUI.DrawTexture(new Rect(30, 0, 400, Screen.height), BackgroundTex);
		GUILayout.BeginArea(new Rect(30, 20, 400, Screen.height-20));
		
		// The 'LOGO', the beam in the center of the logo, etc etc
		GUILayout.BeginHorizontal();

		GUILayout.Space(20);
		GUILayout.Box(LogoTexture, "Logo");
		GUILayout.EndHorizontal();
		
		GUILayout.Space(10);

		//Next two vars are: Buttons + Title color... The color variable makes the fading effect
		alpha = GUI.color;
		// Only the screen-specific controls below use fGUIAlpha; it is reset to 1 before the
		// footer.
		alpha.a = fGUIAlpha;
		GUI.color = alpha;

		// Main and extras share one screen; extras only inserts extra buttons below the Extras
		// button.
		if (CurrentMenuPosition == EMenuPosition.MENU_MAIN || CurrentMenuPosition == EMenuPosition.MENU_EXTRAS)
		{
			if (GUILayout.Button(new GUIContent(Lame.getString("SINA_MM_PLAY_SP"), "This is the tooltip")))
			{
				StartCoroutine(MenuChange(EMenuPosition.MENU_SINGLEPLAYER));
			}

			if (GUILayout.Button(Lame.getString("SINA_MM_PLAY_MP") + " (WIP)"))
			{
				StartCoroutine(MenuChange(EMenuPosition.MENU_MULTIPLAYER));
			}
			
			if (GUILayout.Button(Lame.getString("SINA_MM_SETTINGS")))
			{
				StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS));
			}
			
			if (GUILayout.Button(Lame.getString("SINA_MM_EXTRAS")))
			{
				// Toggles straight away without MenuChange, so the extra buttons appear and vanish
				// without a fade.
				if (CurrentMenuPosition == EMenuPosition.MENU_MAIN)
				{
					CurrentMenuPosition = EMenuPosition.MENU_EXTRAS;
				}
				else
				{
					CurrentMenuPosition = EMenuPosition.MENU_MAIN;
				}
			}
			if (CurrentMenuPosition == EMenuPosition.MENU_EXTRAS)
			{
				GUI.enabled = false;
				if (GUILayout.Button(Lame.getString("SINA_EXTRAS_STATS")))
				{
					print ("Soon!");
				}
				GUI.enabled = true;
				
				if (GUILayout.Button(Lame.getString("SINA_EXTRAS_CREDITS")))
				{
					StartCoroutine(MenuChange(EMenuPosition.MENU_EXTRAS_CREDITS));
				}
				GUILayout.Space(2);
			}			
			if (GUILayout.Button(Lame.getString("SINA_MM_EXIT")))
			{
				Application.Quit();
			}

		}
		
		// The level picker here works like the single-player one, except that every change also
		// reloads the leaderboard for the new level.
		if (CurrentMenuPosition == EMenuPosition.MENU_SINGLEPLAYER_LEADERBOARD)
		{
			GUILayout.BeginHorizontal();
			if (GUILayout.Button("<", "NoMargin"))
			{
				iCurrentLevelChoice--;
				
				// On the main line, stepping back below 1 wraps to the last preset, so index 0 is
				// skipped; for example, from 1 it goes to Length-1. On the other lists only
				// stepping below 0 wraps.
				if (iCurrentLevelChoice < 1 && CurrentLevelListID == 0)
				{
					iCurrentLevelChoice = CurrentTempLevelList.Length-1;
				}
				
				if (iCurrentLevelChoice < 0)
				{
					iCurrentLevelChoice = CurrentTempLevelList.Length-1;
				}
				
				SetLevelPreset(iCurrentLevelChoice, CurrentLevelListID);
				LoadCurrentLeaderboards();
			}
			
			GUILayout.Space(4);
			
			// The level name doubles as the forward button. Past the end it wraps to 1 on the main
			// line and to 0 on the other lists.
			if (GUILayout.Button(CurrentTempLevelList[iCurrentLevelChoice].name, GUILayout.MinWidth(345f)))
			{
				iCurrentLevelChoice++;
				
				if(iCurrentLevelChoice == CurrentTempLevelList.Length)
				{
					if (CurrentLevelListID == 0)
					{
						iCurrentLevelChoice = 1;
					}
					else
					{
						iCurrentLevelChoice = 0;
					}
				}
				
				
				SetLevelPreset(iCurrentLevelChoice, CurrentLevelListID);
				LoadCurrentLeaderboards();
			}
			
			GUILayout.EndHorizontal();
			
			// The label shows the current category through a key suffix of 0 to 2. The switch
			// handles lists 0 and 1, so here the button alternates between main line and
			// experimental; from list 2 the list stays and the choice resets to 0.
			if (GUILayout.Button(Lame.getString("SINA_GENERICS_CATEGORY") + Lame.getString("SINA_GENERICS_CATEGORY_" + CurrentLevelListID)))
			{
				switch (CurrentLevelListID)
				{
				case 0:
					CurrentTempLevelList = levelListExperimental;
					CurrentLevelListID = 1;
					// LevelOffset is where this list starts in the combined table Options.sArrayLevels:
					// main-line rows come first, then experimental, then classic. Example: with 10
					// main-line and 4 experimental levels, classic level 2 is row 16.
					LevelOffset = levelListMainLine.Length;
					break;
				case 1:
					CurrentTempLevelList = levelListMainLine;
					CurrentLevelListID = 0;
					LevelOffset = 0;
					break;
				}
				
				if (CurrentLevelListID == 0)
				{
					iCurrentLevelChoice = 1;
				}
				else
				{
					iCurrentLevelChoice = 0;
				}
				
				SetLevelPreset(iCurrentLevelChoice, CurrentLevelListID);
				LoadCurrentLeaderboards();
			}

			// Each button shows the current filter and advances to the next one. 0 shows the
			// global label and sets 1, 1 shows the friends label and sets 2, and 2 shows the
			// around-user label and sets 0; each change refetches the board.
			switch (ListLeaderboard)
			{
				case 0:
					if (GUILayout.Button(Lame.getString("SINA_LEADERBOARDS_GLOBAL")))
					{
						ListLeaderboard = 1;
						LoadCurrentLeaderboards();
					}
				break;
				case 1:
					if (GUILayout.Button(Lame.getString("SINA_LEADERBOARDS_FRIENDS")))
					{
						ListLeaderboard = 2;
						LoadCurrentLeaderboards();
					}
				break;
				case 2:
					if (GUILayout.Button(Lame.getString("SINA_LEADERBOARDS_AROUNDUSERS")))
					{
						ListLeaderboard = 0;
						LoadCurrentLeaderboards();
					}
				break;
			}
			
			GUILayout.Space(5);

			// An empty first slot is treated as no results, and a manual refresh is offered.
			if(m_SteamManager.c_stats.LeaderboardsResults[0] == null)
			{	
				GUILayout.Label("No scores found");
				if (GUILayout.Button("Refresh"))
				{
					LoadCurrentLeaderboards();
				}
			}
			
			// Each non-null row is read as a name at [0], the value shown after # at [1] and a
			// time in seconds at [2]. A row whose name equals Options.sPlayerNickname uses the
			// LeaderboardMyself style.
			for ( int i = 0; i < m_SteamManager.c_stats.LeaderboardsResults.Length; i++)
			{
				if(m_SteamManager.c_stats.LeaderboardsResults[i] != null)
				{
					GUILayout.BeginHorizontal();
					if (m_SteamManager.c_stats.LeaderboardsResults[i][0].ToString() == Options.sPlayerNickname)
					{
						GUILayout.Label("#" + m_SteamManager.c_stats.LeaderboardsResults[i][1] + " " + m_SteamManager.c_stats.LeaderboardsResults[i][0] + " ", "LeaderboardMyself", GUILayout.Width(283));
						GUILayout.Space(2);
						GUILayout.Button(SimpleTimeConverter(System.Convert.ToSingle(m_SteamManager.c_stats.LeaderboardsResults[i][2])), "LeaderboardMyself", GUILayout.Width(115));
					}
					else
					{
						GUILayout.Label("#" + m_SteamManager.c_stats.LeaderboardsResults[i][1] + " " + m_SteamManager.c_stats.LeaderboardsResults[i][0] + " ", "Leaderboards", GUILayout.Width(283));
						GUILayout.Space(2);
						GUILayout.Button(SimpleTimeConverter(System.Convert.ToSingle(m_SteamManager.c_stats.LeaderboardsResults[i][2])), "Leaderboards", GUILayout.Width(115));
					}
					
					GUILayout.EndHorizontal();
				}
			}
			
			GUILayout.Space(5);
			
			GUI.enabled = false;
			if (GUILayout.Button(Lame.getString("SINA_LEADERBOARDS_VIEW_FULL")) )
			{
				StartCoroutine(MenuChange(EMenuPosition.MENU_MAIN));
			}
			GUI.enabled = true;
			
			if (GUILayout.Button(Lame.getString("SINA_GENERICS_BACK")))
			{
				StartCoroutine(MenuChange(EMenuPosition.MENU_SINGLEPLAYER));
			}
		}
	
		//-- MENU SINGLE PLAYER (MENU_SINGLEPLAYER) -----------------------------------------//
		if (CurrentMenuPosition == EMenuPosition.MENU_SINGLEPLAYER)
		{
			if (GUILayout.Button(Lame.getString("SINA_SP_PLAY")))
			{
				// Loads the scene named after the preset with its spaces removed.
				string sLevelName = System.Text.RegularExpressions.Regex.Replace(CurrentTempLevelList[iCurrentLevelChoice].name, @"( )+", string.Empty);
				
				Application.LoadLevel( sLevelName );
			}

			GUILayout.BeginHorizontal();
			if (GUILayout.Button("<", "NoMargin"))
			{
				iCurrentLevelChoice--;

				// In single player only stepping below 0 wraps, so index 0 of the main line can be
				// picked here.
				if (iCurrentLevelChoice < 0)
				{
					iCurrentLevelChoice = CurrentTempLevelList.Length-1;
				}

				SetLevelPreset(iCurrentLevelChoice, CurrentLevelListID);
			}
			
			GUILayout.Space(4);

			if (GUILayout.Button(CurrentTempLevelList[iCurrentLevelChoice].name, GUILayout.MinWidth(345f)))
			{
				iCurrentLevelChoice++;
				
				// Past the end, this picker always wraps to 0.
				if(iCurrentLevelChoice == CurrentTempLevelList.Length)
				{
					iCurrentLevelChoice = 0;
				}
				
				SetLevelPreset(iCurrentLevelChoice, CurrentLevelListID);
			}

			GUILayout.EndHorizontal();
			
			if (GUILayout.Button(Lame.getString("SINA_GENERICS_CATEGORY") + Lame.getString("SINA_GENERICS_CATEGORY_" + CurrentLevelListID)))
			{
				// Cycles through all three categories, 0 to 1 to 2 and back to 0, then lands on
				// index 1 for the main line and 0 for the others.
				switch (CurrentLevelListID)
				{
				case 0:
					CurrentTempLevelList = levelListExperimental;
					CurrentLevelListID = 1;
					LevelOffset = levelListMainLine.Length;
					break;
				case 1:
					CurrentTempLevelList = levelListClassic;
					CurrentLevelListID = 2;
					// Classic rows start after both other lists; with 10 main-line and 4
					// experimental levels, the first classic row is 14.
					LevelOffset = levelListMainLine.Length + levelListExperimental.Length;
					break;
				case 2:
					CurrentTempLevelList = levelListMainLine;
					CurrentLevelListID = 0;
					LevelOffset = 0;
					break;
				}
				
				if (CurrentLevelListID == 0)
				{
					iCurrentLevelChoice = 1;
				}
				else
				{
					iCurrentLevelChoice = 0;
				}
				
				SetLevelPreset(iCurrentLevelChoice, CurrentLevelListID);
			}
			
			// The mode toggles between 0 and 1 and is written directly to the GameMode pref,
			// without SavePrefs.
			if (GUILayout.Button(Lame.getString("SINA_SP_GAMEMODE") + Lame.getString("SINA_SP_GAMEMODE_" + System.Convert.ToString(Options.CurrentGameMode))))
			{
				switch (Options.CurrentGameMode)
				{
				case 0:
					Options.CurrentGameMode = 1;
					break;
				case 1:
					Options.CurrentGameMode = 0;
					break;
				}
				
				PlayerPrefs.SetInt("GameMode", Options.CurrentGameMode);
			}
			
			GUILayout.Space(2);
			
			// The leaderboard button is disabled when column 1 of this level's row in
			// Options.sArrayLevels is empty. The same test afterwards re-enables the GUI so later
			// buttons stay active; both tests see the same row because nothing in between changes
			// the choice.
			if (Options.sArrayLevels[iCurrentLevelChoice + LevelOffset, 1] == string.Empty) {
				GUI.enabled = false;
			}
			if (GUILayout.Button(Lame.getString("SINA_END_SCREEN_LEADERBOARDS")) )
			{
				// The fetch starts while the transition is still running, so results may already
				// be in when the leaderboard screen appears.
				StartCoroutine(MenuChange(EMenuPosition.MENU_SINGLEPLAYER_LEADERBOARD));

				string sLevelName = System.Text.RegularExpressions.Regex.Replace(CurrentTempLevelList[iCurrentLevelChoice].name, @"( )+", string.Empty);
				
				m_SteamManager.c_stats.FindLeaderboard(sLevelName, ListLeaderboard);
			}
			if (Options.sArrayLevels[iCurrentLevelChoice + LevelOffset, 1] == string.Empty) {
				GUI.enabled = true;
			}

			if (GUILayout.Button(Lame.getString("SINA_GENERICS_BACK")))
			{
				StartCoroutine(MenuChange(EMenuPosition.MENU_MAIN));
			}
		}
		
		//-- MENU MULTIPLAYER (MENU_MULTIPLAYER) -----------------------------------------//
		if (CurrentMenuPosition == EMenuPosition.MENU_MULTIPLAYER)
		{
			if (GUILayout.Button(Lame.getString("SINA_MP_HOST_LOBBY")))
			{
				ResetIPPortPassword();
				StartCoroutine(MenuChange(EMenuPosition.MENU_MULTIPLAYER_HOST));
			}
			if (GUILayout.Button(Lame.getString("SINA_MP_SERVER_LIST")))
			{
				// Requests the list right away, so that MasterServer.PollHostList on the next
				// screen has data once the reply arrives.
				MasterServer.RequestHostList(multiplayerGameType);
				StartCoroutine(MenuChange(EMenuPosition.MENU_MULTIPLAYER_SERVERLIST));
			}
			if (GUILayout.Button(Lame.getString("SINA_MP_MANUAL")))
			{
				ResetIPPortPassword();
				StartCoroutine(MenuChange(EMenuPosition.MENU_MULTIPLAYER_CONNECT));
			}
			if (GUILayout.Button(Lame.getString("SINA_GENERICS_BACK")))
			{
				ResetIPPortPassword();
				StartCoroutine(MenuChange(EMenuPosition.MENU_MAIN));
			}
		}
		
		//-- MENU MULTIPLAYER - HOST (MENU_MULTIPLAYER_HOST) -----------------------------------------//
		if (CurrentMenuPosition == EMenuPosition.MENU_MULTIPLAYER_HOST)
		{
			// [^0-9] there is basically restraining to [^0-9]* only!
			sPortToUse = System.Text.RegularExpressions.Regex.Replace(sPortToUse, @"[^0-9]", string.Empty);

			// The port is stripped to digits on every pass, and the confirm button is disabled
			// while it is empty, so Convert.ToInt32 always receives digits. The 5-character field
			// limit keeps the value at 99999 or less.
			GUI.enabled = sPortToUse != string.Empty;
			if (GUILayout.Button(Lame.getString("SINA_MP_CONFIRM_HOST")))
			{	
				// Index 0 of the main line is never hosted; it is moved to 1 before the preset is
				// applied.
				if (CurrentLevelListID == 0 && iCurrentLevelChoice == 0)
				{
					iCurrentLevelChoice = 1;
				}
			
				SetLevelPreset(iCurrentLevelChoice, CurrentLevelListID);
				
				// Order of steps: security first, then the incoming password, then the server on
				// the typed port with up to 5 connections, using NAT only when there is no public
				// address. After that the lobby is created and the host is registered under the
				// player's nickname.
				Network.InitializeSecurity();
				Network.incomingPassword = sPasswordToUse;
				Network.InitializeServer(5, System.Convert.ToInt32(sPortToUse), !Network.HavePublicAddress());

				NetworkManUser.CreateSteamLobby();

				MasterServer.RegisterHost(multiplayerGameType, Options.sPlayerNickname + "'s Lobby", "None");
				StartCoroutine(MenuChange(EMenuPosition.MENU_MULTIPLAYER_LOBBY));
			}
			GUI.enabled = true;
			
			GUI.BeginGroup(new Rect(0, 0, 1000, 1000));
			GUILayout.BeginHorizontal();
			GUILayout.Label(Lame.getString("SINA_MP_PORT"));
			sPortToUse = GUILayout.TextField(sPortToUse, 5, GUILayout.MinWidth(140));
			GUILayout.EndHorizontal();
			GUI.EndGroup();
			
			GUI.BeginGroup(new Rect(0, 0, 1000, 1000));
			GUILayout.BeginHorizontal();
			GUILayout.Label(Lame.getString("SINA_MP_PASSWORD"));
			sPasswordToUse = GUILayout.TextField(sPasswordToUse, 22, GUILayout.Width(205));
			GUILayout.EndHorizontal();
			GUI.EndGroup();
			
			if (GUILayout.Button(Lame.getString("SINA_GENERICS_BACK")))
			{
				StartCoroutine(MenuChange(EMenuPosition.MENU_MULTIPLAYER));
			}
		}
		
		//-- MENU MULTIPLAYER - SERVER LIST (MENU_MULTIPLAYER_SERVERLIST) -----------------------------------------//
		if (CurrentMenuPosition == EMenuPosition.MENU_MULTIPLAYER_SERVERLIST)
		{
			vectorScrollServerList = GUILayout.BeginScrollView(vectorScrollServerList, false, false, GUILayout.Width(400),GUILayout.Height(435));
			// PollHostList returns the latest list received after RequestHostList, and it is
			// polled on every GUI pass.
			HostData[] data = MasterServer.PollHostList();
			if (data.Length < 1)
			{
				GUILayout.Label(Lame.getString("SINA_MP_SERVER_LIST_NO_GAME"));
			}

			foreach (HostData element in data) 
			{
				// Entry text looks like "Name [2/5]": the game name followed by connected players
				// over the player limit.
				string name = element.gameName + " [" + element.connectedPlayers + "/" + element.playerLimit + "]";
				GUILayout.BeginHorizontal();

				if (element.passwordProtected)
				{
					GUILayout.Label(PasswordedServer, "ServerList", GUILayout.Width(45));
				}
				else
				{
					GUILayout.Label(NoPasswordServer, "ServerList", GUILayout.Width(45));
				}

				if(GUILayout.Button(name, "ServerList")) 
				{
					// Open servers are joined immediately. Protected ones are stored in
					// TempServerData, and the password screen connects to them later.
					if (!element.passwordProtected)
					{
						Network.Connect(element);
						StartCoroutine(MenuChange(EMenuPosition.MENU_MULTIPLAYER_CONNECTING));
					}
					else
					{
						TempServerData = element;
						StartCoroutine(MenuChange(EMenuPosition.MENU_MULTIPLAYER_PASSWORDNEEDED));
					}
				}
				GUILayout.EndHorizontal();
			}
			GUILayout.EndScrollView();
			
			if (GUILayout.Button(Lame.getString("SINA_MP_SERVER_LIST_REFRESH")))
			{
				MasterServer.RequestHostList(multiplayerGameType);
			}
			if (GUILayout.Button(Lame.getString("SINA_GENERICS_BACK")))
			{
				StartCoroutine(MenuChange(EMenuPosition.MENU_MULTIPLAYER));
			}
		}
		
		//-- MENU MULTIPLAYER - PASSWORD NEEDED (MENU_MULTIPLAYER_PASSWORDNEEDED) -----------------------------------------//
		if (CurrentMenuPosition == EMenuPosition.MENU_MULTIPLAYER_PASSWORDNEEDED)
		{
			GUILayout.Label(Lame.getString("SINA_MP_PASSWORD"));
			sPasswordToUse = GUILayout.TextField(sPasswordToUse, 22);
			
			if (GUILayout.Button(Lame.getString("SINA_MP_CONNECT")))
			{
				// Connects to the stored server with the typed password; failures come back
				// through OnFailedToConnect.
				Network.Connect(TempServerData, sPasswordToUse);
				StartCoroutine(MenuChange(EMenuPosition.MENU_MULTIPLAYER_CONNECTING));
			}
			if (GUILayout.Button(Lame.getString("SINA_GENERICS_BACK")))
			{
				TempServerData = null;
				StartCoroutine(MenuChange(EMenuPosition.MENU_MULTIPLAYER));
			}
		}
		
		//-- MENU MULTIPLAYER - CONNECTING (MENU_MULTIPLAYER_CONNECTING) -----------------------------------------//
		if (CurrentMenuPosition == EMenuPosition.MENU_MULTIPLAYER_CONNECTING)
		{
			GUILayout.Label(Lame.getString("SINA_MP_NETWORK_FEEDBACK_CONNECT"));
			if (GUILayout.Button(Lame.getString("SINA_GENERICS_CANCEL")))
			{
				StartCoroutine(MenuChange(EMenuPosition.MENU_MULTIPLAYER));
				// Cancel aborts the pending attempt through Network.Disconnect.
				Network.Disconnect();
			}
		}
		
		//-- MENU MULTIPLAYER - CONNECT ERROR (MENU_MULTIPLAYER_CONNECTERROR) -----------------------------------------//
		if (CurrentMenuPosition == EMenuPosition.MENU_MULTIPLAYER_CONNECTERROR)
		{
			GUILayout.Label(Lame.getString("SINA_MP_NETWORK_FEEDBACK_ERROR") + sConnectErrorString);
			if (GUILayout.Button(Lame.getString("SINA_GENERICS_BACK")))
			{
				StartCoroutine(MenuChange(EMenuPosition.MENU_MULTIPLAYER));
				Network.Disconnect();
				sConnectErrorString = string.Empty;
			}
		}
		
		//-- MENU MULTIPLAYER - DISCONNECTED (MENU_MULTIPLAYER_DISCONNECTEDFROMSERVER) -----------------------------------------//
		if (CurrentMenuPosition == EMenuPosition.MENU_MULTIPLAYER_DISCONNECTEDFROMSERVER)
		{
			GUILayout.Label(Lame.getString("SINA_MP_NETWORK_FEEDBACK_DISCONNECTED") + sConnectErrorString);
			if (GUILayout.Button(Lame.getString("SINA_GENERICS_BACK")))
			{
				StartCoroutine(MenuChange(EMenuPosition.MENU_MULTIPLAYER));
				Network.Disconnect();
				sConnectErrorString = string.Empty;
			}
		}
		
		//-- MENU MULTIPLAYER - LOBBY HOST (MENU_MULTIPLAYER_LOBBY) -----------------------------------------//
		if (Network.peerType != NetworkPeerType.Disconnected && Network.isServer && CurrentMenuPosition == EMenuPosition.MENU_MULTIPLAYER_LOBBY)
		{
			// This block is drawn only on the server side of an active connection; the client
			// version below uses the same screen position with Network.isClient.
			if (GUILayout.Button(Lame.getString("SINA_MP_LOBBY_PLAY")))
			{
				string sLevelName = System.Text.RegularExpressions.Regex.Replace(CurrentTempLevelList[iCurrentLevelChoice].name, @"( )+", string.Empty);
				
				// NetworkManager's SimpleLevelLoad receives the scene name with its spaces
				// removed.
				NetworkManUser.SimpleLevelLoad( sLevelName );
			}

			GUILayout.Space(5);

			GUILayout.BeginHorizontal();
			if (GUILayout.Button("<", "NoMargin"))
			{
				iCurrentLevelChoice--;
				
				// Same wrap rules as the leaderboard picker: on the main line, index 0 is skipped.
				if (CurrentLevelListID == 0)
				{
					if (iCurrentLevelChoice < 1)
					{
						iCurrentLevelChoice = CurrentTempLevelList.Length-1;
					}
				}
				else
				{
					if (iCurrentLevelChoice < 0)
					{
						iCurrentLevelChoice = CurrentTempLevelList.Length-1;
					}
				}
				
				// Sent to all players, including the host itself, and buffered so that players
				// joining later replay it. The host's own preset changes through this RPC rather
				// than through a direct call.
				networkView.RPC("SetLevelPreset", RPCMode.AllBuffered, iCurrentLevelChoice, CurrentLevelListID);
			}
			
			GUILayout.Space(4);
			
			if (GUILayout.Button(CurrentTempLevelList[iCurrentLevelChoice].name, GUILayout.MinWidth(345f)))
			{
				iCurrentLevelChoice++;
				
				if(iCurrentLevelChoice == CurrentTempLevelList.Length)
				{
					if (CurrentLevelListID == 0)
					{
						iCurrentLevelChoice = 1;
					}
					else
					{
						iCurrentLevelChoice = 0;
					}
				}
				
				networkView.RPC("SetLevelPreset", RPCMode.AllBuffered, iCurrentLevelChoice, CurrentLevelListID);
			}
			
			GUILayout.EndHorizontal();
			
			if (GUILayout.Button(Lame.getString("SINA_GENERICS_CATEGORY") + Lame.getString("SINA_GENERICS_CATEGORY_" + CurrentLevelListID)))
			{
				switch (CurrentLevelListID)
				{
				case 0:
					CurrentTempLevelList = levelListExperimental;
					CurrentLevelListID = 1;
					LevelOffset = levelListMainLine.Length;
					break;
				case 1:
					CurrentTempLevelList = levelListClassic;
					CurrentLevelListID = 2;
					LevelOffset = levelListMainLine.Length + levelListExperimental.Length;
					break;
				case 2:
					CurrentTempLevelList = levelListMainLine;
					CurrentLevelListID = 0;
					LevelOffset = 0;
					break;
				}
				
				if (CurrentLevelListID == 0)
				{
					iCurrentLevelChoice = 1;
				}
				else
				{
					iCurrentLevelChoice = 0;
				}
				
				networkView.RPC("SetLevelPreset", RPCMode.AllBuffered, iCurrentLevelChoice, CurrentLevelListID);
			}
			
			if (GUILayout.Button(Lame.getString("SINA_SP_GAMEMODE") + Lame.getString("SINA_SP_GAMEMODE_" + System.Convert.ToString(Options.CurrentGameMode))))
			{
				switch (Options.CurrentGameMode)
				{
				case 0:
					Options.CurrentGameMode = 1;
					break;
				case 1:
					Options.CurrentGameMode = 0;
					break;
				}
				
				// The host has already changed its own mode above; OthersBuffered updates everyone
				// else, including later joiners.
				networkView.RPC("SetGameMode", RPCMode.OthersBuffered, Options.CurrentGameMode);
			}
			
			GUILayout.Space(5);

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
				StartCoroutine(MenuChange(EMenuPosition.MENU_MULTIPLAYER));
				// Disconnects, removes the master server entry and clears the chat log before
				// going back to the multiplayer screen.
				Network.Disconnect();
				MasterServer.UnregisterHost();

				NetworkManUser.chatEntries.Clear();
			}
		}
		
		//-- MENU MULTIPLAYER - LOBBY CLIENT (MENU_MULTIPLAYER_LOBBY) -----------------------------------------//
		if (Network.peerType != NetworkPeerType.Disconnected && Network.isClient && CurrentMenuPosition == EMenuPosition.MENU_MULTIPLAYER_LOBBY)
		{
			// The client shows the level and the mode as read-only text, both set by the host's
			// RPCs.
			GUILayout.Label(CurrentTempLevelList[iCurrentLevelChoice].name);
			GUILayout.Label(Lame.getString("SINA_SP_GAMEMODE") + Lame.getString("SINA_SP_GAMEMODE_" + System.Convert.ToString(Options.CurrentGameMode)));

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
				StartCoroutine(MenuChange(EMenuPosition.MENU_MULTIPLAYER));
				Network.Disconnect();
				NetworkManUser.chatEntries.Clear();
			}
		}
		
		//-- MENU MULTIPLAYER - CONNECT (MENU_MULTIPLAYER_CONNECT) -----------------------------------------//
		if (CurrentMenuPosition == EMenuPosition.MENU_MULTIPLAYER_CONNECT)
		{
			// The IP loses its spaces and the port its non-digits on every pass; the field limits
			// of 254 and 5 characters bound them.
			sIPToUse = System.Text.RegularExpressions.Regex.Replace(sIPToUse, @"( )+", string.Empty);
			sPortToUse = System.Text.RegularExpressions.Regex.Replace(sPortToUse, @"[^0-9]", string.Empty);

			GUI.enabled = sPortToUse != string.Empty;
			if (GUILayout.Button(Lame.getString("SINA_MP_CONNECT")))
			{
				Network.Connect(sIPToUse, System.Convert.ToInt32(sPortToUse), sPasswordToUse);
				StartCoroutine(MenuChange(EMenuPosition.MENU_MULTIPLAYER_CONNECTING));
			}
			GUI.enabled = true;
			
			GUILayout.BeginHorizontal();
			GUILayout.Label(Lame.getString("SINA_MP_IP"));
			sIPToUse = GUILayout.TextField(sIPToUse, 254, GUILayout.Width(320));
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			GUILayout.Label(Lame.getString("SINA_MP_PORT"));
			sPortToUse = GUILayout.TextField(sPortToUse, 5, GUILayout.Width(140));
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			GUILayout.Label(Lame.getString("SINA_MP_PASSWORD"));
			sPasswordToUse = GUILayout.TextField(sPasswordToUse, 32, GUILayout.Width(205));
			GUILayout.EndHorizontal();
			
			if (GUILayout.Button(Lame.getString("SINA_GENERICS_BACK")))
			{
				StartCoroutine(MenuChange(EMenuPosition.MENU_MULTIPLAYER));
			}
		}
		
		//-- MENU SETTINGS (MENU_SETTINGS) -----------------------------------------//
		if (CurrentMenuPosition == EMenuPosition.MENU_SETTINGS)
		{
			if (GUILayout.Button(Lame.getString("SINA_SETTINGS_VIDEO")))
			{
				StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS_VIDEO));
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
				// Settings can also be opened from a lobby, so while a connection is open Back
				// returns to the lobby.
				if (Network.peerType != NetworkPeerType.Disconnected)
				{
					StartCoroutine(MenuChange(EMenuPosition.MENU_MULTIPLAYER_LOBBY));
				}
				else
				{	
					StartCoroutine(MenuChange(EMenuPosition.MENU_MAIN));
				}

			}
		}
		
		//-- MENU SETTINGS VIDEO (MENU_SETTINGS_VIDEO) -----------------------------------------//
		if (CurrentMenuPosition == EMenuPosition.MENU_SETTINGS_VIDEO)
		{
			if (GUILayout.Button(Lame.getString("SINA_SETTINGS_VIDEO_RESOLUTION")))
			{
				StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS_VIDEO_RESOLUTION));
			}

			// Another case were the first part is a check, and the depending on it a second part..
			if (GUILayout.Button(Lame.getString("SINA_SETTINGS_VIDEO_FULLSCREEN") + Lame.getString("SINA_GENERICS_ABLED_" + System.Convert.ToInt32(Screen.fullScreen))))
			{
				// The label reads Screen.fullScreen, while the click flips Options.bFullScreen and
				// saves.
				Options.bFullScreen = !Options.bFullScreen;
				Options.SavePrefs();
			}

			// The label reads QualitySettings.vSyncCount, while the click cycles Options.iVsync
			// through 0, 1, 2, 0 and saves.
			if (GUILayout.Button(Lame.getString("SINA_SETTINGS_VIDEO_VSYNC") + Lame.getString("SINA_SETTINGS_VIDEO_VSYNC_" + QualitySettings.vSyncCount)))
			{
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
			// The FPS cap field is shown only with vsync off. It allows at most three digits, so
			// caps run from 0 to 999, and an empty field keeps the previous cap. The value is
			// saved when Back is pressed.
			if (Options.iVsync == 0)
			{
				sTempFPS = System.Text.RegularExpressions.Regex.Replace(sTempFPS, @"[^0-9]", string.Empty);
				GUILayout.BeginHorizontal();
			GUILayout.Label(Lame.getString("SINA_SETTINGS_VIDEO_FPS_CAP"));
			sTempFPS = GUILayout.TextField(sTempFPS, 3, GUILayout.MinWidth(125));
			
			if (sTempFPS != string.Empty){
				Options.iFPSCap = System.Convert.ToInt32(sTempFPS);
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
			}
		}
		
		//-- MENU SETTINGS VIDEO - RESOLUTION (MENU_SETTINGS_VIDEO_RESOLUTION) -----------------------------------------//
		if (CurrentMenuPosition == EMenuPosition.MENU_SETTINGS_VIDEO_RESOLUTION)
		{
			GUILayout.Label(Lame.getString("SINA_SETTINGS_VIDEO_CURRENT_RESOLUTION") + Screen.width + "x" + Screen.height);

			if (GUILayout.Button(Lame.getString("SINA_SETTINGS_VIDEO_FULLSCREEN") + Lame.getString("SINA_GENERICS_ABLED_" + System.Convert.ToInt32(Screen.fullScreen))))
			{
				Options.bFullScreen = !Options.bFullScreen;
				Options.SavePrefs();
			}
			
			vectorScrollResolution = GUILayout.BeginScrollView(vectorScrollResolution,GUILayout.Width(380),GUILayout.Height(225));
			Resolution[] Resolutions = Screen.resolutions;
			foreach(Resolution res in Resolutions)
			{
				// Only modes larger than 800x600 in both dimensions are listed: 1024x768 appears,
				// while 800x600 and 1280x600 do not.
				if (res.width > 800 && res.height > 600 && GUILayout.Button(res.width + "x" + res.height))
				{
					Options.iArrayRes = new int[2] {res.width, res.height};
					Options.SavePrefs();
				}
			}
			GUILayout.EndScrollView();

			if (GUILayout.Button(Lame.getString("SINA_SETTINGS_VIDEO_AUTOMATIC")))
			{
				// Automatic takes the monitor's current mode and forces fullscreen.
				Options.iArrayRes = new int[2] {Screen.currentResolution.width, Screen.currentResolution.height};
				Options.bFullScreen = true;
				Options.SavePrefs();
			}

			if (GUILayout.Button(Lame.getString("SINA_GENERICS_BACK")))
			{
				Options.SavePrefs();
				StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS_VIDEO));
			}
		}
		
		//-- MENU SETTINGS VIDEO - VISUAL EFFECTS (MENU_SETTINGS_VIDEO_VISUALEFFECTS) -----------------------------------------//
		if (CurrentMenuPosition == EMenuPosition.MENU_SETTINGS_VIDEO_VISUALEFFECTS)
		{
			if (GUILayout.Button(Lame.getString("SINA_SETTINGS_VIDEO_ANTIALIASING") + Lame.getString("SINA_SETTINGS_VIDEO_ANTIALIASING_" + QualitySettings.antiAliasing)))
			{
				
				// Cycles 0, 2, 4, 8, 0; any other value stays unchanged. The label reads
				// QualitySettings.antiAliasing.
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

			// The effect toggles change only Options.bArrayVisualEffects; they are saved when Back
			// is pressed.
			if (GUILayout.Button(Lame.getString("SINA_SETTINGS_VIDEO_EFFECT_MOTION_BLUR") + Lame.getString("SINA_GENERICS_ON_" + System.Convert.ToInt32(Options.bArrayVisualEffects[0]))))
			{
				Options.bArrayVisualEffects[0] = !Options.bArrayVisualEffects[0];
			}
			if (GUILayout.Button(Lame.getString("SINA_SETTINGS_VIDEO_EFFECT_PARTICLES") + Lame.getString("SINA_GENERICS_ON_" + System.Convert.ToInt32(Options.bArrayVisualEffects[1]))))
			{
				Options.bArrayVisualEffects[1] = !Options.bArrayVisualEffects[1];
			}

			if (GUILayout.Button(Lame.getString("SINA_SETTINGS_VIDEO_EFFECT_CREASE") + Lame.getString("SINA_GENERICS_ON_" + System.Convert.ToInt32(Options.bArrayVisualEffects[2]))))
			{
				Options.bArrayVisualEffects[2] = !Options.bArrayVisualEffects[2];
			}

			if (GUILayout.Button(Lame.getString("SINA_SETTINGS_VIDEO_EFFECT_POST_ANTIALIASING") + Lame.getString("SINA_GENERICS_ON_" + System.Convert.ToInt32(Options.bArrayVisualEffects[3]))))
			{
				Options.bArrayVisualEffects[3] = !Options.bArrayVisualEffects[3];
			}

			if (GUILayout.Button(Lame.getString("SINA_SETTINGS_VIDEO_EFFECT_BLOOM") + Lame.getString("SINA_GENERICS_ON_" + System.Convert.ToInt32(Options.bArrayVisualEffects[4]))))
			{
				Options.bArrayVisualEffects[4] = !Options.bArrayVisualEffects[4];
			}

			if (GUILayout.Button(Lame.getString("SINA_GENERICS_BACK")))
			{
				Options.SavePrefs();
				StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS_VIDEO));
			}
		}
		
		//-- MENU SETTINGS VIDEO - SHADOWS (MENU_SETTINGS_VIDEO_SHADOWS) -----------------------------------------//
		if (CurrentMenuPosition == EMenuPosition.MENU_SETTINGS_VIDEO_SHADOWS)
		{
			GUILayout.Label(Lame.getString("SINA_SETTINGS_VIDEO_SHADOWS_DISTANCE") + Options.fShadowDistance);
			// The slider runs from 75 to 500 in whole units and is applied to QualitySettings on
			// every pass, so the change is visible immediately.
			Options.fShadowDistance = Mathf.Round(GUILayout.HorizontalSlider(Options.fShadowDistance, 75f, 500f, GUILayout.Width(392)));
			
			QualitySettings.shadowDistance = Options.fShadowDistance;

			if (GUILayout.Button(Lame.getString("SINA_GENERICS_BACK")))
			{
				Options.SavePrefs();
				StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS_VIDEO ));
			}
		}
		
		//-- MENU SETTINGS AUDIO (MENU_SETTINGS_AUDIO) -----------------------------------------//
		if (CurrentMenuPosition == EMenuPosition.MENU_SETTINGS_AUDIO)
		{
			GUILayout.Label(Lame.getString("SINA_SETTINGS_AUDIO_VOLUME") + Options.fMainVolume);
			Options.fMainVolume = GUILayout.HorizontalSlider(Options.fMainVolume, 0f, 1f, GUILayout.Width(392));
			// Rounded to two decimals: for example, 0.4567 becomes 46/100 = 0.46.
			Options.fMainVolume = Mathf.Round(Options.fMainVolume*100)/100;

			if (GUILayout.Button(Lame.getString("SINA_GENERICS_BACK")))
			{
				Options.SavePrefs();
				StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS));
			}
		}
		
		//-- MENU SETTINGS GAME (MENU_SETTINGS_GAME) -----------------------------------------//
		if (CurrentMenuPosition == EMenuPosition.MENU_SETTINGS_GAME)
		{
			GUILayout.Label(Lame.getString("SINA_SETTINGS_GAME_FIELD_OF_VIEW") + Options.iFieldOfView);
			// Field of view is an integer from 50 to 110, saved on Back.
			Options.iFieldOfView = Mathf.RoundToInt(GUILayout.HorizontalSlider(Options.iFieldOfView, 50f, 110f, GUILayout.Width(392)));

			if (GUILayout.Button(Lame.getString("SINA_SETTINGS_GAME_CROSSHAIR") + Lame.getString("SINA_GENERICS_ON_" + System.Convert.ToInt32(Options.bCrosshair))))
			{
				Options.bCrosshair = !Options.bCrosshair;
			}

			if (GUILayout.Button(Lame.getString("SINA_SETTINGS_GAME_LANGUAGE") + Options.sCurrentLang))
			{
				// Cycles English, Français, Polski, and any other stored name is kept. The choice
				// is saved and the strings reloaded at once, so every label changes on the next
				// pass.
				switch (Options.sCurrentLang)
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
			sMainCurrentLang = Options.sCurrentLang;
			Lame.setLanguageWeb(xmlLang.text, sMainCurrentLang);
			}

			if (GUILayout.Button(Lame.getString("SINA_GENERICS_BACK")))
			{
				Options.SavePrefs();
				StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS));
			}
		}
		
		//-- MENU SETTINGS INPUT (MENU_SETTINGS_INPUT) -----------------------------------------//
		if (CurrentMenuPosition == EMenuPosition.MENU_SETTINGS_INPUT)
		{
			//	MouseSens is saved into array of 2 'integer', one for X and one for Y
			GUILayout.Label(Lame.getString("SINA_SETTINGS_INPUT_X_SENS") + Options.iArraySens[0]);
			// Sensitivities are whole numbers from 1 to 10.
			Options.iArraySens[0] = Mathf.RoundToInt(GUILayout.HorizontalSlider(Options.iArraySens[0], 1f, 10f, GUILayout.Width(392)));
			
			GUILayout.Label(Lame.getString("SINA_SETTINGS_INPUT_Y_SENS") + Options.iArraySens[1]);
			Options.iArraySens[1] = Mathf.RoundToInt(GUILayout.HorizontalSlider(Options.iArraySens[1], 1f, 10f, GUILayout.Width(392)));

			if (GUILayout.Button(Lame.getString("SINA_SETTINGS_INPUT_EQUALIZE")))
			{
				// Equalize copies X into Y.
				Options.iArraySens[1] = Options.iArraySens[0];
			}
			
			if (GUILayout.Button(Lame.getString("SINA_SETTINGS_INPUT_CHANGE_INPUT")))
			{
				// Saves the sensitivities before opening the keybind screen.
				Options.SavePrefs();
				
				StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS_INPUT_KEYBIND));
			}

			if (GUILayout.Button(Lame.getString("SINA_GENERICS_BACK")))
			{
				Options.SavePrefs();
				StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS));
			}
		}
		
		//-- MENU SETTINGS INPUT - CONTROLS (MENU_SETTINGS_INPUT_KEYBIND) -----------------------------------------//
		if (CurrentMenuPosition == EMenuPosition.MENU_SETTINGS_INPUT_KEYBIND)
		{
			if ( bWaitingforinput )
			{
				// Key capture reads the current GUI event. Only key events with a real key code,
				// on a frame where Input reports a fresh key press, reach onKeyDown.
				Event m_Event = Event.current;
				
				if ( m_Event.isKey && Input.anyKeyDown && m_Event.keyCode.ToString() != "None" )
				{
					onKeyDown( m_Event.keyCode );
				}
			}
			
			if ( bWaitingforinput )
			{
				// The binding buttons are disabled while waiting, so another slot cannot be picked
				// during a capture.
				GUI.enabled = false;
			}
			
			if (GUILayout.Button(Lame.getString("SINA_SETTINGS_CONTROLS_FORWARD") + keyArrayInputString[0]))
			{
				// Each binding button records its slot and shows the waiting text in its own
				// label.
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
			if (bWaitingforinput)
			{
				GUI.enabled = true;
			}
			
			if( bWaitingforinput ){
				// Cancel restores the labels from the stored keys without saving anything.
				if (GUILayout.Button(Lame.getString("SINA_GENERICS_CANCEL")))
				{
					bWaitingforinput = false;
					SetInputString();
				}
			} else {
				if (GUILayout.Button(Lame.getString("SINA_GENERICS_BACK")))
			{
				Options.SavePrefs();
				StartCoroutine(MenuChange(EMenuPosition.MENU_SETTINGS));
			}
			}
		}

		//-- MENU CREDITS - CREDITS (MENU_EXTRAS_CREDITS) -----------------------------------------//
		if (CurrentMenuPosition == EMenuPosition.MENU_EXTRAS_CREDITS)
		{
			// The credits are a scroll list of text-styled buttons that open external pages, with
			// plain labels for headings. Each name in a row ends with a comma and a non-breaking
			// space.
			vectorScrollCredits = GUILayout.BeginScrollView(vectorScrollCredits,false, false,GUILayout.Width(400));
			if (GUILayout.Button("Développement par Tamsin", "CreditsText"))
			{
				Application.OpenURL("http://tamsin.example/");
			}
			if (GUILayout.Button("Musique par Sable Drift", "CreditsText"))
			{
				Application.OpenURL("http://sabledrift.example/");
			}
			if (GUILayout.Button("Art Externe par Hestra", "CreditsText"))
			{
				Application.OpenURL("https://twitter.com/HestraArt");
			}
			if (GUILayout.Button("Icônes par Freepik et Elegant Themes", "CreditsText"))
			{
				Application.OpenURL("http://www.flaticon.com/");
			}
			GUILayout.Space(5);
			GUILayout.Label("BETA TESTEURS", "CreditsText");
			GUILayout.BeginHorizontal();
			if (GUILayout.Button("Brixa," + "\u00A0", "CreditsText"))
			{
				Application.OpenURL("https://twitter.com/BrixaPlays");
			}
			if (GUILayout.Button("Corvel," + "\u00A0", "CreditsText"))
			{
				Application.OpenURL("https://twitter.com/CorvelGames");
			}
			if (GUILayout.Button("Dunmore," + "\u00A0", "CreditsText"))
			{
				Application.OpenURL("https://twitter.com/DunmoreRuns");
			}
			if (GUILayout.Button("Elwick," + "\u00A0", "CreditsText"))
			{
				Application.OpenURL("https://twitter.com/Elwick42");
			}
			if (GUILayout.Button("Fennra," + "\u00A0", "CreditsText"))
			{
				Application.OpenURL("https://twitter.com/FennraTweets");
			}
			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal();
			if (GUILayout.Button("Galdor," + "\u00A0", "CreditsText"))
			{
				Application.OpenURL("https://twitter.com/GaldorBlog");
			}
			if (GUILayout.Button("Hestra," + "\u00A0", "CreditsText"))
			{
				Application.OpenURL("https://twitter.com/HestraArt");
			}
			if (GUILayout.Button("Ivrel," + "\u00A0", "CreditsText"))
			{
				Application.OpenURL("https://ivrel.example/");
			}
			if (GUILayout.Button("Jorvan7," + "\u00A0", "CreditsText"))
			{
				Application.OpenURL("https://twitter.com/_Jorvan7");
			}
			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal();
			if (GUILayout.Button("Kelsa," + "\u00A0", "CreditsText"))
			{
				Application.OpenURL("https://twitter.com/kelsatte");
			}
			if (GUILayout.Button("Lorimer," + "\u00A0", "CreditsText"))
			{
				Application.OpenURL("https://twitter.com/LorimerX");
			}
			if (GUILayout.Button("Marnow", "CreditsText"))
			{
				Application.OpenURL("https://twitter.com/Marnow_Vell");
			}
			GUILayout.Label(" et" + "\u00A0", "CreditsText");
			GUILayout.Label("Nessa! Merci!", "CreditsText");
			GUILayout.EndHorizontal();
			if (GUILayout.Button("Feedback additionnel par /r/gamedev", "CreditsText"))
			{
				Application.OpenURL("http://www.reddit.com/r/gamedev/");
			}
			GUILayout.Space(5);
			GUILayout.Label("DONATEURS", "CreditsText");
			GUILayout.BeginHorizontal();
			if (GUILayout.Button("Fennra," + "\u00A0", "CreditsText"))
			{
				Application.OpenURL("https://twitter.com/FennraTweets");
			}
			if (GUILayout.Button("Dunmore," + "\u00A0", "CreditsText"))
			{
				Application.OpenURL("https://twitter.com/DunmoreRuns");
			}
			if (GUILayout.Button("Elwick," + "\u00A0", "CreditsText"))
			{
				Application.OpenURL("https://twitter.com/Elwick42");
			}
			if (GUILayout.Button("Kelsa (2X)," + "\u00A0", "CreditsText"))
			{
				Application.OpenURL("https://twitter.com/kelsatte");
			}
			if (GUILayout.Button("Lorimer," + "\u00A0", "CreditsText"))
			{
				Application.OpenURL("https://twitter.com/LorimerX");
			}
			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal();
			if (GUILayout.Button("Brixa", "CreditsText"))
			{
				Application.OpenURL("https://twitter.com/BrixaPlays");
			}
			GUILayout.Label(" et" + "\u00A0", "CreditsText");
			if (GUILayout.Button("Corvel!", "CreditsText"))
			{
				Application.OpenURL("https://twitter.com/CorvelGames");
			}
			GUILayout.Label(" Merci à tous!", "CreditsText");
			GUILayout.EndHorizontal();
			GUILayout.Space(5);
			GUILayout.Label("REMERCIEMENTS ADDITIONNELS", "CreditsText");
			GUILayout.Label("Nessa pour la porte de fin de niveau!", "CreditsText");
			GUILayout.Label("Merci à Orrin pour la traduction Polonaise!", "CreditsText");
			if (GUILayout.Button("Quinta Rowe pour l'inspiration du Level\nDesign!", "CreditsText"))
			{
				Application.OpenURL("https://twitter.com/QuintaRowe");
			}
			if (GUILayout.Button("Hestra pour le design de SSC et autres\ninterventions!", "CreditsText"))
			{
				Application.OpenURL("https://twitter.com/HestraArt");
			}
			GUILayout.Label("  — — — — — — — — — — — — — —", "CreditsText");
			GUILayout.Label("Merci à tous de passer la vie au jour le jour\navec moi en espérant que chaque jour soit\nmeilleur que le précédent! Merci!", "CreditsText");
			GUILayout.EndScrollView();
			if (GUILayout.Button(Lame.getString("SINA_GENERICS_BACK")))
			{
				// Back returns to the extras view, where the Credits button lives.
				StartCoroutine(MenuChange(EMenuPosition.MENU_EXTRAS));
			}
		}
		
		// Pushes the footer to the bottom of the area.
		GUILayout.FlexibleSpace();
		
		// The footer is always drawn at full alpha, whatever transition is in progress.
		alpha = GUI.color;
		alpha.a = 1f;
		GUI.color = alpha;
		
		// Bottom second part of the menu
		GUILayout.BeginHorizontal(GUI.skin.box);
		// Empty-text buttons styled as icons each open an external page.
		GUILayout.Space(5);
		
		// Developer Twitter
		if (GUILayout.Button("", "Icon"))
		{
			Application.OpenURL("https://twitter.com/TamsinVale");
		}
		
		GUILayout.Space(5);
		
		//Subreddit
		if (GUILayout.Button("", "RedditIcon"))
		{
			Application.OpenURL("https://www.reddit.com/r/sinarun");
		}
		
		GUILayout.Space(5);
		
		//Developer Website
		if (GUILayout.Button("", "WWWIcon"))
		{
			Application.OpenURL("http://tamsin.example");
		}
		
		// Flexible space pushes the version button to the right edge.
		GUILayout.FlexibleSpace();
		
		//	Used to create the 0.0.00.000 version display at the bottom of the menu!
		if (GUILayout.Button(Options.sVersion, "Footer"))
		{
			Application.OpenURL("http://steamcommunity.com/app/YOUR_APP_ID/discussions/0/YOUR_THREAD_ID/");
		}
		
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}

	/// <summary>
	/// Screen identifiers for CurrentMenuPosition. OnGUI tests each one in a separate if, so the
	/// screen drawn is the one whose test matches; the lobby additionally depends on being server
	/// or client.
	/// </summary>
	enum EMenuPosition {
		MENU_MAIN,
		MENU_SINGLEPLAYER,
		MENU_SINGLEPLAYER_LEADERBOARD,
		MENU_MULTIPLAYER,
		MENU_MULTIPLAYER_HOST,
		MENU_MULTIPLAYER_CONNECT,
		MENU_MULTIPLAYER_SERVERLIST,
		MENU_MULTIPLAYER_PLAYERSETTINGS,
		MENU_MULTIPLAYER_LOBBY,
		MENU_MULTIPLAYER_PASSWORDNEEDED,
		MENU_MULTIPLAYER_CONNECTING,
		MENU_MULTIPLAYER_CONNECTERROR,
		MENU_MULTIPLAYER_DISCONNECTEDFROMSERVER,
		MENU_SETTINGS,
		MENU_SETTINGS_VIDEO,
		MENU_SETTINGS_VIDEO_RESOLUTION,
		MENU_SETTINGS_VIDEO_VISUALEFFECTS,
		MENU_SETTINGS_VIDEO_SHADOWS,
		MENU_SETTINGS_WARNING_LOW_FPS,
		MENU_SETTINGS_AUDIO,
		MENU_SETTINGS_INPUT,
		MENU_SETTINGS_INPUT_KEYBIND,
		MENU_SETTINGS_GAME,
		MENU_EXTRAS,
		MENU_EXTRAS_CREDITS
	};
}
