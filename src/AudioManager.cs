/*
 * Each frame, copies the global main volume option onto this object's audio.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	
	void Update () {
		audio.volume = Options.fMainVolume;
	}
}
