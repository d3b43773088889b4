/*
 * Turns the mapped movement and jump keys into motor input each frame. It builds a local direction
 * and rotates it into world space by this object's facing. While MovementDisable is set, the
 * direction stays zero and jump is cleared.
 */
using UnityEngine;

[RequireComponent (typeof(CharacterMotorC))]
[AddComponentMenu("Character/FPS Input Controller C")]  

public class FPSInputControllerC : MonoBehaviour {
	private CharacterMotorC cmotor;
	public bool MovementDisable;
	
	// Use this for initialization
	void Awake () {
		cmotor = GetComponent<CharacterMotorC>();
	}  
	
	//Update is called once per frame
	void Update () {
				
		Vector3 directionVector =  new Vector3(0,0,0);
      	if (MovementDisable == false) {
			
			if (Input.GetKey(Options.keyArrayInputList[0])) { // Move Forward
				directionVector = new Vector3(directionVector.x, directionVector.y,  1);
			}
			
			// Checked after forward, so holding both keys leaves the direction backward.
			if (Input.GetKey(Options.keyArrayInputList[1])) { // Move Backward
				directionVector = new Vector3(directionVector.x, directionVector.y, -1);
			}
			
			if (Input.GetKey(Options.keyArrayInputList[2])) { // Move Left
				directionVector = new Vector3(-1, directionVector.y, directionVector.z);
			}
			
			// Checked after left, so right wins when both keys are held.
			if (Input.GetKey(Options.keyArrayInputList[3])) { // Move Right
				directionVector = new Vector3(1, directionVector.y, directionVector.z);
			}
	
			
		}
		
		// Components are only 0 or ±1, so the length is 1 or √2, and the result is always unit
		// length. For example, forward plus right gives (1,0,1), which becomes about
		// (0.707,0,0.707).
		if (directionVector != Vector3.zero) {
			float directionLength = directionVector.magnitude;
			directionVector = directionVector / directionLength;
			
			directionLength= Mathf.Min(1,directionLength);
			
			directionLength = directionLength * directionLength;
			
			directionVector= directionVector * directionLength;
			
		}

		// The motor receives a world-space direction, so moving follows where the body faces.
		cmotor.inputMoveDirection = transform.rotation * directionVector;
		

		if (Input.GetKey(Options.keyArrayInputList[5])  && MovementDisable == false) { //Jump
			cmotor.inputJump = true;
		} else { //No Jump
			cmotor.inputJump = false;
		}
					
	} // End of Update
	
} // End of Class
