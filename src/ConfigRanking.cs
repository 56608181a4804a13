using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ConfigRanking : MonoBehaviour
{
    // Constants
    public const string SCORE_PLAYER_POINTS = "VOCÊ FEZ XXXXX PONTOS!";

	// Ranking.
	private List<RankingPlayer> ranking;
	
	// Vector2 to control the scrollbar.
	private Vector2 scrollPosition = new Vector2();
	// Initial position.
	private float posInitialX;
	private float posInitialY;
	// Size to use in scrollview.
	private float sizeX;
	private float sizeY;
	// Style font.
	public GUIStyle styleFont;
	public GUIStyle styleFontPlayer;
	
	// Inertia movement.
	private bool hasInertia = false;
	private bool wasButtonDownOnScrollview = false;
	private float YInitial;
	private float YIntermediate;
	private float YFinal;
	private float deltaY;
	private float scrollPositionInitial;

	// Progress bar.
	private float progressBarX;
	
	// GUI position
	private float widthPosition;
	private float widthName;
	private float widthPoints;

	// Data from server
	private bool hasArrivedData;
    private bool isTimeout;

    // Text
    public TextMesh textLog;
    public TextMesh textPlayerScore;
    public TextMesh textTitle;
    public TextMesh textTryAgain;

	// Player position
	public long playerPosOnRanking;

	// Use this for initialization
	IEnumerator Start () {

		this.ranking = new List<RankingPlayer>();

		// Initialize position.
		posInitialX = Screen.width / 2 - Screen.height * 100f / 100f / 2;
		posInitialY = Screen.height * 37f / 100f;
		
		// Initialize size.
		sizeX = Screen.height * 105f / 100f;
		sizeY = Screen.height * 40f / 100f;

		// Progress bar.
		progressBarX = Screen.width * 2f / 100f;
		progressBarX *= 1.1f;

		// Initialize sizes below.
		widthPosition = Screen.height * 10f / 100f;
		widthName = Screen.height * 67f / 100f;
		widthPoints = Screen.height * 20f / 100f;

		// Setup font size.
		styleFont.fontSize = styleFontPlayer.fontSize = (int)(Screen.height * (6f / 100f));

		this.textTitle.text += GameManager.level;

		// Waits one frame so setup above finishes before the request and timeout start.
		yield return null;

		this.hasArrivedData = false;

        // Wait request
        this.StartCoroutine(this.WaitResponse());

		// Request ranking
		ManagerServer.Instance.GetRanking(this, GameManager.level);
	}

	// Update is called once per frame
	void Update () {
		
		// Inertia movement.
	    if(Input.GetMouseButtonDown(0))
		{
			this.hasInertia = false;

			// Check if mouse is down inside the scrollview rectangle.
			wasButtonDownOnScrollview = IsInsideScrollview();
			
			if(this.wasButtonDownOnScrollview)
			{
				YInitial = Input.mousePosition.y;
				this.scrollPositionInitial = this.scrollPosition.y;
			}
		}
		else if(Input.GetMouseButton(0))
		{
			if(this.wasButtonDownOnScrollview)
			{
				YIntermediate = Input.mousePosition.y;
				this.scrollPosition.y = this.scrollPositionInitial + (Input.mousePosition.y - YInitial);
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			if(this.wasButtonDownOnScrollview)
			{
				this.hasInertia = true;
				this.YFinal = Input.mousePosition.y;
				
				this.deltaY = YFinal - YIntermediate;
			}
		}
		
		if(this.hasInertia)
		{
			this.scrollPosition.y += this.deltaY;
			this.deltaY *= 0.9f;
			
			if(this.deltaY > 0)
			{
				if(this.deltaY < 0.3f)
				{
					this.hasInertia = false;
				}
			}
			else
			{
				if(this.deltaY > -0.3f)
				{
					this.hasInertia = false;
				}
			}
		}
	}
	
	void OnGUI() {
		
		if(hasArrivedData)
		{
			GUI.Window(0, new Rect(posInitialX, posInitialY, sizeX, sizeY), (i) => {		
				this.scrollPosition = GUILayout.BeginScrollView(this.scrollPosition, GUIStyle.none,
				                                                GUILayout.Width(sizeX), GUILayout.Height(sizeY));

				GUILayout.BeginVertical();
				
				for(int l = 0; l < this.ranking.Count; l++)
				{
					GUILayout.Space(5);
					
					// playerPosOnRanking is a row index, not a server rank; -1 highlights no row.
					if (l == this.playerPosOnRanking)
					{
						GUILayout.BeginHorizontal();
						GUILayout.Label(this.ranking[l].position.ToString(), this.styleFontPlayer, GUILayout.Width(this.widthPosition));
						GUILayout.Label(this.ranking[l].name, this.styleFontPlayer, GUILayout.Width(this.widthName));
						GUILayout.Label(this.ranking[l].points.ToString(), this.styleFontPlayer, GUILayout.Width(this.widthPoints));
						GUILayout.EndHorizontal();
					}
					else
					{
						GUILayout.BeginHorizontal();
						GUILayout.Label(this.ranking[l].position.ToString(), this.styleFont, GUILayout.Width(this.widthPosition));
						GUILayout.Label(this.ranking[l].name, this.styleFont, GUILayout.Width(this.widthName));
						GUILayout.Label(this.ranking[l].points.ToString(), this.styleFont, GUILayout.Width(this.widthPoints));
						GUILayout.EndHorizontal();
					}
				}
				
				GUILayout.EndVertical();
				
				GUILayout.EndScrollView();
			}, string.Empty, GUIStyle.none);
		}
	}

    public void ReturnDataFromServer(List<RankingItem> objReturned)
    {
        // Check if  has timeout
        if (isTimeout == false)
        {
            // Item 0 is the player's own result; the leaderboard rows start at index 1.
            for (int l = 1; l < objReturned.Count; l++)
            {
                RankingPlayer rp = new RankingPlayer(objReturned[l].posicao, objReturned[l].nome, objReturned[l].pontos);
                this.ranking.Add(rp);
            }

            // First test if the player (ManagerStorage) has less points than ranking[last].
            if (objReturned[0].posicao != -1)
            {
                // An empty top list throws here, since the last row is read unconditionally.
                if (this.ranking[this.ranking.Count - 1].points > objReturned[0].pontos)
                {
                    Debug.Log("Jogador não está no top");
                    // Player is out of top ranking!

                    // Remove last item
                    this.ranking.RemoveAt(this.ranking.Count-1);

                    // Add player score
                    RankingPlayer rp = new RankingPlayer(objReturned[0].posicao, objReturned[0].nome, objReturned[0].pontos);
                    this.ranking.Add(rp);

                    // Save the player position
                    this.playerPosOnRanking = (this.ranking.Count - 1);

                }
                else
                {
                    this.playerPosOnRanking = 0;

                    // Player is into top ranking!
                    Debug.Log("Jogador está no top");
                    // The player has the same score as any player, but as this list is order by time, THEN is not the first.
                    foreach (RankingPlayer rp in this.ranking)
                    {
                        if (rp.points == objReturned[0].pontos && rp.name.ToUpper() == ManagerStorage.Instance.GetPlayerName().ToUpper())
                        {
                            break;
                        }
                        this.playerPosOnRanking++;
                    }
                }

                // Server rank 1 means the player holds first place, which triggers the new-record
                // sprite and sound.
                if (objReturned[0].posicao == 1)
                {
                    Debug.Log("Ficou em primeiro lugar!");
                    ManagerGame.Instance.isNewRecord = true;
                    ManagerGame.Instance.spriteNewRecord.GetComponent<UI2DSprite>().enabled = true;

                    // Play sound
                    ManagerAudio.Instance.PlaySound(ManagerAudio.SoundEffectType.NewRecord);
                }
                else
                {
                    Debug.Log("Não é o primeiro lugar");
                }
            }
            else
            {
                // A server rank of -1 means the player has no entry, and -1 never equals a row
                // index.
                this.playerPosOnRanking = objReturned[0].posicao;
            }

            Debug.Log("playerPosOnRanking: " + this.playerPosOnRanking);

            // Disabled log text
            this.textLog.gameObject.SetActive(false);

            // Text score
            string textScore = SCORE_PLAYER_POINTS;
            // Replaces the placeholder with the final score, e.g. 1200 gives "VOCÊ FEZ 1200
            // PONTOS!".
            textScore = textScore.Replace("XXXXX", GameManager.totalScore.ToString());
            this.textPlayerScore.text = textScore;

            // Set if has arrived or not data
            this.hasArrivedData = true;
        }
    }

    private bool IsInsideScrollview()
    {
        // Check over x-axis
        if (Input.mousePosition.x > posInitialX)
        {
            if (Input.mousePosition.x < posInitialX + sizeX - progressBarX)
            {
                // Check over y-axis
                if (Input.mousePosition.y > Screen.height - posInitialY - sizeY)
                {
                    if (Input.mousePosition.y < Screen.height - posInitialY)
                    {
                        // The input happens at the rect of scrollview.
                        return true;
                    }
                    
                }
            }
        }
        
        // The input happen outside the rect of the scrollview.
        return false;
    }

    // Wait request
    private IEnumerator WaitResponse()
    {
        int counter = 0;
        this.isTimeout = false;

        // Waits eight seconds in total before deciding whether the response timed out.
        while (counter < 8)
        {
            yield return new WaitForSeconds(1f);
            counter++;
        }

        // Check if has request data
        if (this.hasArrivedData == false)
        {
            // Disable textLog
            this.isTimeout = true;
            this.textLog.gameObject.SetActive(false);

            // Enabled try again
            this.textTryAgain.gameObject.SetActive(true);
        }
    }
}
