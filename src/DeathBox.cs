/*
 * Resets any Player-tagged object entering this trigger, counting it as a death.
 */
using UnityEngine;

public class DeathBox : MonoBehaviour {
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Player"){
			other.gameObject.GetComponent<AdditionalPlayerInput>().ResetPlayer(false);
		}
	}
}
