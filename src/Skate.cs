using UnityEngine;

/** 
 * Altera o layer da skate consoante a localizacao da skate.
 * EX: Se a skate tiver por tras da linha imaginaria do sprite da rampa, entao a skate fica com
 * os layers mais baixos e vice-versa. Isto faz com que no sitio certo a skate apareca por tras da rampa.
*/
public class Skate : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		SpriteRenderer skateSprite = GetComponent<SpriteRenderer>();
		
		// When the rider is below the board, the board gets the lower order 7 so it can appear
		// behind a ramp.
		if(GameManager.personagem.position.y < transform.position.y)
		{
			skateSprite.sortingOrder = 7;
		}
		else
		{
			skateSprite.sortingOrder = 9;
		}
	}
}
