using UnityEngine;

/// <summary>
/// On the level's root object, which the ranking hides and shows again.
/// </summary>
public class LevelManager : MonoBehaviour
{
	public static GameObject LevelGameObj;

	void Awake()
	{
		LevelGameObj = gameObject;
	}
}
