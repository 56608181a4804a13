/*
 * Holds the match's shared state in statics that other scripts read and write: the game state,
 * score, items, timer and cached UI and scene references. Awake spawns the UI prefab and looks up
 * its widgets by name, and Start finds the scene objects, hides the panels and freezes time, so
 * these statics can be used only after both have run. Update runs the timer down, refreshes the
 * HUD labels and slides the helmet marker toward the flag. Pause, Resume, ResumeWithCountdown and
 * Final move gameState between 0 (start), 1 (playing) and 2 (paused or finished), and Final scores
 * the run, stores a best score and unlocks the next level.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

	public GameObject GameUI;

	//gameState 0:iniciar 1:jogando 2:em pause
	public static int gameState;

	/// <summary>
	/// The state saved by the last Pause; Resume and Continuar use it to tell a pause from the
	/// start screen (0) from a pause during play.
	/// </summary>
	public static int lastState;

	/// <summary>
	/// Read from PlayerPrefs in Awake; the level select and next level buttons write it there
	/// before loading the scene.
	/// </summary>
	public static int level;

	/// <summary>
	/// PlayerCollider raises it on pickups and lowers it on damage, and damage clamps it at zero.
	/// </summary>
	public static int score;

	public static int itens;

	/// <summary>
	/// Seconds left; Final adds 10 points for each whole second that remains.
	/// </summary>
	public static float timer=100;

	public static int itensScore = 10;

	public static PlayerAcceleration playerAcceleration;

	public static AudioManager audioManager;

	public static GameObject playerCamera;

	public static GameObject camera;
	
	public static Transform chegada;

	public static Transform personagem;

	public static GameObject HUDPanel;

	public static UILabel timerLabel;

	public static UILabel scoreLabel;

	public static UILabel itemLabel;

	public static Transform bandeiraHUD;

	public static Transform capaceteHUD;

	public static GameObject pausePanel;

	public static GameObject finalPanel;

	public static UI2DSprite obj1sprite;

	public static UI2DSprite obj2sprite;

	public static UILabel obj1texto;

	public static UILabel obj2texto;

	public static UILabel statsPontos;

	public static UILabel statsItens;

	public static UILabel statsTempo;

	public static UILabel statsTotal;

	public static UI2DSprite itensSprite;

	public static UILabel itensTextTitle;

	/// <summary>
	/// Start positions used to map the character's progress along the track onto the HUD helmet
	/// marker.
	/// </summary>
	float posInitialXHelmet;
	float posInitialXPlayer;

	/// <summary>
	/// True during the slowdown after a collision; Boost will not start while it is set.
	/// </summary>
	public static bool inDamageAnimation;

	public static GameObject panelCountdown;

	public static int totalScore;

	// Use this for initialization
	void Awake () {
		// Awake runs before the Start methods of scene objects, so PlayerAcceleration's speed
		// table and ObstaculoRandom's spawn chance can use this level.
		level = PlayerPrefs.GetInt("level");

		print("Iniciando level "+level);

		// The UI prefab is spawned first, and the name lookups below then search the active scene,
		// including the new instance.
		Instantiate(GameUI);

		audioManager = transform.FindChild("AudioManager").GetComponent<AudioManager>();

		HUDPanel = GameObject.Find("Panel-HUD");

		scoreLabel = GameObject.Find("Score-label").GetComponent<UILabel>();

		itemLabel = GameObject.Find("Itens-label").GetComponent<UILabel>();

		timerLabel = GameObject.Find("Timer-label").GetComponent<UILabel>();

		playerCamera = GameObject.Find("PlayerCamera");

		camera = playerCamera.transform.FindChild("Camera").gameObject;

		pausePanel = GameObject.Find("Panel-Pause");

		finalPanel = GameObject.Find("Panel-Final");

		obj1sprite = GameObject.Find("obj1_item").GetComponent<UI2DSprite>();

		obj2sprite = GameObject.Find("obj2_item").GetComponent<UI2DSprite>();

		obj1texto = GameObject.Find("obj1_texto").GetComponent<UILabel>();

		obj2texto = GameObject.Find("obj2_texto").GetComponent<UILabel>();

		statsPontos = GameObject.Find("stats_pontos").GetComponent<UILabel>();

		statsItens = GameObject.Find("stats_itens").GetComponent<UILabel>();

		statsTempo = GameObject.Find("stats_tempo").GetComponent<UILabel>();

		statsTotal = GameObject.Find("stats_total").GetComponent<UILabel>();

		panelCountdown = GameObject.Find("Panel-PauseCountdown");

		// These two widgets are optional; when they are missing the statics stay null and Final
		// skips recoloring them.
		if(GameObject.Find("Stats2") != null)
		{	
			itensSprite = GameObject.Find("Stats2").GetComponent<UI2DSprite>();
		}

		if(GameObject.Find("stats_itens-titulo") != null)
		{	
			itensTextTitle = GameObject.Find("stats_itens-titulo").GetComponent<UILabel>();
		}
	}

	void Start(){		

		chegada = GameObject.Find("Chegada").transform;

		personagem = GameObject.Find("Personagem").transform;

		bandeiraHUD = GameObject.Find("Bandeira").transform;

		capaceteHUD = GameObject.Find("Capacete").transform;

		playerAcceleration = personagem.GetComponent<PlayerAcceleration>();

		pausePanel.SetActive(false);

		finalPanel.SetActive(false);

		panelCountdown.SetActive(false);

		// Time stays frozen until TouchStart sets timeScale to 1, so nothing driven by deltaTime
		// moves before the first touch.
		Time.timeScale = 0;

		gameState = 0;

		score = 0;

		itens = 0;

		// Statics keep their values across scene reloads from Restart and the next level button,
		// so they are reset here.
		timer = 100;

		posInitialXHelmet = capaceteHUD.localPosition.x;
		posInitialXPlayer = personagem.position.x;


	}
	
	// Update is called once per frame
	void Update () {
	

		// Because it uses deltaTime, the timer stops while time is frozen; it also stops once it
		// is at or below 1, for example 1.2 minus a 0.3 second frame leaves 0.9.
		if(timer>1){
			timer -= 1 * Time.deltaTime;
		}

		scoreLabel.text = score.ToString("F0");
		itemLabel.text = itens.ToString()+"/"+itensScore;
		timerLabel.text = timer.ToString("F0");


		// Linear map: the helmet's HUD span times the distance travelled, divided by the track
		// length. For example, a track from 0 to 200 and a HUD span of 200 with the character at
		// 50 give 200 * 50 / 200 = 50.
		float helmetPos = (bandeiraHUD.localPosition.x-posInitialXHelmet)*(personagem.localPosition.x-posInitialXPlayer) /(chegada.position.x - posInitialXPlayer);

		// Adds the helmet's start position, so the marker moves from where it began.
		helmetPos += posInitialXHelmet;

		// Updates stop once the helmet reaches the flag's x.
		if(capaceteHUD.localPosition.x < bandeiraHUD.localPosition.x){
			capaceteHUD.localPosition = new Vector2(helmetPos,capaceteHUD.localPosition.y);
		}
	}

	/// <summary>
	/// Acts only in state 0 or 1, so calling it again while paused or after Final does nothing; the
	/// motor sound is paused only from state 1, the state in which TouchStart started it.
	/// </summary>
	public static void Pause(){
		print("JOGO PAUSADO! "+gameState);
		if(gameState == 1){
			Time.timeScale = 0;
			lastState = gameState;
			gameState = 2;
			ManagerAudio.Instance.PauseResumeMotorSound(true);
			pausePanel.SetActive(true);
		}else if(gameState == 0){
			Time.timeScale = 0;
			lastState = gameState;
			gameState = 2;
			pausePanel.SetActive(true);
		}
	}	

	/// <summary>
	/// With lastState 0 it returns to the start screen state with time still frozen and hides the
	/// pause panel; otherwise it restores time, the motor sound and state 1, since
	/// ResumeWithCountdown has already hidden the pause panel.
	/// </summary>
	public static void Resume(){

		if(lastState != 0){
			Time.timeScale = 1;
			ManagerAudio.Instance.PauseResumeMotorSound(false);
			gameState =  1;

		}else{
			gameState = lastState;
			pausePanel.SetActive(false);
		}
		
		print("JOGO CONTINUA!");

		panelCountdown.SetActive(false);

	}	

	/// <summary>
	/// Hides the pause panel and starts the countdown panel; this method leaves time frozen and the
	/// state at 2.
	/// </summary>
	public static void ResumeWithCountdown(){
		
		pausePanel.SetActive(false);

		panelCountdown.SetActive(true);
		
		ConfigPauseCountdown config = panelCountdown.GetComponent<ConfigPauseCountdown>();
		config.StartCountdown();
	}	

	/// <summary>
	/// Reloading the scene runs Awake and Start again, and they reset the statics.
	/// </summary>
	public static void Restart(){
		Application.LoadLevel("Game");		

	}

	public static void Final(){

		// Runs from PlayerCollider one second after the finish trigger.
		totalScore = 0;

		ManagerAudio.Instance.PauseResumeMotorSound(true);

		finalPanel.SetActive(true);

		print("ACABOU!");

		statsPontos.text = score.ToString();

		statsItens.text = itens.ToString()+"/"+itensScore.ToString();

		statsTempo.text = Mathf.FloorToInt( timer ).ToString();

		// For example, score 300 with 7 items and 42.6 seconds left gives 300 + 70 + 420 = 790.
		totalScore = Mathf.RoundToInt(score + (itens * 10) + (Mathf.FloorToInt( timer ) * 10));

		statsTotal.text = totalScore.ToString();

		GameObject bandeira = finalPanel.transform.FindChild("sp_Recorde").gameObject;

		bandeira.GetComponent<UI2DSprite> ().enabled = false ;

		// Best scores are kept per level under Level<N>best; the server check runs only when the
		// run does not beat the stored best.
		if(totalScore > PlayerPrefs.GetInt("Level"+level+"best"))
		{
			Debug.Log("NOVO RECORDE!");
			PlayerPrefs.SetInt("Level"+level+"best",totalScore);
		}
		else
		{
			Debug.Log("NÃO É UM NOVO RECORDE!");
			CheckIfHaveToSendDataToServer();



		}

        // The name entry is shown in both cases.
        ManagerGame.Instance.ShowInsertName();


		//Unlock Next Level

		if(itens >= itensScore){

			GameObject.Find("TextoFinal").GetComponent<UILabel> ().enabled = true;
			GameObject.Find("TextoFinal2").GetComponent<UILabel> ().enabled = true;
			int proximo = level + 1;
			PlayerPrefs.SetInt("level"+proximo+"livre",1);

			if(level!=Util.AMOUNT_LEVELS){

				GameObject.Find("TextoFinal2").GetComponent<UILabel> ().text = "VOCÊ PEGOU O NÚMERO DE ITENS NECESSÁRIO";
				GameObject.Find("TextoFinal").GetComponent<UILabel> ().enabled = true;
				GameObject.Find("sp_continuar-bg").GetComponent<BoxCollider> ().enabled = true ;
				GameObject.Find("sp_continuar-bg").GetComponent<UI2DSprite> ().enabled = true ;
				GameObject.Find("sp_continuar-tx").GetComponent<UILabel> ().enabled = true ;

			}else{
				GameObject.Find("TextoFinal2").GetComponent<UILabel> ().text = "VOCÊ COMPLETOU O GAME! JOGUE NOVAMENTE E TENTE FICAR EM PRIMEIRO NO RANKING!";

			}
			print("Desbloqueou o level "+proximo);
		}else{

			// On failure the continue and video buttons are hidden, restart and menu move to fixed
			// x positions, the item stats turn red and restart is enlarged.
			GameObject.Find("TextoFinal2").GetComponent<UILabel> ().text = "VOCÊ NÃO CONSEGUIU PEGAR OS ITENS NECESSÁRIOS PARA AVANÇAR À PRÓXIMA FASE";
			GameObject.Find("TextoFinal").GetComponent<UILabel> ().enabled = false;
			GameObject.Find("TextoFinal2").GetComponent<UILabel> ().enabled = true;
			if(GameObject.Find("sp_continuar-bg")){
				GameObject.Find("sp_continuar-bg").GetComponent<UI2DSprite> ().enabled = false ;
				GameObject.Find("sp_continuar-tx").GetComponent<UILabel> ().enabled = false ;
			}			
			if(GameObject.Find("sp_video-bg")){
				GameObject.Find("sp_video-bg").GetComponent<UI2DSprite> ().enabled = false ;
				GameObject.Find("sp_video-tx").GetComponent<UILabel> ().enabled = false ;
			}
			if(GameObject.Find("sp_Restart")){
				Transform restartBtn = GameObject.Find("sp_Restart").transform ;
				restartBtn.localPosition = new Vector3(96.8f,restartBtn.localPosition.y,restartBtn.localPosition.z);
			}
			if(GameObject.Find("sp_Menu")){
				Transform menuBtn = GameObject.Find("sp_Menu").transform ;
				menuBtn.localPosition = new Vector3(-119.7f,menuBtn.localPosition.y,menuBtn.localPosition.z);
			}
			if(itensSprite) itensSprite.color = Color.red;
			statsItens.color = Color.red;
			if(itensTextTitle) itensTextTitle.color = Color.red;

			if(GameObject.Find("sp_Restart")){
				GameObject.Find("sp_Restart").transform.localScale = new Vector3(1.3f,1.3f,1.3f);
			}

		}

		// In state 2 Pause does nothing further.
		gameState = 2;
	}

	/// <summary>
	/// Walks Util's per level flags in order, with contador as the 1-based level number, and has
	/// ManagerServer save each flagged level; flags [false, true, true] save levels 2 and 3.
	/// </summary>
	public static void CheckIfHaveToSendDataToServer ()
	{

		List<bool> levelList = Util.GetLevelsToSaveToServer();

		int contador = 1;

		foreach(bool level in levelList){

			if(level == true ){

				ManagerServer.Instance.SaveScore(contador);
			}
			contador++;

		}
	}
}
