/*
 * Resumes at once if the pause came from the start screen, and through the countdown otherwise.
 */
using UnityEngine;

public class Continuar : MonoBehaviour
{
	void OnClick()
	{
		if (GameManager.lastState == 0)	
		{
			GameManager.Resume();
		}else{
			GameManager.ResumeWithCountdown();
		}
	}
}
