/*
 * Plays the jump and bounce sounds through AudioController only when pauseState is 0 and the sound
 * setting read at Start equals 1.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioClip jump;
	public AudioClip bump;
    int soundstatus;
	void Start () {
		// Read once, so a later change to the setting is not seen by this component.
		soundstatus = GameObject.Find ("steuerung_cam").GetComponent<touchEvents> ().settingsSoundStatus;
	}
	
	// Update is called once per frame
	void Update () {}

	public void playJump () {
		if ((touchEvents.pauseState == 0) && (soundstatus==1)) {
            AudioController.Play("Jump"); }}

	public void playBump () {
		if ((touchEvents.pauseState == 0) && (soundstatus==1)) {
            AudioController.Play("Bounce"); }}

	public void playGreenJump () {
	}
	public void playBlueJump () {
	}
	
	public void playRedJump () {
	}
	public void playRedRun () {
	}
	
	public void playGreenRun () {
		
	}
	public void playBlueRun () {
	}

	public void stopRunSound () {
	}
}
