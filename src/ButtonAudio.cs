/*
 * Plays the audio source attached to this object each time the button is clicked.
 */
using UnityEngine;

public class ButtonAudio : MonoBehaviour {
	
	void OnClick(){
		this.audio.Play();
	}
}
