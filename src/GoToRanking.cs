/*
 * Opens the ranking screen through ManagerGame when clicked.
 */
using UnityEngine;

public class GoToRanking : MonoBehaviour {
	void OnClick()
	{

		ManagerGame.Instance.GoRanking();

	}
}
