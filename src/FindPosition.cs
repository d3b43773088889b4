/*
 * Finds every Player-tagged object and, when F1 is pressed, prints each one's position and name.
 */
using UnityEngine;

public class FindPosition : MonoBehaviour {
	
	/// <summary>
	/// Filled at Start, then refreshed on each connect, disconnect and network spawn.
	/// </summary>
	GameObject[] OtherPlayers;
	Vector3 EndPosition;
	
	void OnConnectedToServer() {
		OtherPlayers = GameObject.FindGameObjectsWithTag("Player");
	}
	
	void OnPlayerConnected() {
		OtherPlayers = GameObject.FindGameObjectsWithTag("Player");
	}
	
	void OnPlayerDisconnected() {
		OtherPlayers = GameObject.FindGameObjectsWithTag("Player");
	}
	
	void OnNetworkInstantiate (NetworkMessageInfo info){
		OtherPlayers = GameObject.FindGameObjectsWithTag("Player");
	}
	
	void Start() {	
		// GameObject.Find returns null when no object is named EndDoor, so Start would throw here.
		EndPosition = GameObject.Find("EndDoor").transform.position;
		OtherPlayers = GameObject.FindGameObjectsWithTag("Player");
	}
	
	void Update() {
		
		if (Input.GetKeyDown(KeyCode.F1)) {
			print(OtherPlayers);
			
			// Holds only the players found at the last refresh.
			foreach (GameObject OtherPlayer in OtherPlayers) {
				print(OtherPlayer.transform.position + " | " + OtherPlayer.name);	
				}
	
		
		}
	}
}
