/*
 * Pauses on click; the Escape key pauses during play and, while paused, resumes through the
 * countdown.
 */
using UnityEngine;

public class Pause : MonoBehaviour {

	void OnClick(){
		GameManager.Pause();
	}

	void Update () {
		if (Input.GetKeyUp (KeyCode.Escape)) {
			if(GameManager.gameState == 1){
				GameManager.Pause();		
			}else if(GameManager.gameState == 2){
				GameManager.ResumeWithCountdown();
			}
		}	
	}
}
