using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Speaks to the ranking server over HTTP: "/save" keeps a score, "/ranking" answers the player's
/// own row on the first line and the level's top list after it, one "rank TAB name TAB points"
/// a line.
/// </summary>
public class ManagerServer : MonoBehaviour
{
	public static ManagerServer Instance { get; private set; }

	public const string TEXT_SERVER_ERROR = "NÃO FOI POSSÍVEL FALAR COM O SERVIDOR. TENTE NOVAMENTE MAIS TARDE.";

	// The ranking server's address, set on the component.
	public string serverUrl = "http://127.0.0.1:8080";

	// True while a ranking is awaited; the waiting popup's button clears it.
	public bool isWaitingServerResponse;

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

	/// <summary>
	/// Sends the level's best score with the player's name; the level's flag is cleared once the
	/// server has it.
	/// </summary>
	public void SaveScore(int level)
	{
		StartCoroutine(SendScore(level));
	}

	public void GetRanking(ConfigRanking configRanking, int level)
	{
		isWaitingServerResponse = true;
		ManagerGame.Instance.ShowPopupWaitingServer();

		StartCoroutine(RequestRanking(configRanking, level));
	}

	private IEnumerator SendScore(int level)
	{
		int points = PlayerPrefs.GetInt("Level" + level + "best");
		WWW www = new WWW(serverUrl + "/save?level=" + level + "&name=" + WWW.EscapeURL(ManagerStorage.Instance.GetPlayerName()) + "&points=" + points);
		yield return www;

		if (www.error == null)
		{
			Debug.Log("Pontuação da fase " + level + " enviada");
			Util.SetLevelToSaveToServer(level, false);
		}
		else
		{
			Debug.Log("Erro ao enviar a pontuação: " + www.error);
			ShowError();
		}
	}

	private IEnumerator RequestRanking(ConfigRanking configRanking, int level)
	{
		WWW www = new WWW(serverUrl + "/ranking?level=" + level + "&name=" + WWW.EscapeURL(ManagerStorage.Instance.GetPlayerName()));
		yield return www;

		// The player gave up waiting with the popup's button.
		if (!isWaitingServerResponse)
			yield break;

		isWaitingServerResponse = false;
		if (ManagerGame.Instance != null)
			ManagerGame.Instance.DisableOkOrCancelIfEnabled(false, true);

		if (www.error != null)
		{
			Debug.Log("Erro ao receber o ranking: " + www.error);
			ShowError();
			yield break;
		}

		List<RankingItem> items = new List<RankingItem>();
		foreach (string line in www.text.Split('\n'))
		{
			string[] fields = line.Split('\t');
			if (fields.Length == 3)
				items.Add(new RankingItem(long.Parse(fields[0]), fields[1], int.Parse(fields[2])));
		}

		if (configRanking != null)
			configRanking.ReturnDataFromServer(items);
	}

	private void ShowError()
	{
		if (ManagerGame.Instance != null)
			ManagerGame.Instance.ShowPopupMessageOk(TEXT_SERVER_ERROR);
	}
}
