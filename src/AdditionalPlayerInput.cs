using UnityEngine;

/// <summary>
/// Per-player run state: timer, speed readout, death count, resets and sprint field of view. Its
/// values are pushed into MainGUI every frame.
/// </summary>
public class AdditionalPlayerInput : MonoBehaviour {
	
	public float actualfov;              //the normal default camera
	private float transformfov;          //the fov change when running, ammount determined in the script
	
	private CharacterMotorC cmotor;
	private CharacterController ccontroller;
	private MouseLook cmouselook;
	private MainGUI cmaingui;
	
	[HideInInspector] public Vector3 defPos;
	[HideInInspector] public Vector3 defSavedPos;
	private Quaternion defRot;
	private Quaternion defCameraRot;
	
	private int minSpeed;
	private bool trackingMinSpeed = false;
	
	private string textTime = string.Empty;
	public int numDeaths = 0;
	
	//Timer vars
	private float guiTime = 0f;
	private float changeIncrement = 0.5f;
	
	private int horizontalSpeed;
	
	private bool LockedStart = true; //Timer locked because there is no speed
	
	public int walkSpeed  = 20;
	public int runSpeed  = 25;
	public int DisableFunctions;
	
	private void Awake() {
		cmotor = GetComponent<CharacterMotorC>();
		ccontroller = GetComponent<CharacterController>();
		cmouselook = Camera.main.gameObject.GetComponent<MouseLook>();
		cmaingui = Camera.main.gameObject.GetComponent<MainGUI>();
	}
	
	void Start(){
 		defPos = transform.position;
		defSavedPos = transform.position;
		defRot = transform.localRotation;
		defCameraRot = Camera.main.transform.localRotation;
 		actualfov = Camera.main.fieldOfView;
 		// FixedUpdate replaces this with actualfov + 10 before it is first read.
 		transformfov = actualfov + 5;
		
	}
	
	public void ResetCamera() {
		transform.localRotation = defRot;
		cmouselook.rotationY = 0f;
		
	}
	
	//This function resets the player to its original positions and velocity
	public void ResetPlayer(bool OnlyPosition, bool ToSavedPosition = false) {
		if (ToSavedPosition == false){ //Load original position
			transform.position = defPos; }
		else { //Load save position
			// A reset to the saved point also clears the timer and makes that point the origin for
			// later resets.
			transform.position = defSavedPos;
			guiTime = 0;
			defPos = transform.position;
		}
		
		transform.localRotation = defRot;
		cmouselook.rotationY = 0f;
		cmotor.movement.velocity = Vector3.zero; //Kills player momentum
		
		if(OnlyPosition == false) {
			trackingMinSpeed = false;
			minSpeed = 0;
			// Only full resets count a death. Position-only resets keep the counter and the timer.
			numDeaths += 1; //increments numDeaths if it's a reset
			
			cmaingui.DeathText = numDeaths; //Death Text
			if(Application.loadedLevelName != "Tutorial") 
				guiTime = 0f; //Resets Time
		}
		
		// In the Tutorial the timer is never cleared and stays unlocked, so time keeps adding up
		// across resets.
		if(Application.loadedLevelName != "Tutorial") LockedStart = true;
	}
	
	
	void Update() {
		
		if (LockedStart == false) //Timer increments when game is running
			guiTime += Time.deltaTime;
		
		int minutes = Mathf.FloorToInt(guiTime / 60F);
 		int seconds = Mathf.FloorToInt(guiTime % 60F);
 		// For example, guiTime 75.4321 gives minutes 1, seconds 15, milliseconds 432, shown as
 		// "01:15:432".
 		int milliseconds = Mathf.FloorToInt((guiTime*1000) % 1000);
		textTime = string.Format("{0:00}:{1:00}:{2:000}", minutes, seconds, milliseconds);
		
		horizontalSpeed = (int) new Vector3(ccontroller.velocity.x, 0, ccontroller.velocity.z).magnitude;
		
		// The displayed speed is whole units times 40. For example, 26.9 truncates to 26, which
		// shows as 1040.
		int intedHorizontalSpeed = horizontalSpeed*40;
		
		// minSpeed follows the current speed until it first goes past 1040. After that it only
		// takes lower values below 1040. Exactly 1040 changes nothing.
		if(intedHorizontalSpeed < 1040 && trackingMinSpeed == false) minSpeed = intedHorizontalSpeed;
		
		if(intedHorizontalSpeed > 1040) trackingMinSpeed = true;
		
		if(intedHorizontalSpeed < 1040 && trackingMinSpeed == true && intedHorizontalSpeed < minSpeed)
			minSpeed = intedHorizontalSpeed;
		
		
		//Call Main GUI to show Speed Text on screen...
		cmaingui.RawTime = Mathf.FloorToInt(guiTime*1000); //Time used for high Scores, so yea...
		cmaingui.TimeText = textTime;
		cmaingui.HorizontalSpeed = horizontalSpeed*40;
		cmaingui.MinSpeed = minSpeed.ToString("000");
		
		//Unlock Start beacuse you're moving
		if(LockedStart == true && horizontalSpeed > 0) LockedStart = false;
		
		//LOCKING STARTING
		// Unlock start the start because the player pressed the keys
		if(Input.anyKey) { 
			// While idle, any held key except reset, keys 7 and 8, or a left click starts the
			// timer, but only when DisableFunctions is 0.
			if( LockedStart == true && DisableFunctions == 0 && 
			    Input.GetKey(Options.keyArrayInputList[6]) == false && //Reset Key
			    Input.GetKey(Options.keyArrayInputList[7]) == false &&
				Input.GetKey(Options.keyArrayInputList[8]) == false &&
				Input.GetMouseButton(0) == false) { 
				
				trackingMinSpeed = false;
				LockedStart = false; 
			}
		}
		
		//RESET PLAYER
		if(Input.GetKeyDown(Options.keyArrayInputList[6])) {
			
			// With the timer still locked, reset works only at DisableFunctions 1, and then also
			// restarts MainGUI's run. Values above 1 block reset.
			if(LockedStart == true && DisableFunctions == 1) {
				cmaingui.ResetSP();
				ResetPlayer(false);
			} else if(LockedStart == false && DisableFunctions <= 1) {
				ResetPlayer(false);
			}
		} 
		
	} // End of update
	
	//RunningFOV
	void FixedUpdate (){
		int transformWalkSpeed = walkSpeed;
		// While sprinting, the field of view moves 0.5 per physics step toward actualfov + 10.
		// Otherwise it falls back to actualfov at the same rate.
		transformfov = actualfov + 10f;      //another medthod to change FOV
		//WASD
		if(Input.GetKey(Options.keyArrayInputList[4]) && DisableFunctions == 0) {
			if(Camera.main.fieldOfView < transformfov) {
				Camera.main.fieldOfView += changeIncrement; }
			
			transformWalkSpeed = runSpeed;
		} else if(Camera.main.fieldOfView > actualfov) {
			Camera.main.fieldOfView -= changeIncrement;
		}
		
		// The sprint key raises forward speed to runSpeed. Without it the speed is walkSpeed.
		cmotor.movement.maxForwardSpeed = transformWalkSpeed;
	} // End of fixedUDate changefov
} // End of Class
