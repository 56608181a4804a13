/*
 * Sends scores to a real local HTTP RankingServer and reads them back. Each test gets a server on
 * a free loopback port, and its URL is passed to GameTest as the game's server. Other players'
 * scores are posted straight over HTTP, while the player's own score goes through the score
 * screen's name popup. Wait steps frames until the game's asynchronous request has finished or a
 * popup has appeared. Failure cases point serverUrl at a port where nothing listens, or at a
 * listener that never answers.
 */
using System;
using Object = UnityEngine.Object;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class RankingTests : GameTest, IDisposable
{
	private static RankingServer server;
	private static readonly HttpClient phone = new HttpClient();

	/// <summary>
	/// The server must exist before the base constructor runs, so StartServer is called inside the
	/// base() argument.
	/// </summary>
	public RankingTests() : base(StartServer()) { }

	private static string StartServer()
	{
		server = new RankingServer(FreePort());
		return server.Url;
	}

	private static int FreePort()
	{
		// Port 0 lets the system pick a free port, which is read back and released; the same trick
		// gives a closed port for the failed-send test.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	public void Dispose() { server.Dispose(); }

	private static void OtherPlayer(string name, int points)
	{
		phone.GetStringAsync(server.Url + "/save?level=1&name=" + name + "&points=" + points).Wait();
	}

	private static void Wait(Func<bool> condition)
	{
		// The condition is checked between frames, within the bounds passed to RunUntil.
		Assert.True(Host.RunUntil(condition, 400, 1f / 60f, 5));
	}

	private static void SendName(string name)
	{
		Find<UILabel>("LabelName").text = name;
		Click("bt_NameOk");
	}

	[Fact]
	public void AScoreSentIsReadBackFirstInTheRankingAsANewRecord()
	{
		OtherPlayer("Ana", 500);
		OtherPlayer("Bia", 300);
		StartLevel(1);
		FinishLevel(10);
		string total = Find<UILabel>("stats_total").text;
		SendName("Rafa");
		// Level 1's flag in GetLevelsToSaveToServer clears only once the server has accepted the
		// score.
		Wait(() => !Util.GetLevelsToSaveToServer()[0]);
		Assert.Null(GameObject.Find("Popup-InsertName"));
		Assert.Equal("Rafa", ManagerStorage.Instance.GetPlayerName());

		Click("bt_Ranking");
		Assert.Null(GameObject.Find("Level"));
		Host.Frame();
		Host.Frame();
		Assert.True(GameObject.Find("Popup-Waiting") != null);
		Wait(() => GUI.labels.Count > 0);
		// Labels come in triples of rank, name and points; the player's 10-item total beats 500
		// and 300, so they are first (position 0) and it counts as a new record.
		Assert.Equal(new[] { "1", "Rafa", total, "2", "Ana", "500", "3", "Bia", "300" }, GUI.labels);
		Assert.Equal(0, Object.FindObjectOfType<ConfigRanking>().playerPosOnRanking);
		Assert.True(ManagerGame.Instance.isNewRecord);
		Assert.True(ManagerGame.Instance.spriteNewRecord.GetComponent<UI2DSprite>().enabled);
		Assert.Contains("NewRecord", Played());
		Assert.Equal("VOCÊ FEZ " + total + " PONTOS!", Find<TextMesh>("TextPlayerScore").text);
		Assert.Null(GameObject.Find("Popup-Waiting"));

		Press(ManagerInput.ButtonType.Ranking_Back);
		Assert.Empty(Object.FindObjectsOfType<ConfigRanking>());
		Assert.True(GameObject.Find("Level") != null && GameObject.Find("Panel-Final") != null);
		Assert.False(Camera.main.orthographic);
	}

	[Fact]
	public void APlayerOutsideTheTopTakesTheLastRowWithTheirRank()
	{
		// TOP players with scores from 9000 downward push a 0-item score out of the top.
		for (int i = 0; i < RankingServer.TOP; i++) OtherPlayer("P" + i, 9000 - i);
		StartLevel(1);
		FinishLevel(0);
		SendName("Rafa");
		Wait(() => !Util.GetLevelsToSaveToServer()[0]);
		Click("bt_Ranking");
		Wait(() => GUI.labels.Count > 0);

		Assert.Equal(RankingServer.TOP * 3, GUI.labels.Count);
		// Index 27 is the last triple if TOP is 10, since (10 - 1) × 3 = 27; the player is shown
		// there with rank 11.
		Assert.Equal(new[] { "11", "Rafa" }, GUI.labels.Skip(27).Take(2));
		Assert.Equal(RankingServer.TOP - 1, Object.FindObjectOfType<ConfigRanking>().playerPosOnRanking);
		Assert.False(ManagerGame.Instance.isNewRecord);
	}

	[Fact]
	public void AFailedSendIsKeptAndSentAgainAtTheNextLevelEnd()
	{
		StartLevel(1);
		FinishLevel(10);
		string best = Find<UILabel>("stats_total").text;
		// A port with nothing listening makes the send fail, so the server error popup shows and
		// level 1 stays marked for sending.
		ManagerServer.Instance.serverUrl = "http://127.0.0.1:" + FreePort();
		SendName("Rafa");
		Wait(() => GameObject.Find("Popup-Ok") != null);
		Assert.Equal(ManagerServer.TEXT_SERVER_ERROR, Find<UILabel>("Message").text);
		Assert.True(Util.GetLevelsToSaveToServer()[0]);
		Host.Tap(FirstScene.ScreenPoint("bt_PopupOk"));
		Assert.Null(GameObject.Find("Popup-Ok"));

		ManagerServer.Instance.serverUrl = server.Url;
		Click("sp_Restart");
		Host.Frame();
		Host.Frame();
		Click("TouchStart");
		FinishLevel(0);
		Wait(() => !Util.GetLevelsToSaveToServer()[0]);
		// Ending the level again resends the kept best score; the server's tab-separated ranking
		// must list Rafa first with it.
		Assert.StartsWith("1\tRafa\t" + best + "\n", phone.GetStringAsync(server.Url + "/ranking?level=1&name=Rafa").Result);
	}

	[Fact]
	public void AnEmptyNameIsRefused()
	{
		StartLevel(1);
		FinishLevel(0);
		// A name of spaces counts as empty: the log shows TEXT_NAME_EMPTY, nothing is marked for
		// sending and the server holds no entry for it.
		SendName("   ");
		Host.Frame();

		Assert.Equal(ManagerGame.TEXT_NAME_EMPTY, Find<UILabel>("LabelLog").text);
		Assert.False(Util.GetLevelsToSaveToServer()[0]);
		Assert.StartsWith("-1\t", phone.GetStringAsync(server.Url + "/ranking?level=1&name=").Result);
	}

	[Fact]
	public void ARankingThatDoesNotComeShowsTryAgainAndTheWaitCanBeDismissed()
	{
		TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
		silent.Start();
		try
		{
			ManagerServer.Instance.serverUrl = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port;
			StartLevel(1);
			FinishLevel(0);
			Click("bt_Ranking");
			// The listener accepts connections but never answers; 20 frames of half a second give
			// the try-again text time to appear, while the request is still counted as waiting.
			Host.RunUntil(() => false, 20, 0.5f);

			Assert.True(GameObject.Find("TextTryAgain") != null);
			Assert.Null(GameObject.Find("TextLog"));
			Assert.True(ManagerServer.Instance.isWaitingServerResponse);
			Click("bt_Cancel");
			Assert.False(ManagerServer.Instance.isWaitingServerResponse);
			Assert.Null(GameObject.Find("Popup-Waiting"));
		}
		finally { silent.Stop(); }
	}

	[Fact]
	public void ThePopupButtonsDoWhatTheOpenerSet()
	{
		StartLevel(1);
		ManagerGame.Instance.ShowPopupMessageOk("MENSAGEM");
		Host.Frame();
		PopupMessage popup = ManagerGame.Instance.popupMessageOk;
		string said = string.Empty;
		// The popup only calls the delegates its opener set: Yes then No gives "sim não", and a
		// button type that does not belong to the popup throws.
		popup.functionButtonYes = () => said += "sim ";
		popup.functionButtonNo = () => said += "não";
		PopupMessageButton button = Find<PopupMessageButton>("bt_PopupOk");
		foreach (ManagerInput.ButtonType type in new[] { ManagerInput.ButtonType.PopupMessage_Yes, ManagerInput.ButtonType.PopupMessage_No })
		{
			button.type = type;
			button.SendMessage("CustomMouseClick");
		}
		Assert.Equal("sim não", said);
		button.type = ManagerInput.ButtonType.Ranking_Back;
		Assert.Throws<Exception>(() => button.SendMessage("CustomMouseClick"));

		GameObject.Find("bt_NguiOk").SendMessage("OnPress", true);
		// The scale checked is bt_PopupOk's, after the press on bt_NguiOk.
		Assert.Equal(1.2f, button.transform.localScale.x, 3);
		Click("bt_NguiOk");
		Assert.Null(GameObject.Find("Popup-Ok"));
	}
}
