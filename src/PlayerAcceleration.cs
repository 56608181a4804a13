/*
 * Moves the character right each frame at a static speed, holding y at 0.3. Start picks a base
 * speed by level, and a boost adds 5 until it is released.
 */
using UnityEngine;

public class PlayerAcceleration : MonoBehaviour {
	
	public static float velocidade = 14;
	public static float velocidadeInicial=14;
	public static bool boost;
	private float boostPower = 5;
	
	// Use this for initialization
	void Start () {

		//aplica a velocidade baseado nos levels
		if(GameManager.level<=1){ velocidadeInicial = 14; }
		if(GameManager.level==2){ velocidadeInicial = 14.25f; }
		if(GameManager.level==3){ velocidadeInicial = 14.5f; }
		if(GameManager.level==4){ velocidadeInicial = 14.75f; }
		if(GameManager.level==5){ velocidadeInicial = 15; }

		// Levels above 5 match no branch and keep whatever base speed the static already held.
		velocidade = velocidadeInicial;

	}
	
	// Update is called once per frame
	void Update () {
		transform.localPosition = new Vector2(transform.localPosition.x,0.3f);
		transform.Translate(Vector2.right * velocidade * Time.deltaTime);
	}

	public void Boost(){

		if(GameManager.gameState == 1){
			// Refused during the damage slowdown and while already boosting, so the speed rises by
			// boostPower only once.
			if(boost == false && GameManager.inDamageAnimation == false){
				velocidade+=boostPower;	

				GameManager.camera.animation.Play("Camera-boost");

				boost = true;
			}
		}
	}

	public void EndBoost()
	{
		if(boost == true)
		{
			GameManager.camera.animation.Play("Camera-endBoost");
			// Ending the boost returns to the base speed, not to the speed before the boost.
			velocidade = velocidadeInicial;
			boost = false;
		}
		
	}
}
