/*
 * Removes its parent object when the level is below 5; otherwise a click shows a video through
 * Util.
 */
using UnityEngine;

public class AssistirVideo : MonoBehaviour
{
	void Awake()
	{
		if (GameManager.level < 5)
		{
			Destroy(transform.parent.gameObject);
		}

	}

	void OnClick()
	{
		Util.ShowVideo();
	}
}
