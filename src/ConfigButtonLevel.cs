/*
 * Unlocks a level button when PlayerPrefs marks its level as free, which enables canStart; level 1
 * is marked free on every start.
 */
using UnityEngine;

public class ConfigButtonLevel : MonoBehaviour
{
	public int levelNumber;

	public GameObject lockpick;
	public SpriteRenderer spriteRenderer;

	public bool canStart;

	void Start()
	{
		PlayerPrefs.SetInt("level1livre", 1);

		if(PlayerPrefs.GetInt("level" + levelNumber + "livre") != 0)
		{
			lockpick.SetActive(false);
			spriteRenderer.color = Color.white;

			canStart = true;
		}
	}
}
