using UnityEngine;

/// <summary>
/// Turns one spawned player object into either the local player or a remote copy.
/// </summary>
public class NetworkIsMine : MonoBehaviour {
	// Here I handle the game functions that you only do when you are the one controlling the player
	
	// Nickname that appears over the player
	[RPC] void SetPlayerName(string PlayerName) {
		// Requires a child named "3DName" with a TextMesh.
		Transform PlayerNameMesh = transform.Find("3DName");
		TextMesh PlayerNameMeshText = PlayerNameMesh.GetComponent<TextMesh>();
		PlayerNameMeshText.text = PlayerName;
	} 
	
	// Hides other players that are very close to the camera
	void Update() { 
		// Only remote copies hide their body and name tag within 2 units of the camera, so they
		// don't block the view.
		if ( networkView.isMine == false ) {
			// If the player is really close to you
			if(Vector3.Distance(transform.position, Camera.main.transform.position) < 2) {
				transform.Find("Graphics").GetComponent<MeshRenderer>().enabled = false; 
				transform.Find("3DName").GetComponent<MeshRenderer>().enabled = false; 
			} else {
				transform.Find("Graphics").GetComponent<MeshRenderer>().enabled = true;
				transform.Find("3DName").GetComponent<MeshRenderer>().enabled = true;
			}
		}
	}
	
	void OnNetworkInstantiate (NetworkMessageInfo info){
        // Local player: its camera is on, its own body is hidden, and its name goes to others. It
        // is buffered so players joining later also get it.
        if (networkView.isMine){
            Debug.Log("This is the real player!");
		  	transform.Find("Main Camera").GetComponent<Camera>().enabled = true;
			transform.Find("Graphics").GetComponent<MeshRenderer>().enabled = false; 
			networkView.RPC("SetPlayerName", RPCMode.OthersBuffered, Options.sPlayerNickname);
        } else { // When it's not You
			Transform playerCamera = transform.Find("Main Camera");
  			// Remote copy: motor, controller, input, look and run logic are off, so only network
  			// updates move it.
  			GetComponent<CharacterMotorC>().enabled = false;
			GetComponent<CharacterController>().enabled = false;
			GetComponent<FPSInputControllerC>().enabled = false;
			GetComponent<MouseLook>().enabled = false;
			GetComponent<AdditionalPlayerInput>().enabled = false;
			transform.Find("Graphics").GetComponent<MeshRenderer>().enabled = true;
			transform.Find("3DName").GetComponent<MeshRenderer>().enabled = true;
			// The remote copy's camera, look, listener, blur and GUI are off so only the local
			// player's camera renders, listens and draws.
			playerCamera.GetComponent<Camera>().enabled = false;
			playerCamera.GetComponent<MouseLook>().enabled = false;
			playerCamera.GetComponent<AudioListener>().enabled = false;
			playerCamera.GetComponent<CameraMotionBlur>().enabled = false;
			playerCamera.GetComponent<MainGUI>().enabled = false;
        }
    }
}
