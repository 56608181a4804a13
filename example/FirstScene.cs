// The host's part of the start: what the first scene file would hold, built in code. Unity is not
// here, so this builds the managers kept across scenes and the main menu, for the example and the tests.
using UnityEngine;

public static class FirstScene
{
	public static readonly string[] SoundNames = System.Enum.GetNames(typeof(ManagerAudio.SoundEffectType));

	/// <summary>Builds the managers, registers the main menu and loads it.</summary>
	public static GameObject Start(string serverUrl = "http://127.0.0.1:8080")
	{
		GameObject managers = null;
		Host.AddScene("MainMenu", BuildMainMenu);
		Host.BuildScene(() =>
		{
			managers = new GameObject("Managers");
			managers.AddComponent<ManagerScene>();
			ManagerAudio audio = managers.AddComponent<ManagerAudio>();
			audio.soundEffects = System.Array.ConvertAll(SoundNames, n => new AudioClip(n));
			audio.musics = new[] { new AudioClip("MusicGame") };
			managers.AddComponent<ManagerStorage>();
			managers.AddComponent<ManagerServer>().serverUrl = serverUrl;
			managers.AddComponent<ManagerInput>();
		});
		Host.LoadScene("MainMenu");
		return managers;
	}

	public static Camera MainCamera()
	{
		GameObject go = new GameObject("Main Camera") { tag = "MainCamera" };
		go.transform.position = new Vector3(0, 0, -10);
		return go.AddComponent<Camera>();
	}

	public static GameObject Child(string name, GameObject parent, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>A sprite button with a 2D collider, routed by ManagerInput.</summary>
	public static GameObject Button(string name, ManagerInput.ButtonType type, float x, float y)
	{
		GameObject go = Child(name, null, x, y);
		go.AddComponent<BoxCollider2D>().size = new Vector2(2, 1);
		go.AddComponent<SpriteRenderer>().sprite = new Sprite();
		go.AddComponent<ButtonGeneric>().type = type;
		go.AddComponent<ButtonSound>().soundType = ManagerAudio.SoundEffectType.Click;
		ButtonBehaviourSpriteScaleUp scale = go.AddComponent<ButtonBehaviourSpriteScaleUp>();
		scale.objectToScale = go;
		return go;
	}

	public static void BuildMainMenu()
	{
		MainCamera();
		GameObject menu = Child("ConfigMainMenu", null);
		ConfigMainMenu config = menu.AddComponent<ConfigMainMenu>();
		config.warning = Child("Warning", menu, 0, 3.5f);
		config.textWarning = Child("TextWarning", config.warning, 0, 0).AddComponent<TextMesh>();
		config.iconWarning = Child("IconWarning", config.warning, -0.5f, 0);
		config.warning.SetActive(false);

		Button("ButtonGame", ManagerInput.ButtonType.MainMenu_ButtonGame, -3, 1);
		Button("ButtonRevisionControl", ManagerInput.ButtonType.MainMenu_ButtonRevisionControl, 0, 1);
		Button("ButtonBikeManual", ManagerInput.ButtonType.MainMenu_ButtonBikeManual, 3, 1);
		Button("ButtonFuelConsume", ManagerInput.ButtonType.MainMenu_FuelConsume, -3, -1);
		Button("ButtonSite", ManagerInput.ButtonType.MainMenu_Site, 0, -1);
		Button("ButtonWatchVideo", ManagerInput.ButtonType.MainMenu_WatchVideo, 3, -1);
		GameObject mute = Button("ButtonMute", ManagerInput.ButtonType.MainMenu_Mute, 5, -3);
		ButtonMute buttonMute = mute.AddComponent<ButtonMute>();
		buttonMute.iconOn = Child("IconOn", mute);
		buttonMute.iconOff = Child("IconOff", mute);
	}

	/// <summary>The screen point over an object, for a touch.</summary>
	public static Vector2 ScreenPoint(string objectName)
	{
		return Camera.main.WorldToScreenPoint(GameObject.Find(objectName).transform.position);
	}
}
