using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManagerScene : MonoBehaviour
{
	public static ManagerScene Instance { get; private set; }

	/// <summary>
	/// Each name is the scene's name in the build.
	/// </summary>
	public enum SceneType
	{
		MainMenu,
		Level,
		Tutorial,
		Game,
		Revision,
		FuelConsumption,
		BikeManual,
		Loading
	}

	// Every scene changed to, in order; ConfigBikeManual reads the one before the last.
	public List<SceneType> scenesHistoric = new List<SceneType>();

	// The scene loading behind the loading screen, read by ConfigLoading.
	public AsyncOperation async;

	void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}

		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void ChangeScene(SceneType type)
	{
		scenesHistoric.Add(type);
		Debug.Log("Mudando para a cena " + type);
		Application.LoadLevel(type.ToString());
	}

	public void ChangeSceneWithLoading(SceneType type)
	{
		scenesHistoric.Add(type);
		Debug.Log("Carregando a cena " + type);
		Application.LoadLevel(SceneType.Loading.ToString());
		StartCoroutine(LoadBehindLoadingScreen(type));
	}

	private IEnumerator LoadBehindLoadingScreen(SceneType type)
	{
		// Waits for the loading scene to be shown before the target starts loading.
		yield return null;

		async = Application.LoadLevelAsync(type.ToString());
		yield return async;
		async = null;
	}
}
