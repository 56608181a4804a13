/*
 * Returns to the MainMenu scene when clicked.
 */
using UnityEngine;

public class VoltarInicio : MonoBehaviour {

	void OnClick(){
		Application.LoadLevel("MainMenu");
	}
}
