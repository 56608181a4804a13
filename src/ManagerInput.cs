/*
 * Turns left mouse or touch input into pointer messages for 2D colliders, maps the Escape key to
 * scene changes, and routes on-screen button presses to scene loads or screen controllers. Awake
 * keeps one persistent instance, which callers reach through Instance. Update raycasts the pointer
 * on the frames the button goes down, is held and is released, and sends CustomMouse messages to
 * whatever transform is hit; a receiver only defines the handlers it needs. PressButton switches
 * on a ButtonType and either changes scene through ManagerScene or finds a named scene object and
 * calls its controller, keeping one flag between calls that decides where Revision_Back leads.
 */
using UnityEngine;

public class ManagerInput : MonoBehaviour {

	/////////////////////////////////////////////////////////////
	// Attributes and properties
	/////////////////////////////////////////////////////////////

	public const int MOUSE_LEFT = 0;
	/// <summary>
	/// Set by the first Awake and never cleared here, so callers such as button scripts can call
	/// PressButton without holding a reference.
	/// </summary>
	public static ManagerInput Instance { get; private set; }

	/// <summary>
	/// Values run consecutively from 0 to 53, so TOTAL equals the number of real buttons;
	/// PopupMessage_Yes, PopupMessage_No, PopupMessage_Ok and TOTAL have no case in PressButton and
	/// reach its throw.
	/// </summary>
	public enum ButtonType{
		MainMenu_ButtonGame = 0,
		MainMenu_ButtonRevisionControl = 1,
		MainMenu_ButtonBikeManual = 2,
		MainMenu_FuelConsume = 3,
		UpdateKm_Ok = 4,
		FuelConsumption_Ok = 5,
		FuelConsumption_ClearFields = 6,
		Manual_Index = 7,
		Manual_Home = 8,
		FuelConsumption_FuelConsumption = 9,
		FuelConsumption_Historic = 10,
		FuelConsumption_Home = 11,
		FuelConsumption_Calculate2 = 12,
		LevelSelect_Level01 = 13,
		LevelSelect_Level02 = 14,
		LevelSelect_Level03 = 15,
		LevelSelect_Level04 = 16,
		LevelSelect_Level05 = 17,
		LevelSelect_Back = 18,
		FuelConsumption_ChooseAlcohol = 19,
		FuelConsumption_ChooseGas = 20,
		Tutorial_ArrowRight = 21,
		Tutorial_ArrowLeft = 22,
		Tutorial_Play = 23,
		Tutorial_Back = 24,
		Revision_Ok = 25,
		Revision_Home = 26,
		Revision_EditPedometer = 27,
		Revision_MarkBrake = 28,
		Revision_MarkOilChange = 29,
		Revision_MarkTires = 30,
		Revision_MarkChainLub = 31,
		Revision_Manual = 32,
		Revision_Back = 33,
		FuelConsumption_Information = 34,
		FuelConsumption_InformationOK = 35,
		Revision_ManualBrake = 36,
		Revision_ManualOil = 37,
		Revision_ManualTires = 38,
		Revision_ManualChainLub = 39,
		FuelConsumption_Skip = 40,
		MainMenu_Mute = 41,
		VideoAds_Menu = 42,
		LevelSelect_Tutorial = 43,
		PopupMessage_Yes = 44,
		PopupMessage_No = 45,
		PopupMessage_Ok = 46,
		Ranking_Back = 47,
		FuelConsumption_RegisterRefuel = 48,
		FuelConsumption_Back = 49,
		FuelConsumption_ResultOk = 50,
		MainMenu_Site = 51,
		MainMenu_WatchVideo = 52,
		Manual_BackToRevision = 53,

		// Do not touch, put all before it.
		TOTAL = 54
	};

	/// <summary>
	/// target is the transform currently under a held pointer and gets Enter, Pressed and Leave
	/// messages; targetClick is the transform pressed on the down frame and is kept only while the
	/// pointer never leaves it, which is what makes a release count as a click.
	/// </summary>
	private Transform target, targetClick;

	/////////////////////////////////////////////////////////////
	// Unity Events
	/////////////////////////////////////////////////////////////

	private bool backToMainMenu = true;

	void Awake () {
		// The first instance is kept; a copy in a scene loaded again removes itself.
		if (Instance != null && Instance != this) { Destroy(this); return; }
		Instance = this;
		// Keeps the input handler alive across ChangeScene calls, so press tracking and Escape
		// handling work in every scene without being placed again.
		DontDestroyOnLoad(this);
	}
	
	void Start () {
				
	}
	
	void Update () {
		// The branches are exclusive, so on the press frame only CustomMouseDown is sent and
		// CustomMousePressed starts on the next held frame.
		if (Input.GetMouseButtonDown(MOUSE_LEFT))
		{
			Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// A zero direction makes the raycast test only the point under the pointer, returning
			// the collider there or a hit with a null collider.
			RaycastHit2D hit = Physics2D.Raycast(new Vector2(mousePos.x, mousePos.y), Vector2.zero);			
	
			if (hit.collider != null)
			{
				// Both fields start on the same transform, so a release over it with no movement
				// in between becomes a click.
				targetClick = target = hit.transform;
				target.SendMessage("CustomMouseDown", mousePos, SendMessageOptions.DontRequireReceiver);					
			}
		}	
		else if (Input.GetMouseButton(MOUSE_LEFT))
		{
			Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			RaycastHit2D hit = Physics2D.Raycast(new Vector2(mousePos.x, mousePos.y), Vector2.zero);
			
			if (hit.collider != null)
			{			
				if (target)
				{
					// Same transform as last frame means the pointer stayed on it; this is sent
					// every held frame, not once.
					if (target == hit.transform)
						target.SendMessage("CustomMousePressed", mousePos, SendMessageOptions.DontRequireReceiver);					
					else
					{
						target.SendMessage("CustomMouseLeave", mousePos, SendMessageOptions.DontRequireReceiver);						
						target = hit.transform;												
						// Sliding onto another collider cancels the click, so pressing A, dragging
						// to B and releasing over B gives B a CustomMouseUp but no
						// CustomMouseClick.
						targetClick = null;
						target.SendMessage("CustomMouseEnter", mousePos, SendMessageOptions.DontRequireReceiver);						
					}
				}
				else					
				{
					// Reached when the press started over empty space and the pointer later slides
					// onto a collider; targetClick stays null, so this drag can never produce a
					// click.
					target = hit.transform;
					target.SendMessage("CustomMouseEnter", mousePos, SendMessageOptions.DontRequireReceiver);						
				}
			}
			else					
			{	
				if (target)
				{
					target.SendMessage("CustomMouseLeave", mousePos, SendMessageOptions.DontRequireReceiver);				
					target = null;					
				}			

				// Leaving every collider also cancels the click, even if the pointer comes back to
				// the pressed object before release.
				targetClick = null;
			}
		}
		else if (Input.GetMouseButtonUp(MOUSE_LEFT))
		{
			Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			RaycastHit2D hit = Physics2D.Raycast(new Vector2(mousePos.x, mousePos.y), Vector2.zero);			
			if (hit.collider != null)
			{			
				// CustomMouseUp goes to whatever is under the pointer at release, whether or not
				// it was the pressed object.
				hit.transform.SendMessage("CustomMouseUp", mousePos, SendMessageOptions.DontRequireReceiver);				
				// A click needs targetClick to have survived every held frame and to match the
				// transform released over, for example press and release on the same button with
				// no drag off it.
				if (targetClick && targetClick == hit.collider.transform)						
					hit.transform.SendMessage("CustomMouseClick", mousePos, SendMessageOptions.DontRequireReceiver);												
			}
			
			// Cleared even on a release over empty space, so the next press starts with no
			// leftover target.
			target = targetClick = null;
		}

		if (Input.GetKeyUp(KeyCode.Escape))
		{
			// Scenes not listed, such as MainMenu, ignore Escape, and Game is listed only to do
			// nothing; Tutorial returns to Level rather than to the menu.
			switch (Application.loadedLevelName)
			{
				case "BikeManual":
					ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.MainMenu);
				break;

				case "FuelConsumption":
					ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.MainMenu);
				break;
	
				case "Game":
				break;
	
				case "Level":
					ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.MainMenu);
				break;		

				case "Revision":
					ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.MainMenu);
				break;
								
				case "Tutorial":		
					ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.Level);
				break;						
			}
		}
	}


	/////////////////////////////////////////////////////////////
	// Public methods
	/////////////////////////////////////////////////////////////

	public void PressButton(ButtonType type)
	{
		switch(type)
		{
			// =======================================================
					case ButtonType.MainMenu_ButtonGame:
						// Goes to level selection, where each level button then checks its own
						// canStart flag.
						ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.Level);						
					break;

					case ButtonType.MainMenu_ButtonRevisionControl:
						// Entering Revision from the main menu resets the flag so Revision_Back
						// later leaves to the menu.
						backToMainMenu = true;
						ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.Revision);						
					break;
			
					case ButtonType.MainMenu_ButtonBikeManual:							
						// The manual scene opens at its index page; the Revision_Manual cases
						// below set other pages before the same scene change.
						Util.SetManualUrl(Util.UrlType.Index);
						ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.BikeManual);						
					break;
			
					case ButtonType.MainMenu_FuelConsume:
						ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.FuelConsumption);						
					break;

			// =======================================================
			
					case ButtonType.UpdateKm_Ok:
						ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.MainMenu);						
					break;

			// =======================================================
					case ButtonType.FuelConsumption_Ok:
						// GameObject.Find runs on every press, so each FuelConsumption case
						// depends on an object named ConfigFuelConsumption being present in the
						// loaded scene.
						GameObject.Find("ConfigFuelConsumption").GetComponent<ConfigFuelConsumption>().MakeConclusion();					
					break;

					case ButtonType.FuelConsumption_ClearFields:
						GameObject.Find("ConfigFuelConsumption").GetComponent<ConfigFuelConsumption>().ClearComparativeField();					
					break;

			// =======================================================

					case ButtonType.Manual_Home:
						ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.MainMenu);						
					break;
					
					case ButtonType.Manual_Index:
						GameObject.Find("ConfigBikeManual").GetComponent<ConfigBikeManual>().CreateNewWebview();						
					break;					

			// =======================================================
					case ButtonType.FuelConsumption_FuelConsumption:
						GameObject.Find("ConfigFuelConsumption").GetComponent<ConfigFuelConsumption>().ChangeToFuelConsumptionScreen();						
					break;

					case ButtonType.FuelConsumption_Historic:
						GameObject.Find("ConfigFuelConsumption").GetComponent<ConfigFuelConsumption>().ShowScreen(ConfigFuelConsumption.ScreenConsumptionType.AlcoholOrGas);
					break;

					case ButtonType.FuelConsumption_Home:
						ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.MainMenu);						
					break;

					case ButtonType.FuelConsumption_Calculate2:   
                    	GameObject.Find("ConfigFuelConsumption").GetComponent<ConfigFuelConsumption>().ChangeToResultRefuelScreen();
					break;

			// =======================================================

					case ButtonType.LevelSelect_Level01:		
						// When canStart is false the press does nothing, not even the sound.
						if (GameObject.Find("ButtonLevel01").GetComponent<ConfigButtonLevel>().canStart)
						{
							// Level 1 goes through the Tutorial scene, and this flag records that
							// the tutorial was reached by playing rather than by
							// LevelSelect_Tutorial, which sets it true.
							Util.hasClickedButtonTutorial = false;
                            // The chosen level is stored in PlayerPrefs under "level", so
                            // Tutorial_Play and the Game scene read it after the scene change.
                            PlayerPrefs.SetInt("level", 1);
							ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.Tutorial);		
							ManagerAudio.Instance.PlaySound(ManagerAudio.SoundEffectType.ClickPlay);
							// Each level reports a screen name to Analytics after the scene change
							// and sound are requested.
							Analytics.changeScreen("Fase01");
						}
					break;

					case ButtonType.LevelSelect_Level02:						
						if (GameObject.Find("ButtonLevel02").GetComponent<ConfigButtonLevel>().canStart)
						{
                            PlayerPrefs.SetInt("level", 2);
							// Levels 2 to 5 skip the tutorial and load Game through the loading
							// variant of the scene change.
							ManagerScene.Instance.ChangeSceneWithLoading(ManagerScene.SceneType.Game);
							ManagerAudio.Instance.PlaySound(ManagerAudio.SoundEffectType.ClickPlay);
							Analytics.changeScreen("Fase02");
						}
					break;

					case ButtonType.LevelSelect_Level03:				
						if (GameObject.Find("ButtonLevel03").GetComponent<ConfigButtonLevel>().canStart)
						{
							PlayerPrefs.SetInt("level", 3);
							ManagerScene.Instance.ChangeSceneWithLoading(ManagerScene.SceneType.Game);
							ManagerAudio.Instance.PlaySound(ManagerAudio.SoundEffectType.ClickPlay);
							Analytics.changeScreen("Fase03");
						}
					break;

					case ButtonType.LevelSelect_Level04:						
						if (GameObject.Find("ButtonLevel04").GetComponent<ConfigButtonLevel>().canStart)
						{
							PlayerPrefs.SetInt("level", 4);
							ManagerScene.Instance.ChangeSceneWithLoading(ManagerScene.SceneType.Game);
							ManagerAudio.Instance.PlaySound(ManagerAudio.SoundEffectType.ClickPlay);
							Analytics.changeScreen("Fase04");
						}
					break;

					case ButtonType.LevelSelect_Level05:						
						if (GameObject.Find("ButtonLevel05").GetComponent<ConfigButtonLevel>().canStart)
						{
							PlayerPrefs.SetInt("level", 5);
							ManagerScene.Instance.ChangeSceneWithLoading(ManagerScene.SceneType.Game);
							ManagerAudio.Instance.PlaySound(ManagerAudio.SoundEffectType.ClickPlay);
							Analytics.changeScreen("Fase05");
						}

					break;

					case ButtonType.LevelSelect_Back:
						ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.MainMenu);
					break;

					case ButtonType.FuelConsumption_ChooseAlcohol:
					{
						// Unlike the other FuelConsumption cases, the two fuel choice cases check
						// that the object exists, and without it the press is ignored.
						GameObject fuelConsumption = GameObject.Find("ConfigFuelConsumption");
						if (fuelConsumption != null)
							fuelConsumption.GetComponent<ConfigFuelConsumption>().SetAlcoholOrGas(true);
					}
					break;

					case ButtonType.FuelConsumption_ChooseGas:
					{
						GameObject fuelConsumption = GameObject.Find("ConfigFuelConsumption");
						if (fuelConsumption != null)
							fuelConsumption.GetComponent<ConfigFuelConsumption>().SetAlcoholOrGas(false);
					}
					break;
			// =======================================================
					case ButtonType.Tutorial_ArrowLeft:							
						GameObject.Find("ConfigTutorial").GetComponent<ConfigTutorial>().ShowPreviousTutorial();						
					break;

					case ButtonType.Tutorial_ArrowRight:							
						GameObject.Find("ConfigTutorial").GetComponent<ConfigTutorial>().ShowNextTutorial();						
					break;

					case ButtonType.Tutorial_Back:						
						ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.Level);		
					break;

					case ButtonType.Tutorial_Play:						
						// Loads Game for whatever level was last stored under "level", normally 1
						// after coming from LevelSelect_Level01.
						ManagerScene.Instance.ChangeSceneWithLoading(ManagerScene.SceneType.Game);
						ManagerAudio.Instance.PlaySound(ManagerAudio.SoundEffectType.ClickPlay);
					break;

			// =======================================================
					case ButtonType.Revision_Ok:							
						GameObject.Find("ConfigRevision").GetComponent<ConfigRevision>().ChangeToSecondScreen();						
					break;

					case ButtonType.Revision_Home:						
						ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.MainMenu);						
					break;

					case ButtonType.Revision_EditPedometer:						
						// Clearing the flag makes Revision_Back return to the second screen
						// instead of leaving the scene; for example MainMenu_ButtonRevisionControl
						// sets true, Revision_EditPedometer sets false, and Revision_Back then
						// calls ShowSecondScreen.
						backToMainMenu = false;
						GameObject.Find("ConfigRevision").GetComponent<ConfigRevision>().ChangeToFirstScreen();						
					break;

					case ButtonType.Revision_MarkBrake:						
						GameObject.Find("ConfigRevision").GetComponent<ConfigRevision>().MarkRevisionDoneBrake();						
					break;

					case ButtonType.Revision_MarkOilChange:						
						GameObject.Find("ConfigRevision").GetComponent<ConfigRevision>().MarkRevisionDoneOilChange();						
					break;

					case ButtonType.Revision_MarkTires:						
						GameObject.Find("ConfigRevision").GetComponent<ConfigRevision>().MarkRevisionDoneTires();						
					break;

					case ButtonType.Revision_MarkChainLub:						
						GameObject.Find("ConfigRevision").GetComponent<ConfigRevision>().MarkRevisionDoneChainLub();						
					break;

					case ButtonType.Revision_Manual:						
						ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.BikeManual);						
					break;

					case ButtonType.Revision_Back:
						// The flag outlives scene changes because this component persists, so its
						// value comes from the last of the two setters that ran.
						if (backToMainMenu)
							ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.MainMenu);
						else
							GameObject.Find("ConfigRevision").GetComponent<ConfigRevision>().ShowSecondScreen();
					break;
			// =======================================================
					case ButtonType.FuelConsumption_Information:
						GameObject.Find("ConfigFuelConsumption").GetComponent<ConfigFuelConsumption>().ShowScreen(ConfigFuelConsumption.ScreenConsumptionType.Information);
					break;

					case ButtonType.FuelConsumption_InformationOK:
						GameObject.Find("ConfigFuelConsumption").GetComponent<ConfigFuelConsumption>().ShowScreen(ConfigFuelConsumption.ScreenConsumptionType.Main);
					break;


			// =======================================================

					case ButtonType.Revision_ManualBrake:
						// Each Revision_Manual case picks the manual page for that service before
						// loading BikeManual.
						Util.SetManualUrl(Util.UrlType.Brake);
						ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.BikeManual );						
					break;
			

					case ButtonType.Revision_ManualOil:
						Util.SetManualUrl(Util.UrlType.Oil);
						ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.BikeManual );						
					break;
			

					case ButtonType.Revision_ManualTires:
						Util.SetManualUrl(Util.UrlType.Tires);
						ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.BikeManual );						
					break;
			

					case ButtonType.Revision_ManualChainLub:
						Util.SetManualUrl(Util.UrlType.ChainLub);
						ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.BikeManual );						
					break;

					case ButtonType.FuelConsumption_Skip:
						GameObject.Find("ConfigFuelConsumption").GetComponent<ConfigFuelConsumption>().SkipToSecondScreen();						
					break;
			// =======================================================

					case ButtonType.MainMenu_Mute:
					// Handled with no action, which keeps this button from reaching the default
					// throw.
					break;
			
					case ButtonType.VideoAds_Menu:
						ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.MainMenu);
					break;
			
					case ButtonType.LevelSelect_Tutorial:
						Util.hasClickedButtonTutorial = true;
						ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.Tutorial);
					break;

					case ButtonType.Ranking_Back:
						// Outside the Game scene this press has no effect.
						if (Application.loadedLevelName == "Game")
						{
							// Restores the end-of-game state hidden while the ranking was shown:
							// character and final panel back on, every ConfigRanking object
							// destroyed, the level object reactivated.
							GameManager.personagem.gameObject.SetActive(true);
							GameManager.finalPanel.SetActive(true);

							foreach (ConfigRanking obj in FindObjectsOfType<ConfigRanking>())
								Destroy(obj.gameObject);

							LevelManager.LevelGameObj.SetActive(true);
							// Puts the main camera back to perspective with far clip 79 and depth
							// -1.
							Camera.main.orthographic = false;
							Camera.main.farClipPlane = 79;
							Camera.main.depth = -1;
						}
					break;

					// =======================================================

					case ButtonType.FuelConsumption_RegisterRefuel:
						GameObject.Find("ConfigFuelConsumption").GetComponent<ConfigFuelConsumption>().ChangeToRegisteRefuelScreen();
					break;
					
					case ButtonType.FuelConsumption_Back:
						GameObject.Find("ConfigFuelConsumption").GetComponent<ConfigFuelConsumption>().ButtonBack();
					break;

					case ButtonType.FuelConsumption_ResultOk:
						GameObject.Find("ConfigFuelConsumption").GetComponent<ConfigFuelConsumption>().ShowScreen(ConfigFuelConsumption.ScreenConsumptionType.Historic);
					break;

					case ButtonType.MainMenu_Site:
						// Opens the external site in the platform browser; the current scene stays
						// loaded.
						Application.OpenURL("http://www.bike-site.example/");
					break;

					case ButtonType.MainMenu_WatchVideo:
					Util.ShowVideo();
					break;

					case ButtonType.Manual_BackToRevision:
						ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.Revision);						
					break;
// =====================

			default:
			// Object not recognized - throws exception
			throw new System.Exception("!!! ERROR !!! ManagerInput - Tipo de botão inexistente");
		}
	}
}
