/*
 * Steers the object between three fixed vertical lanes while GameManager.gameState is 1. The lane
 * index pista runs from 0 (top) to 2 (bottom) and picks a target in proximaPista, which Start
 * fills. During play, each held or moving finger's height is turned into a percentage of screen
 * height, and MoveBike maps that to a lane. The W and S keys step one lane directly. MoveUp and
 * MoveDown change the lane by at most one and tween there.
 */
using UnityEngine;

/** 
 * Controla a iteracao com a skate do jogador
*/

public class PlayerController : MonoBehaviour
{
	public static float LANE_TOP = 80;
	public static float LANE_MID = 55;
	public static float LANE_BOT = 30;
	public static float LANE_BOT_2;

	// Controlo do ecra tactil
	private Vector2 startPos;
	private Vector2 direction;
	private bool directionChosen;
	private float sensibilidade;

	// movimentacao
	public GameObject personagem;

	private float buttonSpeedSizeY;
	private float buttonSpeedSizeX;
	private float delay = .2f;
	private int pista = 1;
	private Vector3[] proximaPista = new Vector3[3];

	private float percentageFinger;
	
	void Start () 
	{		
		float posicaoInicial = transform.position.x;
		// The lanes keep the starting x and sit at y 0.7, -0.8 and -2.4.
		proximaPista = new Vector3[] { new Vector3(posicaoInicial, .7f, 0), new Vector3(posicaoInicial, -0.8f, 0), new Vector3(posicaoInicial, -2.4f, 0) };
		pista = 1;
		transform.position = proximaPista[pista];

		if (personagem == null)
			personagem = transform.FindChild("Personagem").gameObject;

		// faz com que o eixo de sensibilidade nao corte a pista mais de baixo!
		buttonSpeedSizeY = Screen.height / 8;
		// Screen.height / 8 is integer division: an 800 px screen gives 100, then 130 after adding
		// 30%.
		buttonSpeedSizeY = buttonSpeedSizeY + (.3f * buttonSpeedSizeY);
		buttonSpeedSizeX = Screen.width * 0.75f;

		Debug.Log("DPI: " + Screen.dpi);

		float altura = Screen.height / Screen.dpi;
		sensibilidade = 0.3f * Screen.height / altura;
		Debug.Log("Sensibilidade: " + sensibilidade);

	}
	
	void Update () 
	{
		// gamestate == 1 -> GameOn
		if (GameManager.gameState == 1) 
		{
			// TOUCH 
			for (int i = 0; i < Input.touchCount; i++) 
			{
				Touch touch = Input.GetTouch (i);

				// Deslocacao da bicicleta segundo o scroll direcional
				if(touch.position.y < buttonSpeedSizeY)
				{
					// Touches in the bottom band right of 75% of the width are skipped and never
					// steer.
					if(touch.position.x > buttonSpeedSizeX)
						continue;
				}


				switch (touch.phase)
				{
					case TouchPhase.Began:
							break;
					case TouchPhase.Ended:
							break;
					case TouchPhase.Stationary:
							// Began and Ended are ignored, so only fingers that stay down steer.
							MoveBike(PixelToScreenPercentage(touch.position.y));
							break;
					case TouchPhase.Moved:
							MoveBike(PixelToScreenPercentage(touch.position.y));
							break;
				}
				
			}


			// DEBUG
			
			if (Input.GetKeyDown(KeyCode.W) && GameManager.gameState == 1)
			{
				MoveUp();
			}
			
			if(Input.GetKeyDown(KeyCode.S) && GameManager.gameState == 1)
			{
				MoveDown();
			}

		}
	}

	private void MoveUp()
	{
		// The tween starts even at the edge lane, re-targeting the current position without the
		// animation.
		if(pista != 0)
			personagem.animation.Play("Cima");

		if (pista == 1)
			pista = 0;
		else if (pista == 2)
			pista = 1;
		
		TweenPosition.Begin(gameObject, delay, proximaPista[pista]);
	}

	private void MoveDown()
	{
		if(pista != 2)
			personagem.animation.Play("Baixo");

		if (pista == 0)
			pista = 1;
		else if (pista == 1)
			pista = 2;
		
		TweenPosition.Begin(gameObject, delay, proximaPista[pista]);
	}

	private float PixelToScreenPercentage(float pos)
	{
		// For example, y = 600 on a 1000 px screen gives 60, the middle band.
		return pos * 100 / Screen.height;
	}

	private void MoveBike(float percentage)
	{
		// The bounds are exclusive, so exactly 80, 55 or 30, or anything above 80, moves nothing.
		// LANE_BOT_2 starts at 0.
		if(percentage < LANE_TOP && percentage > LANE_MID)
		{
			if(pista != 0)
				MoveUp();
		}
		else if(percentage < LANE_MID && percentage > LANE_BOT)
		{
			if(pista != 1)
			{
				// Only one lane is stepped per call, so a finger held over the bottom band moves a
				// top-lane rider down over several frames.
				if(pista == 0)
					MoveDown();
				else
					MoveUp();
			}
		}
		else if(percentage < LANE_BOT && percentage > LANE_BOT_2)
		{
			if(pista != 2)
				MoveDown();
		}
	}
}
