/*
 * Restarts the match by reloading the Game scene through GameManager on click.
 */
using UnityEngine;

public class Reiniciar : MonoBehaviour {

	void OnClick(){
		GameManager.Restart();		
	}

}
