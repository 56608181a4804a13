/*
 * Plays game levels through scene changes, touches, key presses and frame steps, with the physics
 * triggers sent by hand. GameTest builds the helpers. StartLevel fixes the random seed, loads the
 * game scene and touches the start screen. Thing and Hit fake a collision with an object on a
 * given layer by sending OnTriggerEnter2D straight to the rider. FinishLevel collects special
 * items, hits the finish and waits for the score screen, and the tests then read the game's static
 * state, PlayerPrefs and labels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A level played as a person would: started by touch, triggers sent as the physics would.</summary>
public abstract class GameTest : AppTest
{
	/// <summary>
	/// The server URL is handed to AppTest; RankingTests passes the address of a real local server
	/// in its place.
	/// </summary>
	protected GameTest(string serverUrl = "http://127.0.0.1:9") : base(serverUrl) { }

	protected static void StartLevel(int level)
	{
		// A fixed seed makes the level's random placement repeat from run to run, so that
		// positions such as the obstacle layout can be asserted.
		Random.seed = 3;
		PlayerPrefs.SetInt("level", level);
		ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.Game);
		Host.Frame();
		// Two frames run before TouchStart is clicked, giving the scene change time to finish and
		// the game scene to build its objects.
		Host.Frame();
		Click("TouchStart");
		Host.Frame();
	}

	protected static GameObject Thing(int layer, string sprite = null, float y = 0)
	{
		// The object is named after its layer; the collision handling in the game is expected to
		// tell objects apart by layer alone, with layer 17 also carrying an ItemEspecial
		// component.
		GameObject thing = new GameObject("Layer" + layer) { layer = layer };
		thing.transform.localPosition = new Vector3(0, y, 0);
		thing.AddComponent<CircleCollider2D>();
		thing.AddComponent<Animation>();
		if (sprite != null) FirstScene.Child(sprite, thing).AddComponent<SpriteRenderer>();
		if (layer == 17) thing.AddComponent<ItemEspecial>();
		return thing;
	}

	protected static GameObject Hit(GameObject thing)
	{
		// No physics runs, so the collision is faked: the rider receives OnTriggerEnter2D directly
		// with the thing's collider.
		GameObject.Find("Personagem").SendMessage("OnTriggerEnter2D", thing.GetComponent<Collider2D>());
		return thing;
	}

	protected static void Seconds(float seconds)
	{
		// The time is stepped in frames of 0.05 s until their sum reaches the given seconds, so
		// Time and anything timed by Invoke or WaitForSeconds advance as in play.
		for (float t = 0; t < seconds; t += 0.05f) Host.Frame(0.05f);
	}

	protected static void FinishLevel(int specialItems)
	{
		// Each layer 17 hit counts one special item and the layer 19 hit ends the level; the 1.1 s
		// wait lets the score screen appear before the caller asserts on it.
		for (int i = 0; i < specialItems; i++) Hit(Thing(17, "sp_itemEspecial"));
		Hit(Thing(19));
		Seconds(1.1f);
	}
}

public class GameTests : GameTest
{
	[Fact]
	public void RidingALevelFromTheTouchToTheScoreScreen()
	{
		StartLevel(1);
		Assert.Equal(1, GameManager.gameState);
		Assert.Null(GameObject.Find("TouchStart"));
		Assert.Contains("BikeMotorLoop", Played());
		Transform rider = GameObject.Find("Personagem").transform, moto = GameObject.Find("Moto").transform;
		Seconds(0.5f);
		// After the boost is released the speed is 14, and 14 × 0.5 s gives the expected x of 7.
		Assert.Equal(7f, rider.localPosition.x, 0);
		Assert.Equal(40f, GameObject.Find("Background").transform.position.x);
		Assert.Equal(7, Find<SpriteRenderer>("Skate").sortingOrder);
		Transform obstacles = GameObject.Find("Obstaculos").transform;
		Assert.Equal(-1.8f, obstacles.localPosition.y);
		Assert.False(obstacles.FindChild("obstaculo").gameObject.activeSelf);
		Assert.Equal(2, obstacles.childCount);

		Host.KeyDown(KeyCode.W);
		Seconds(0.3f);
		Assert.Equal(0.7f, moto.position.y, 3);
		// A touch at 20% of the screen height steers down: the moto goes from 0.7 after W to -2.4,
		// and the animations Cima, Baixo, Baixo are expected in that order.
		Host.SetTouches(new Touch(new Vector2(500, 768 * 0.2f), TouchPhase.Moved));
		Host.Frame();
		Host.SetTouches(new Touch(new Vector2(500, 768 * 0.2f), TouchPhase.Stationary));
		Seconds(0.3f);
		Assert.Equal(-2.4f, moto.position.y, 3);
		Assert.Equal(new[] { "Cima", "Baixo", "Baixo" }, rider.GetComponent<Animation>().played);

		GameObject boost = GameObject.Find("bt_Boost_Ok");
		boost.SendMessage("OnPress", true);
		// The boost lasts only while it is pressed: 19 while OnPress(true) holds, and back to 14
		// when it is released.
		Assert.Equal(19f, PlayerAcceleration.velocidade);
		boost.SendMessage("OnPress", false);
		Assert.Equal(14f, PlayerAcceleration.velocidade);

		GameObject item = Hit(Thing(16, "sp_item"));
		Assert.Equal(10, GameManager.score);
		Assert.False(item.GetComponent<CircleCollider2D>().enabled);
		// A layer 8 thing at the obstacle row's height (-1.8) triggers the Skate2 warning
		// animation.
		Hit(Thing(8, null, -1.8f));
		Assert.Equal(new[] { "Skate-alerta" }, GameObject.Find("Skate2").GetComponent<Animation>().played);
		// A layer 12 hit resets the score from 10 to 0 and halves the speed to 7; after 1.3 s the
		// speed is back to 14 and the red flash is off.
		Hit(Thing(12));
		Assert.Equal(0, GameManager.score);
		Assert.Equal(7f, PlayerAcceleration.velocidade);
		Seconds(1.3f);
		Assert.Equal(14f, PlayerAcceleration.velocidade);
		Assert.False(rider.FindChild("sp_red").gameObject.activeSelf);
		Assert.Contains("HitStone", Played());

		FinishLevel(10);
		Assert.True(Find<UI2DSprite>("sp_Check").enabled);
		Assert.Equal("10/10", Find<UILabel>("Itens-label").text);
		Assert.True(GameObject.Find("Capacete").transform.localPosition.x > 0);
		Assert.Equal(2, GameManager.gameState);
		int time = int.Parse(Find<UILabel>("stats_tempo").text);
		Assert.InRange(time, 95, 98);
		// The total is 1000 plus 10 per item plus 10 per second remaining; for example, a time of
		// 96 gives 1000 + 100 + 960 = 2060. That total also becomes Level1best, and level 2 is
		// unlocked.
		int total = 1000 + 10 * 10 + time * 10;
		Assert.Equal(total.ToString(), Find<UILabel>("stats_total").text);
		Assert.Equal(total, PlayerPrefs.GetInt("Level1best"));
		Assert.Equal(1, PlayerPrefs.GetInt("level2livre"));
		Assert.Equal("VOCÊ PEGOU O NÚMERO DE ITENS NECESSÁRIO", Find<UILabel>("TextoFinal2").text);
		Assert.Equal(string.Empty, Find<UILabel>("LabelName").text);
	}

	[Fact]
	public void ALevelEndedWithTooFewItemsKeepsTheNextLockedAndTheBestScore()
	{
		// A stored best of 5000, above anything this run can score, must survive; with 3 items the
		// next level's levelNlivre flag stays 0.
		PlayerPrefs.SetInt("Level2best", 5000);
		StartLevel(2);
		FinishLevel(3);

		Assert.Equal(0, PlayerPrefs.GetInt("level3livre"));
		Assert.Equal(5000, PlayerPrefs.GetInt("Level2best"));
		Assert.Equal(Color.red, Find<UILabel>("stats_itens").color);
		Assert.False(Find<UI2DSprite>("sp_continuar-bg").enabled);
		Assert.Equal(96.8f, GameObject.Find("sp_Restart").transform.localPosition.x, 3);
	}

	[Fact]
	public void AScoreScreenWithoutTheItemSpriteAndTitleStillEndsTheLevel()
	{
		// The score screen is rebuilt without the item sprite and title objects, and the static
		// references are cleared, so the level end must cope with both missing.
		GameManager.itensSprite = null;
		GameManager.itensTextTitle = null;
		Host.AddScene("Game", () =>
		{
			Scenes.Game();
			Transform final = Object.FindObjectOfType<GameManager>().GameUI.transform.FindChild("Panel-Final");
			Object.Destroy(final.FindChild("Stats2").gameObject);
			Object.Destroy(final.FindChild("stats_itens-titulo").gameObject);
		});
		StartLevel(2);
		FinishLevel(3);

		Assert.Equal(2, GameManager.gameState);
		Assert.Equal(Color.red, Find<UILabel>("stats_itens").color);
	}

	[Fact]
	public void PauseAndResumeWithTheCountdown()
	{
		StartLevel(1);
		// Escape pauses: the game state becomes 2, the motor loop is paused and the rider's x
		// stays still through a full second of frames.
		Host.KeyUp(KeyCode.Escape);
		Host.Frame();
		Assert.Equal(2, GameManager.gameState);
		Assert.True(GameObject.Find("Panel-Pause") != null);
		AudioSource motor = ManagerAudio.Instance.Sources().Single(s => s.loop && s.clip.name == "BikeMotorLoop");
		Assert.True(motor.isPaused);
		float x = GameObject.Find("Personagem").transform.position.x;
		Seconds(1f);
		Assert.Equal(x, GameObject.Find("Personagem").transform.position.x);

		Click("bt_Continuar");
		// Frames of 0.5, 1 and 2 seconds make 0.5, 1.5 and 3.5 s since Continue; the countdown
		// shows 3, then 2, and play resumes with timeScale 1 and the countdown panel gone.
		Host.Frame(0.5f);
		Assert.Equal("3", Find<UILabel>("Countdown").text);
		Host.Frame(1f);
		Assert.Equal("2", Find<UILabel>("Countdown").text);
		Host.Frame(2f);
		Assert.Equal(1, GameManager.gameState);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(motor.isPlaying);
		Assert.Null(GameObject.Find("Panel-PauseCountdown"));
	}

	[Fact]
	public void APauseOnTheStartScreenResumesAtOnce()
	{
		PlayerPrefs.SetInt("level", 1);
		ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.Game);
		Host.Frame();
		// Pause and Continue before the start touch must leave the start screen as it was: state 0
		// and time still stopped at timeScale 0.
		Click("bt_Pause");
		Click("bt_Continuar");
		Host.Frame();

		Assert.Equal(0, GameManager.gameState);
		Assert.Null(GameObject.Find("Panel-Pause"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void TheEndButtonsShareGoOnShowAVideoRestartAndLeave()
	{
		StartLevel(4);
		// With all 10 items the video button is absent; with 0 items on level 5 the next-level
		// button is gone and the video button is offered.
		FinishLevel(10);
		Assert.Null(GameObject.Find("bt_Video"));
		Click("bt_Share");
		Seconds(0.5f);
		Assert.Equal(new[] { "FIZ " + Find<UILabel>("stats_total").text + " PONTOS NA FASE 4!" }, SocialShare.posts);

		Click("bt_ProximaFase");
		Host.Frame();
		Assert.Equal(5, GameManager.level);
		Click("TouchStart");
		FinishLevel(0);
		Assert.Null(GameObject.Find("bt_ProximaFase"));
		Click("bt_Video");
		Assert.Equal(1, VideoAds.videosShown);

		// Restart keeps level 5 and returns to the start screen in state 0 after one frame;
		// TouchStart is clicked only after a second frame.
		Click("sp_Restart");
		Host.Frame();
		Assert.Equal(0, GameManager.gameState);
		Assert.Equal(5, GameManager.level);
		Host.Frame();
		Click("TouchStart");
		FinishLevel(0);
		Click("sp_Menu");
		Host.Frame();
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
