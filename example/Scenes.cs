using System.IO;
using UnityEngine;

/// <summary>
/// The scenes, built in code in place of the engine's scene files, and registered in build order:
/// MainMenu, then one level a row of Options.sArrayLevels, named as MainMenu's Play button names it. Art is
/// a blank placeholder.
/// </summary>
public static class Scenes {
	// How many rows of Options.sArrayLevels each of MainMenu's lists takes, in order: main-line, experimental, classic.
	static readonly int[] ListSizes = {3, 2, 2};
	static GameObject PlayerPrefab;

	public static void Register() {
		TextAsset xmlLang = new TextAsset(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Lang.xml")));
		Engine.AddScene("MainMenu", () => BuildMainMenu(xmlLang));
		for (int row = 0; row < Options.sArrayLevels.GetLength(0); row++) {
			string level = Options.sArrayLevels[row, 0].Replace(" ", string.Empty);
			Engine.AddScene(level, () => BuildLevel(xmlLang, level == "Tutorial"));
		}
	}

	static Texture2D Placeholder(string name) {
		return new Texture2D(1, 1) { name = name };
	}

	static void BuildMainMenu(TextAsset xmlLang) {
		if (PlayerPrefab == null) {
			PlayerPrefab = BuildPlayer(xmlLang, null);
			Engine.MakeAsset(PlayerPrefab);
		}

		GameObject menuObject = new GameObject("MainMenu");
		// Group 1 keeps the lobby's picks buffered when the host loads a level (group 0).
		menuObject.AddComponent<NetworkView>().group = 1;
		menuObject.AddComponent<AudioSource>();
		menuObject.AddComponent<AudioManager>();
		MainMenu menu = menuObject.AddComponent<MainMenu>();
		menu.xmlLang = xmlLang;
		menu.MainSkin = new GUISkin();
		menu.LogoStyle = new GUIStyle();
		menu.LogoTexture = Placeholder("Logo");
		menu.BackgroundTex = Placeholder("Background");
		menu.PasswordedServer = Placeholder("PasswordedServer");
		menu.NoPasswordServer = Placeholder("NoPasswordServer");
		menu.fadeOutTexture = Placeholder("Fade");

		GameObject[][] lists = new GameObject[ListSizes.Length][];
		int row = 0;
		for (int list = 0; list < ListSizes.Length; list++) {
			lists[list] = new GameObject[ListSizes[list]];
			for (int i = 0; i < ListSizes[list]; i++, row++) {
				lists[list][i] = new GameObject(Options.sArrayLevels[row, 0]) { tag = "LevelPreset" };
			}
		}
		menu.levelListMainLine = lists[0];
		menu.levelListExperimental = lists[1];
		menu.levelListClassic = lists[2];

		GameObject networkObject = new GameObject("NetworkManager");
		networkObject.AddComponent<NetworkView>();
		networkObject.AddComponent<NetworkManager>().PlayerPrefab = PlayerPrefab;

		new GameObject("SteamManager").AddComponent<SteamManager>();
	}

	static GameObject Box(string name, Vector3 position, Vector3 size, bool trigger) {
		GameObject box = new GameObject(name);
		box.transform.position = position;
		BoxCollider collider = box.AddComponent<BoxCollider>();
		collider.size = size;
		collider.isTrigger = trigger;
		return box;
	}

	// A floor, the start, the death box behind it and the end door ahead of it; the Tutorial also
	// gets its hint trigger between the start and the end door.
	static void BuildLevel(TextAsset xmlLang, bool tutorial) {
		Box("Floor", new Vector3(0, -0.5f, 40), new Vector3(20, 1, 120), false);
		GameObject endDoor = Box("EndDoor", new Vector3(0, 1, 50), new Vector3(20, 4, 1), true);
		endDoor.AddComponent<EndDoor>();
		endDoor.AddComponent<NetworkView>();
		Box("DeathBox", new Vector3(0, 1, -10), new Vector3(20, 4, 1), true).AddComponent<DeathBox>();
		if (tutorial) {
			Box("TutorialHint", new Vector3(0, 1, 5), new Vector3(20, 4, 1), true).AddComponent<TutorialHint>();
		}

		GameObject tutorialLight = new GameObject("Light") { tag = "Light" };
		new GameObject("Light") { tag = "Light" };
		new GameObject("Particles") { tag = "Particles" };

		GameObject player = BuildPlayer(xmlLang, tutorialLight);
		player.transform.position = new Vector3(0, 1, 0);
	}

	static GameObject BuildPlayer(TextAsset xmlLang, GameObject tutorialLight) {
		GameObject player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<CharacterController>();
		player.AddComponent<CharacterMotorC>();
		player.AddComponent<FPSInputControllerC>();
		player.AddComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseX;
		player.AddComponent<AdditionalPlayerInput>();
		player.AddComponent<NetworkView>();
		player.AddComponent<NetworkIsMine>();
		player.AddComponent<FindPosition>();

		GameObject cameraObject = new GameObject("Main Camera") { tag = "MainCamera" };
		cameraObject.transform.parent = player.transform;
		cameraObject.transform.localPosition = new Vector3(0, 0.8f, 0);
		cameraObject.AddComponent<Camera>();
		cameraObject.AddComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseY;
		cameraObject.AddComponent<AudioListener>();
		MainGUI gui = cameraObject.AddComponent<MainGUI>();
		gui.xmlLang = xmlLang;
		gui.MainSkin = new GUISkin();
		gui.LogoStyle = new GUIStyle();
		gui.HUDStyle = new GUIStyle();
		gui.MiniHUDStyle = new GUIStyle();
		gui.GameModeUI = new GUIStyle();
		gui.BackgroundTex = Placeholder("Background");
		gui.LogoTexture = Placeholder("Logo");
		gui.CrosshairTexture = Placeholder("Crosshair");
		gui.LightToEnableForTutorialReset = tutorialLight;
		cameraObject.AddComponent<BlurEffect>().enabled = false;
		cameraObject.AddComponent<CameraMotionBlur>();
		cameraObject.AddComponent<Crease>();
		cameraObject.AddComponent<AntialiasingAsPostEffect>();
		cameraObject.AddComponent<Bloom>();

		GameObject graphics = new GameObject("Graphics");
		graphics.transform.parent = player.transform;
		graphics.AddComponent<MeshRenderer>();

		GameObject nameTag = new GameObject("3DName");
		nameTag.transform.parent = player.transform;
		nameTag.transform.localPosition = new Vector3(0, 1.5f, 0);
		nameTag.AddComponent<TextMesh>();
		nameTag.AddComponent<MeshRenderer>();
		return player;
	}
}

/// <summary>
/// Stands for the Tutorial scene's hint object: when the player walks into it, the HUD starts the
/// sprint hint.
/// </summary>
public class TutorialHint : MonoBehaviour {
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player") {
			Camera.main.GetComponent<MainGUI>().StartTutorial("Sprint");
		}
	}
}
