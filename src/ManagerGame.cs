using UnityEngine;

/// <summary>
/// On the game's UI: the name popup, the message popups and the way to the ranking.
/// </summary>
public class ManagerGame : MonoBehaviour
{
	public static ManagerGame Instance { get; private set; }

	public const string TEXT_NAME_EMPTY = "DIGITE O SEU NOME!";

	// Camera settings while the ranking is shown; Ranking_Back restores the game's.
	private const float RANKING_FAR_CLIP_PLANE = 1000f;
	private const float RANKING_CAMERA_DEPTH = 0f;

	public GameObject popupInsertName;
	public PopupMessage popupMessageOk;
	public GameObject popupWaitingServer;
	public GameObject prefabRanking;
	public GameObject spriteNewRecord;

	public bool isNewRecord;

	void Awake()
	{
		Instance = this;
	}

	public void ShowInsertName()
	{
		popupInsertName.SetActive(true);
	}

	/// <summary>
	/// The name popup's OK: keeps the typed name and sends the level's best score.
	/// </summary>
	public void CheckAndSaveScore()
	{
		string playerName = popupInsertName.GetComponent<ConfigInsertName>().labelName.text.Trim();

		if (playerName == string.Empty)
		{
			GameObject log = GameObject.Find("LabelLog");
			if (log != null)
				log.GetComponent<UILabel>().text = TEXT_NAME_EMPTY;
			return;
		}

		ManagerStorage.Instance.SetPlayerName(playerName);

		// Marked first, so a failed send is tried again later.
		Util.SetLevelToSaveToServer(GameManager.level, true);
		ManagerServer.Instance.SaveScore(GameManager.level);

		popupInsertName.SetActive(false);
	}

	public void GoRanking()
	{
		GameManager.personagem.gameObject.SetActive(false);
		GameManager.finalPanel.SetActive(false);
		LevelManager.LevelGameObj.SetActive(false);

		Camera.main.orthographic = true;
		Camera.main.farClipPlane = RANKING_FAR_CLIP_PLANE;
		Camera.main.depth = RANKING_CAMERA_DEPTH;

		Instantiate(prefabRanking);
	}

	public void ShowPopupMessageOk(string message)
	{
		popupMessageOk.labelMessage.text = message;
		popupMessageOk.functionButtonOk = HidePopupMessageOk;
		popupMessageOk.gameObject.SetActive(true);
	}

	public void HidePopupMessageOk()
	{
		popupMessageOk.gameObject.SetActive(false);
	}

	public void ShowPopupWaitingServer()
	{
		popupWaitingServer.SetActive(true);
	}

	/// <summary>
	/// Hides the OK popup and the waiting-for-server popup, each where asked.
	/// </summary>
	public void DisableOkOrCancelIfEnabled(bool ok, bool cancel)
	{
		if (ok && popupMessageOk.gameObject.activeSelf)
			popupMessageOk.gameObject.SetActive(false);

		if (cancel && popupWaitingServer.activeSelf)
			popupWaitingServer.SetActive(false);
	}
}
