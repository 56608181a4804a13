/*
 * Start touch: in state 0 it unfreezes time, enters play, starts the motor loop and hides its
 * parent.
 */
using UnityEngine;

public class TouchStart : MonoBehaviour {
	
	void Start()
	{
		// The collider is enlarged to 1024 by 800, so touches across a large area hit it.
		this.GetComponent<BoxCollider>().size = new Vector2(1024,800);
	}
	
	void OnClick()
	{
		if(GameManager.gameState == 0){
			
			Time.timeScale = 1;
			GameManager.gameState = 1;	
			ManagerAudio.Instance.PlaySound(ManagerAudio.SoundEffectType.BikeMotorLoop);	
			print("Comecou a partida");
			

			transform.parent.gameObject.SetActive(false);

		}
	}
	
}
