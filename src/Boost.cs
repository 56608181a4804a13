/*
 * Passes presses and releases of the boost button to the player's acceleration, and remembers
 * whether the button is held so damage recovery can restart the boost.
 */
using UnityEngine;

public class Boost : MonoBehaviour {

	public bool buttonPressed;

	void OnPress(bool isPressed)
	{
		buttonPressed = isPressed;

		if(isPressed)
		{
			GameManager.playerAcceleration.Boost();
		}
		else
		{
			GameManager.playerAcceleration.EndBoost();
		}
		
	}

	void EnableCollider()
	{
	}
}
