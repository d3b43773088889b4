/*
 * Ends the level when a player enters this trigger. Offline, it tells the main camera the
 * single-player level ended. Online, only the locally owned player broadcasts its nickname to all
 * peers. In both cases the player is moved back without counting a death.
 */
using UnityEngine;

public class EndDoor : MonoBehaviour {
	// If End Panel is touched it tells the player that he has won
	
	[RPC] void TellEveryoneIWon(string nickname){
		Camera.main.gameObject.SendMessage("OnMPLevelEnded", nickname);
	}	
	
	void OnTriggerEnter(Collider other){
		if(Network.peerType == NetworkPeerType.Disconnected) {
			// Sent for any collider that enters, before the Player tag is checked.
			Camera.main.gameObject.SendMessage("OnSPLevelEnded");			
			if(other.gameObject.tag == "Player"){
				other.gameObject.GetComponent<AdditionalPlayerInput>().ResetPlayer(true);
			}
		} else {
			if(other.gameObject.tag == "Player" && other.networkView.isMine) {
					networkView.RPC("TellEveryoneIWon", RPCMode.AllBuffered, Options.sPlayerNickname);
					other.gameObject.GetComponent<AdditionalPlayerInput>().ResetPlayer(true);
			}
		}
	}

}
