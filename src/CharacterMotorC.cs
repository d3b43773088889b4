/*
 * Each Update takes the horizontal velocity straight from inputMoveDirection times
 * maxForwardSpeed, while the vertical part carries over in movement.velocity: a jump sets it,
 * gravity otherwise lowers it, and landing zeroes it. The jump tests the grounded flag that the
 * previous Move left, so no jump starts on the first frame.
 */
using UnityEngine;

/// <summary>
/// Moves the player's CharacterController: along inputMoveDirection at up to
/// movement.maxForwardSpeed, with gravity, and a jump on inputJump while grounded.
/// </summary>
[RequireComponent (typeof(CharacterController))]
public class CharacterMotorC : MonoBehaviour {
	
	[System.Serializable]
	public class CharacterMotorMovement {
		public float maxForwardSpeed = 20f;
		public float gravity = 30f;
		public float jumpSpeed = 10f;
		[System.NonSerialized] public Vector3 velocity;
	}
	
	public CharacterMotorMovement movement = new CharacterMotorMovement();
	
	[System.NonSerialized] public Vector3 inputMoveDirection = Vector3.zero;
	[System.NonSerialized] public bool inputJump = false;
	[System.NonSerialized] public bool grounded = false;
	
	private CharacterController controller;
	
	void Awake() {
		controller = GetComponent<CharacterController>();
	}
	
	void Update() {
		// Only y survives from the last frame; x and z are replaced below, so horizontal motion
		// has no momentum.
		Vector3 velocity = movement.velocity;
		Vector3 desired = inputMoveDirection * movement.maxForwardSpeed;
		velocity.x = desired.x;
		velocity.z = desired.z;
		
		if (grounded && inputJump) {
			velocity.y = movement.jumpSpeed;
		} else {
			// At 60 frames a second the default gravity of 30 adds 0.5 to the fall speed each
			// frame.
			velocity.y -= movement.gravity * Time.deltaTime;
		}
		
		controller.Move(velocity * Time.deltaTime);
		grounded = controller.isGrounded;
		// Landing stops the fall.
		if (grounded && velocity.y < 0) velocity.y = 0;
		movement.velocity = velocity;
	}
}
