using UnityEngine;

/// <summary>
/// On the player it turns about Y by the mouse's X axis; on the camera it pitches by the Y axis,
/// kept in rotationY within minimumY and maximumY. Each axis is scaled by Options.iArraySens.
/// </summary>
public class MouseLook : MonoBehaviour {
	
	public enum RotationAxes { MouseX = 1, MouseY = 2 }
	public RotationAxes axes = RotationAxes.MouseX;
	
	public float minimumY = -60f;
	public float maximumY = 60f;
	
	[HideInInspector] public float rotationY = 0f;
	[HideInInspector] public bool IsMousePaused = false;
	
	void Update() {
		if (IsMousePaused) return;
		
		if (axes == RotationAxes.MouseX) {
			transform.Rotate(0, Input.GetAxis("Mouse X") * Options.iArraySens[0], 0);
		} else {
			rotationY += Input.GetAxis("Mouse Y") * Options.iArraySens[1];
			rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
			transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
		}
	}
}
