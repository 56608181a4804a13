/*
 * Fills the name label with the player name from ManagerStorage at Start.
 */
using UnityEngine;

public class ConfigInsertName : MonoBehaviour
{
    public UILabel labelName;

	public GameObject gameObjNewRecord;

	// Use this for initialization
	void Start () {
		labelName.text = ManagerStorage.Instance.GetPlayerName();
	}
}
