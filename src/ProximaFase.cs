/*
 * Next level button: removed on the last level; otherwise it stores level plus one and reloads
 * Game.
 */
using UnityEngine;

public class ProximaFase : MonoBehaviour {
	
	void Awake(){
		
		if(GameManager.level >= Util.AMOUNT_LEVELS ){
			Destroy(transform.parent.gameObject);
		}
		
	}
	
	void OnClick()
	{
		PlayerPrefs.SetInt("level", GameManager.level + 1);
		Application.LoadLevel("Game");
	}
}
