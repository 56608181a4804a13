/*
 * Builds every scene except the first in code and registers each under the scene name that loads
 * it. Each builder creates GameObjects through FirstScene's helpers and fills in the component
 * fields that the scene's scripts read. These are the same fields a scene file would otherwise set
 * in the editor. Some parts, such as the game UI, the ranking and the cones, are made as prefabs
 * through Host.NewPrefab so they can be instantiated later. Objects that must start hidden are
 * switched off only after their children have been built.
 */
using System.Linq;
using UnityEngine;

/// <summary>What each scene file would hold, built in code; the first scene is FirstScene's.</summary>
public static class Scenes
{
	/// <summary>
	/// Pairs each scene name with the method that builds its contents; only these seven names can
	/// be loaded through this table.
	/// </summary>
	public static void Register()
	{
		Host.AddScene("Level", Level);
		Host.AddScene("Tutorial", Tutorial);
		Host.AddScene("Loading", Loading);
		Host.AddScene("Game", Game);
		Host.AddScene("FuelConsumption", FuelConsumption);
		Host.AddScene("Revision", Revision);
		Host.AddScene("BikeManual", BikeManual);
	}

	/// <summary>
	/// All objects go through FirstScene.Child. The parent defaults to none (a root object) and the
	/// local position defaults to the origin.
	/// </summary>
	static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0) { return FirstScene.Child(name, parent, x, y); }
	static T Add<T>(string name, GameObject parent = null) where T : Component { return Go(name, parent).AddComponent<T>(); }
	/// <summary>
	/// Names get a zero-based index, so Many("Page", 3) gives Page0, Page1 and Page2.
	/// </summary>
	static GameObject[] Many(string name, int count, GameObject parent = null)
	{
		return Enumerable.Range(0, count).Select(i => Go(name + i, parent)).ToArray();
	}

	static void Level()
	{
		FirstScene.MainCamera();
		for (int n = 1; n <= 5; n++)
		{
			// Button n gets level type Level01 + n - 1 and x = -6 + 2.5n, so the buttons run from
			// -3.5 for level 1 to 6.5 for level 5.
			GameObject button = FirstScene.Button("ButtonLevel0" + n, ManagerInput.ButtonType.LevelSelect_Level01 + n - 1, -6 + 2.5f * n, 0);
			ConfigButtonLevel config = button.AddComponent<ConfigButtonLevel>();
			config.levelNumber = n;
			config.lockpick = Go("Lock", button);
			config.spriteRenderer = button.GetComponent<SpriteRenderer>();
		}
		FirstScene.Button("ButtonTutorial", ManagerInput.ButtonType.LevelSelect_Tutorial, 0, -3);
		// A separate chooser for level 3 holds its lock sprite and its ChooseLevel button as
		// siblings.
		GameObject chooser = Go("Chooser3");
		Add<UI2DSprite>("sp_lock", chooser);
		Add<ChooseLevel>("bt_level", chooser).levelNumber = 3;
	}

	static void Tutorial()
	{
		FirstScene.MainCamera();
		ConfigTutorial config = Add<ConfigTutorial>("ConfigTutorial");
		config.pages = Many("Page", 3, config.gameObject);
		config.buttonPlay = FirstScene.Button("ButtonPlay", ManagerInput.ButtonType.Tutorial_Play, 4, -3);
		config.buttonBack = FirstScene.Button("ButtonBack", ManagerInput.ButtonType.Tutorial_Back, -4, -3);
	}

	static void Loading()
	{
		FirstScene.MainCamera();
		GameObject loading = Go("ConfigLoading");
		// Both loading components share one object, with four progress pieces and three dots as
		// its children.
		loading.AddComponent<ConfigLoading>().progressObjs = Many("Piece", 4, loading);
		loading.AddComponent<ConfigLoadingText>().dots = Many("Dot", 3, loading);
	}

	static UILabel Label(string name, GameObject parent) { return Add<UILabel>(name, parent); }

	public static void Game()
	{
		GameObject level = Go("Level");
		level.AddComponent<LevelManager>();
		// The finish object sits 60 units along x from the level root.
		Go("Chegada", level, 60, 0);
		GameObject moto = Go("Moto", level);
		GameObject rider = Go("Personagem", moto);
		rider.AddComponent<Animation>();
		rider.AddComponent<PlayerAcceleration>();
		rider.AddComponent<PlayerCollider>();
		Go("sp_red", rider).SetActive(false);
		moto.AddComponent<PlayerController>().personagem = rider;
		// Many names these Skate0 to Skate2; they are renamed Skate1 to Skate3, and each gets an
		// Animation.
		foreach (GameObject alert in Many("Skate", 3, level).Select((g, i) => { g.name = "Skate" + (i + 1); return g; }))
			alert.AddComponent<Animation>();
		Go("Background", level).AddComponent<Background>().intervalo = 40;
		// This single "Skate" is a separate object from the three numbered ones and carries the
		// SpriteRenderer and the Skate script.
		Add<SpriteRenderer>("Skate", level).gameObject.AddComponent<Skate>();
		GameObject spawner = Go("Obstaculos", level, 20, -1.5f);
		Go("obstaculo", spawner);
		// The five cones are made as root objects and then moved under their own prefab each, so
		// the spawner holds prefabs instead of scene objects.
		spawner.AddComponent<ObstaculoRandom>().obstaculos = Many("Cone", 5).Select(cone =>
		{
			GameObject prefab = Host.NewPrefab(cone.name);
			cone.transform.parent = prefab.transform;
			return prefab;
		}).ToArray();

		GameObject playerCamera = Go("PlayerCamera");
		Follow follow = playerCamera.AddComponent<Follow>();
		follow.target = rider.transform;
		// The camera rig follows the rider's transform, with its distanciaX set to 4.
		follow.distanciaX = 4;
		GameObject camera = Go("Camera", playerCamera);
		// The "MainCamera" tag is what Unity's Camera.main looks up, so the game camera is found
		// through that lookup.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<Animation>();

		GameObject manager = Go("GameManager");
		Add<AudioManager>("AudioManager", manager);
		manager.AddComponent<GameManager>().GameUI = GameUI();
	}

	/// <summary>
	/// Built as a prefab and handed to GameManager as GameUI instead of being placed in the scene
	/// directly.
	/// </summary>
	static GameObject GameUI()
	{
		GameObject ui = Host.NewPrefab("GameUI");
		GameObject hud = Go("Panel-HUD", ui);
		foreach (string name in new[] { "Score-label", "Itens-label", "Timer-label", "obj1_texto", "obj2_texto" }) Label(name, hud);
		foreach (string name in new[] { "obj1_item", "obj2_item", "sp_Check" }) Add<UI2DSprite>(name, hud);
		Go("Bandeira", hud, 200, 0);
		Go("Capacete", hud);
		Add<Boost>("bt_Boost_Ok", hud);
		Add<Pause>("bt_Pause", hud);
		GameObject start = Go("Panel-Start", hud);
		// The start touch area needs a BoxCollider alongside TouchStart to receive touches.
		Add<BoxCollider>("TouchStart", start).gameObject.AddComponent<TouchStart>();

		Add<Continuar>("bt_Continuar", Go("Panel-Pause", ui));
		GameObject countdown = Go("Panel-PauseCountdown", ui);
		countdown.AddComponent<ConfigPauseCountdown>().textMesh = Label("Countdown", countdown);

		GameObject final = Go("Panel-Final", ui);
		UI2DSprite record = Add<UI2DSprite>("sp_Recorde", final);
		foreach (string name in new[] { "stats_pontos", "stats_itens", "stats_tempo", "stats_total", "stats_itens-titulo", "TextoFinal", "TextoFinal2" }) Label(name, final);
		Add<UI2DSprite>("Stats2", final);
		GameObject next = Add<UI2DSprite>("sp_continuar-bg", final).gameObject;
		next.AddComponent<BoxCollider>();
		Label("sp_continuar-tx", final);
		// The next-level button is parented under the continue background, which carries the
		// collider.
		Add<ProximaFase>("bt_ProximaFase", next);
		GameObject video = Add<UI2DSprite>("sp_video-bg", final).gameObject;
		Label("sp_video-tx", final);
		Add<AssistirVideo>("bt_Video", video);
		Add<Reiniciar>("sp_Restart", final);
		Add<VoltarInicio>("sp_Menu", final);
		Add<ShareFacebook>("bt_Share", final).labelTotalText = final.transform.FindChild("stats_total").GetComponent<UILabel>();
		Add<GoToRanking>("bt_Ranking", final);

		ManagerGame game = Add<ManagerGame>("ManagerGame", ui);
		game.spriteNewRecord = record.gameObject;
		// The ranking prefab is built here and kept on ManagerGame for later use.
		game.prefabRanking = Ranking();

		game.popupInsertName = Go("Popup-InsertName", ui);
		ConfigInsertName insertName = game.popupInsertName.AddComponent<ConfigInsertName>();
		insertName.labelName = Label("LabelName", game.popupInsertName);
		Label("LabelLog", game.popupInsertName);
		// The OK button scales the whole name popup, and the popup is hidden once its children
		// exist.
		Add<PopupNewRecordOKButton>("bt_NameOk", game.popupInsertName).objectToScale = game.popupInsertName;
		game.popupInsertName.SetActive(false);

		game.popupMessageOk = Add<PopupMessage>("Popup-Ok", ui);
		game.popupMessageOk.labelMessage = Label("Message", game.popupMessageOk.gameObject);
		PopupMessageButton ok = Add<PopupMessageButton>("bt_PopupOk", game.popupMessageOk.gameObject);
		ok.gameObject.AddComponent<BoxCollider2D>();
		// The 2D collider sits at z = -1 and y = -3 inside the popup, with its button type and
		// owning popup set directly.
		ok.transform.localPosition = new Vector3(0, -3, -1);
		ok.type = ManagerInput.ButtonType.PopupMessage_Ok;
		ok.scriptPopup = game.popupMessageOk;
		// The NGUI OK button scales the 2D OK button's object, not the popup.
		Add<PopupMessageOKButton>("bt_NguiOk", game.popupMessageOk.gameObject).objectToScale = ok.gameObject;
		game.popupMessageOk.gameObject.SetActive(false);

		game.popupWaitingServer = Go("Popup-Waiting", ui);
		Add<PopupWaitingServerButton>("bt_Cancel", game.popupWaitingServer).objectToScale = game.popupWaitingServer;
		game.popupWaitingServer.SetActive(false);
		return ui;
	}

	static GameObject Ranking()
	{
		GameObject prefab = Host.NewPrefab("Ranking");
		ConfigRanking ranking = prefab.AddComponent<ConfigRanking>();
		ranking.textLog = Add<TextMesh>("TextLog", prefab);
		ranking.textPlayerScore = Add<TextMesh>("TextPlayerScore", prefab);
		ranking.textTitle = Add<TextMesh>("TextTitle", prefab);
		// The title holds the fixed "RANKING FASE " prefix that is set here.
		ranking.textTitle.text = "RANKING FASE ";
		ranking.textTryAgain = Add<TextMesh>("TextTryAgain", prefab);
		ranking.textTryAgain.gameObject.SetActive(false);
		return prefab;
	}

	static TextMesh Text(string name, GameObject parent) { return Add<TextMesh>(name, parent); }

	static void FuelConsumption()
	{
		// Screens nest: every screen except information is a child of screenMain, so hiding
		// screenMain hides all of them.
		FirstScene.MainCamera();
		ConfigFuelConsumption c = Add<ConfigFuelConsumption>("ConfigFuelConsumption");
		GameObject go = c.gameObject;
		c.screenInformation = Go("ScreenInformation", go);
		c.screenMain = Go("ScreenMain", go);
		c.screenAlcoholOrGas = Go("ScreenAlcoholOrGas", c.screenMain);
		c.screenRegisterRefuel = Go("ScreenRegisterRefuel", c.screenMain);
		c.screenResultRefuel = Go("ScreenResultRefuel", c.screenMain);
		c.screenHistoric = Go("ScreenHistoric", c.screenMain);
		c.screenWelcome = Go("ScreenWelcome", c.screenMain);
		c.sealApprovalAlcohol = Go("SealAlcohol", c.screenAlcoholOrGas);
		c.sealApprovalGas = Go("SealGas", c.screenAlcoholOrGas);
		c.textLogFirst = Text("TextLogFirst", c.screenAlcoholOrGas);
		c.textPriceAlcohol = Text("PriceAlcohol", c.screenAlcoholOrGas);
		c.textPriceGas = Text("PriceGas", c.screenAlcoholOrGas);
		c.textDate = Text("Date", c.screenRegisterRefuel);
		c.textPedometerActual = Text("Pedometer", c.screenRegisterRefuel);
		c.textLiters = Text("Liters", c.screenRegisterRefuel);
		c.textLogSecond = Text("TextLogSecond", c.screenRegisterRefuel);
		c.spriteAlcohol = Add<SpriteRenderer>("Alcohol", c.screenRegisterRefuel);
		c.spriteGas = Add<SpriteRenderer>("Gas", c.screenRegisterRefuel);
		// Empty sprites fill the sprite fields so that swapping between them has non-null values.
		c.tankUnitFull = new Sprite();
		c.tankUnitEmpty = new Sprite();
		c.alcoholChoose = new Sprite();
		c.alcoholNotChoose = new Sprite();
		c.gasChoose = new Sprite();
		c.gasNotChoose = new Sprite();
		// Creates AMOUNT_TANK_DIVISIONS tank buttons with 1-based UnitNumber values, placed at x =
		// i - 3 (the first at -3), each with a 2D collider. Only their SpriteRenderers are kept in
		// tankFuelActual.
		c.tankFuelActual = Many("Tank", ConfigFuelConsumption.AMOUNT_TANK_DIVISIONS, c.screenRegisterRefuel).Select((tank, i) =>
		{
			ButtonTankFuel button = tank.AddComponent<ButtonTankFuel>();
			button.UnitNumber = i + 1;
			button.configFuelConsumption = c;
			tank.AddComponent<BoxCollider2D>();
			tank.transform.localPosition = new Vector3(i - 3, -3, 0);
			return tank.AddComponent<SpriteRenderer>();
		}).ToArray();
		c.textConsumptionActual = Text("Consumption", c.screenResultRefuel).gameObject.AddComponent<ConfigText>();
		c.textDescription = Text("Description", c.screenResultRefuel).gameObject.AddComponent<ConfigText>();
		// Both result texts get maxSizeX 3.
		c.textDescription.maxSizeX = 3;
		c.textConsumptionActual.maxSizeX = 3;
		ConfigHistoric historic = c.screenHistoric.AddComponent<ConfigHistoric>();
		historic.spriteButtonClose = new Sprite();
		Go("HistoricTitle", c.screenHistoric);
		// The information screen starts hidden; the others start active.
		c.screenInformation.SetActive(false);
	}

	static void Revision()
	{
		FirstScene.MainCamera();
		ConfigRevision config = Add<ConfigRevision>("ConfigRevision");
		config.screenFirst = Go("ScreenFirst", config.gameObject);
		config.screenSecond = Go("ScreenSecond", config.gameObject);
		config.textPedometer = Text("Pedometer", config.screenFirst);
		config.textLog = Text("TextLog", config.screenFirst);
		// The order Brake, Oil, Tires, Chain sets the indexes that the tests read from
		// textRevisions.
		config.textRevisions = new[] { "Brake", "Oil", "Tires", "Chain" }.Select(n => Text(n, config.screenSecond)).ToArray();
	}

	static void BikeManual()
	{
		FirstScene.MainCamera();
		ConfigBikeManual config = Add<ConfigBikeManual>("ConfigBikeManual");
		// The web view is a root object, not a child of ConfigBikeManual.
		config.scriptWebview = Add<UniWebView>("WebView");
		config.buttonIndex = FirstScene.Button("ButtonIndex", ManagerInput.ButtonType.Manual_Index, -5, 0);
		// The back-to-revision button is a separate button from the index, placed 2 units lower at
		// the same x.
		config.buttonBackRevision = FirstScene.Button("ButtonBackRevision", ManagerInput.ButtonType.Manual_BackToRevision, -5, -2);
	}
}
