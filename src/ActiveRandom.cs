/*
 * Deactivates its game object on start with a fifty percent chance, since the roll is 0 to 9 and
 * only 0 to 4 deactivate it.
 */
using UnityEngine;

public class ActiveRandom : MonoBehaviour
{
	
	void Start ()
	{

		if(Random.Range(0,10) < 5)
			gameObject.SetActive(false);
		
	}
}
