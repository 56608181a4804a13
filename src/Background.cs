/*
 * During play, moves a background piece forward by intervalo each time the character passes its x
 * position.
 */
using UnityEngine;

public class Background : MonoBehaviour {
	public float intervalo;
	bool passou;

	void Update () {
		if(GameManager.gameState == 1){
			
			if(GameManager.personagem.position.x < transform.position.x){
				passou = false;
			}
			
			// The passou flag stops one crossing from moving the piece twice, and it clears only
			// once the character is behind the piece again.
			if(GameManager.personagem.position.x >= transform.position.x && passou == false){
				transform.localPosition = new Vector3(transform.localPosition.x + intervalo,transform.localPosition.y,transform.localPosition.z);
				passou = true;
			}
		}
	}
	
}
