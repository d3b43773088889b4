using UnityEngine;
using Steamworks;
using System.Collections.Generic;

/// <summary>
/// The one network object of the game, kept across scenes: the host loads a level on every peer,
/// each peer spawns its own player there, the chat goes to every peer, and the Steam lobby lets
/// friends join.
/// </summary>
public class NetworkManager : MonoBehaviour {
	public GameObject PlayerPrefab;			//	The player that each peer spawns on a networked level
	
	[HideInInspector] public bool ShowChat = true;
	[HideInInspector] public List<string> chatEntries = new List<string>();
	
	private bool bChatting;
	private string sChatLine = string.Empty;
	private CSteamID SteamLobby;
	
	void Awake() {
		// The one kept from an earlier scene stays, and this copy goes.
		if (GameObject.Find("NetworkManager") != gameObject) {
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
	}
	
	//	The host loads the level on every peer. It is buffered so that later joiners load it too,
	//	and what was buffered for the last level goes first.
	public void SimpleLevelLoad(string level) {
		Network.RemoveRPCsInGroup(0);
		networkView.RPC("LoadLevelRPC", RPCMode.AllBuffered, level);
	}
	
	[RPC] void LoadLevelRPC(string level) {
		Application.LoadLevel(level);
	}
	
	//	On a networked level each peer spawns its own player in place of the level's offline one
	void OnLevelWasLoaded(int level) {
		if (Network.peerType == NetworkPeerType.Disconnected) return;
		
		foreach (GameObject OfflinePlayer in GameObject.FindGameObjectsWithTag("Player")) {
			OfflinePlayer.SetActive(false);
			Destroy(OfflinePlayer);
			Network.Instantiate(PlayerPrefab, OfflinePlayer.transform.position, OfflinePlayer.transform.rotation, 0);
		}
	}
	
	//	A player who left takes his player and his buffered calls with him
	void OnPlayerDisconnected(NetworkPlayer player) {
		Network.RemoveRPCs(player);
		Network.DestroyPlayerObjects(player);
	}
	
	void Update() {
		if (Network.peerType == NetworkPeerType.Disconnected) return;
		
		if (!bChatting && Input.GetKeyDown(Options.keyArrayInputList[8])) {
			bChatting = true;
			sChatLine = string.Empty;
		} else if (bChatting && Input.GetKeyDown(KeyCode.Return)) {
			if (sChatLine != string.Empty) {
				networkView.RPC("ChatMessage", RPCMode.All, Options.sPlayerNickname + ": " + sChatLine);
			}
			bChatting = false;
		}
	}
	
	[RPC] void ChatMessage(string entry) {
		chatEntries.Add(entry);
	}
	
	void OnGUI() {
		if (!ShowChat || Network.peerType == NetworkPeerType.Disconnected) return;
		
		GUILayout.BeginArea(new Rect(Screen.width - 420, 20, 400, 300));
		foreach (string entry in chatEntries) {
			GUILayout.Label(entry);
		}
		if (bChatting) {
			sChatLine = GUILayout.TextField(sChatLine, 100);
		}
		GUILayout.EndArea();
	}
	
	//	The Steam lobby carries the host's address and port, so an invited friend can connect
	public void CreateSteamLobby() {
		SteamLobby = SteamMatchmaking.CreateLobby(5);
		SteamMatchmaking.SetLobbyData(SteamLobby, "address", Network.player.ipAddress);
		SteamMatchmaking.SetLobbyData(SteamLobby, "port", Network.player.port.ToString());
	}
	
	public void LeaveSteamLobby() {
		SteamMatchmaking.LeaveLobby(SteamLobby);
	}
	
	public void OverlaySteamFriendsInvite() {
		SteamFriends.ActivateGameOverlayInviteDialog(SteamLobby);
	}
	
	//	Joins the lobby by its id, from the "+connect_lobby ID" argument, and connects to its host
	public void JoinSteamLobbyString(string id) {
		SteamLobby = new CSteamID(System.Convert.ToUInt64(id));
		if (SteamMatchmaking.JoinLobby(SteamLobby)) {
			Network.Connect(SteamMatchmaking.GetLobbyData(SteamLobby, "address"), System.Convert.ToInt32(SteamMatchmaking.GetLobbyData(SteamLobby, "port")), string.Empty);
		}
	}
}
