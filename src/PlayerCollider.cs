/*
 * Handles each trigger the character enters by checking the other object's layer: 8 shows a lane
 * alert, 10 to 15 cause damage, 16 gives 10 points, 17 gives 100 points and one item, 18 plays a
 * fade out, and 19 ends the run. Layers above 9 also play a sound through AudioManager, and
 * colliders on layers below 18 are disabled so each object is counted once. Damage and
 * ResumeDamage mark a 1.25 second slowdown, shared with PlayerAcceleration through
 * GameManager.inDamageAnimation.
 */
using UnityEngine;

public class PlayerCollider : MonoBehaviour
{
	GameObject alerta1;
	GameObject alerta2;
	GameObject alerta3;
	
	void Start()
	{
		alerta1 = GameObject.Find("Skate1");
		alerta2 = GameObject.Find("Skate2");
		alerta3 = GameObject.Find("Skate3");
	}
	
	void OnTriggerEnter2D (Collider2D hit)
	{
		if(hit.gameObject.layer == 8)
		{
			print("SKATE!");
			hit.animation.Play("Skate");

			ManagerAudio.Instance.PlaySound(ManagerAudio.SoundEffectType.SkaterAlert);
			
			// These exact comparisons use the same lane values that ObstaculoRandom assigns; a y
			// that differs at all matches no alert.
			if(hit.transform.localPosition.y == -0.3f)
				alerta1.animation.Play("Skate-alerta");
			
			if(hit.transform.localPosition.y == -1.8f)
				alerta2.animation.Play("Skate-alerta");
			
			if(hit.transform.localPosition.y == -3.4f)
				alerta3.animation.Play("Skate-alerta");

		}
		
		if(hit.gameObject.layer < 16 && hit.gameObject.layer > 9)
		{
			GameManager.playerCamera.transform.FindChild("Camera").animation.Play("Camera-collision");
			
			Damage();
			// ResumeDamage restores the speed 1.25 seconds later.
			Invoke("ResumeDamage",1.25f);
			
			animation.Play("Colisao");
		}
		
		if(hit.gameObject.layer == 16)
		{
			GameManager.score+=10;
			hit.transform.FindChild("sp_item").GetComponent<SpriteRenderer>().sortingOrder=11;
			hit.animation.Play("Item-pego");
		}
		
		if(hit.gameObject.layer == 17)
		{
			GameManager.score+=100;
			int type = hit.GetComponent<ItemEspecial>().tipo;
			
			GameManager.itens++;
			
			
			// The check mark appears at the same item count that Final uses to unlock the next
			// level.
			if(GameManager.itens >= GameManager.itensScore){
				GameObject.Find("sp_Check").GetComponent<UI2DSprite>().enabled = true;
			}
			
			
			hit.transform.FindChild("sp_itemEspecial").GetComponent<SpriteRenderer>().sortingOrder=11;
			hit.animation.Play("ItemEspecial-pego");
		}
		
		if(hit.gameObject.layer == 18)
		{
			hit.gameObject.animation.Play("Buraco-fadeout");
		}
		
		if(hit.gameObject.layer == 19)
		{
			
			
			GameManager.playerCamera.GetComponent<Follow>().enabled = false;
			
			// The camera stops following, and Final runs one second later.
			Invoke("Final",1f);
		}
		
		if(hit.gameObject.layer > 9)
		{
			GameManager.audioManager.PlaySFX(hit.gameObject.layer);
		}
		
		
		print("Passou em "+hit.name);
		// Disabling the collider stops the same object from triggering again; layers 18 and 19
		// keep their colliders.
		if(hit.gameObject.layer < 18){
			hit.gameObject.GetComponent<CircleCollider2D>().enabled = false;
			
		}
		
	}

	/// <summary>
	/// Ends any boost first, because EndBoost resets the speed to the base value; calling it after
	/// halving would undo the slowdown. The 50 point loss is clamped, so 30 becomes 0.
	/// </summary>
	void Damage()
	{
		GameManager.inDamageAnimation = true;
		GameManager.playerAcceleration.EndBoost();
		transform.FindChild("sp_red").gameObject.SetActive(true);
		PlayerAcceleration.velocidade = PlayerAcceleration.velocidadeInicial/2;
		GameManager.score-=50;
		GameManager.score = Mathf.Max(0,GameManager.score);
		GameManager.scoreLabel.color = Color.red;

	}
	
	/// <summary>
	/// Restores the base speed and, if the boost button exists and is still held, restarts the
	/// boost that was refused during the slowdown.
	/// </summary>
	void ResumeDamage()
	{
		transform.FindChild("sp_red").gameObject.SetActive(false);
		PlayerAcceleration.velocidade = PlayerAcceleration.velocidadeInicial;
		GameManager.scoreLabel.color = Color.black;
		GameManager.inDamageAnimation = false;
		
		
		if(GameObject.Find("bt_Boost_Ok") != null){
			
			// if the user is still pressing the boost button
			if(GameObject.Find("bt_Boost_Ok").GetComponent<Boost>().buttonPressed == true)
				GameManager.playerAcceleration.Boost();
		}
	}

	void Final()
	{
		GameManager.Final();
	}
}
