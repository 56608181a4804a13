/*
 * Snaps a spawn point to one of three lanes by its y, may spawn a random obstacle prefab as a
 * child, and then hides its obstaculo child.
 */
using UnityEngine;

public class ObstaculoRandom : MonoBehaviour {

	public GameObject[] obstaculos = new GameObject[5];

	int chanceMinima = 2;

	void Start(){

		float posicaoY = 0;

		// A y above -1 goes to -0.3, a y between -2.5 and -1 goes to -1.8, and anything else,
		// including exactly -1, goes to -3.4.
		if(transform.localPosition.y > -1.0f){
			posicaoY = -0.3f;

		}else if(transform.localPosition.y < -1.0f && transform.localPosition.y > -2.5f){
			posicaoY = -1.8f;
		}else{
			posicaoY = -3.4f;
		}

		transform.localPosition = new Vector2(transform.localPosition.x , posicaoY);


		// With 5 prefabs at level 1 the threshold is 2 / 3.5, about 0.57, so rolls 1 to 4 spawn
		// and only 0 skips; higher levels lower the threshold, but a roll of 0 never spawns.
		if(Random.Range(0,obstaculos.Length) > chanceMinima / (GameManager.level+2.5f) ){
			NovoObstaculo();
		}

		transform.FindChild("obstaculo").gameObject.SetActive(false);

	}

	void NovoObstaculo(){

		GameObject novoObstaculo =  Instantiate(obstaculos[Random.Range(0,obstaculos.Length)]) as GameObject;
		novoObstaculo.transform.parent = transform;
		novoObstaculo.transform.localPosition = Vector3.zero;

	}
	
}
