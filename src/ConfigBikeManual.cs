/*
 * Shows the manual in a web view placed inside a fixed area of a 2048×1536 reference layout,
 * scaled to the screen height and centred horizontally, and then loads the manual URL. Both
 * received key codes send the user to the main menu. Start and the message handler both read the
 * scene before the current one from ManagerScene's history, and only when that scene is Revision
 * is a way back to it offered.
 */
using UnityEngine;
using System.Linq;

public class ConfigBikeManual : MonoBehaviour
{
	private int webviewSizeLeft;
	private int webviewSizeTop;
	private int webviewSizeRight;
	private int webviewSizeDown;
	public UniWebView scriptWebview;

	public GameObject buttonIndex;
	public GameObject buttonBackRevision;

	void Start()
	{
		// Calculate scale and letterbox
		int originalTargetWidth = 2048;
		int originalTargetHeight = 1536;
		// Only the screen height sets the scale, so wider screens get side margins: on 1920×1080,
		// appScale is 0.703125, scaledWidth is 1440 and letterboxLeft is 240.
		float appScale = (float)Screen.height / originalTargetHeight;
		float scaledWidth = originalTargetWidth * appScale;
		float letterboxLeft = (Screen.width - scaledWidth) / 2f;
		
		Debug.Log("AppScale: " + appScale);
		Debug.Log("ScaledWidth: " + scaledWidth);
		Debug.Log("LetterboxLeft: " + letterboxLeft);
		
		// The reference offsets of 518 left and 71 top and bottom are scaled, and the left one is
		// shifted by the letterbox; on 1920×1080 this gives left 604, top 50 and bottom 50.
		webviewSizeLeft = Mathf.RoundToInt(518 * appScale + letterboxLeft);
		webviewSizeTop = Mathf.RoundToInt(71 * appScale);
		webviewSizeDown = Mathf.RoundToInt(71 * appScale);
		
		float actualWidthWebview = 1560 * appScale;
		float finalPosXWebview = webviewSizeLeft + actualWidthWebview;
		// The right inset is whatever remains after the scaled 1560-unit width; on 1920×1080 that
		// is 1920 − (604 + 1096.875), about 219. Max clamps it to 0 when the area would pass the
		// right edge.
		webviewSizeRight = Mathf.RoundToInt(Mathf.Max(0, Screen.width - finalPosXWebview));
		
		Debug.Log("WebviewSize: " + webviewSizeLeft);
		Debug.Log("WebviewSize: " + webviewSizeTop);
		Debug.Log("WebviewSize: " + webviewSizeRight);
		Debug.Log("WebviewSize: " + webviewSizeDown);
		Debug.Log("Width: " + Screen.width);
		Debug.Log("Height: " + Screen.height);
			
		scriptWebview.insets = new UniWebViewEdgeInsets(webviewSizeTop, webviewSizeLeft, webviewSizeDown, webviewSizeRight);
		scriptWebview.OnReceivedKeyCode += scriptWebview_OnReceivedKeyCode;
		scriptWebview.OnReceivedMessage += OnReceivedMessage;
		CreateNewWebview();

		Debug.Log("HISTORIC: " + ManagerScene.Instance.scenesHistoric.Count);
		if(ManagerScene.Instance.scenesHistoric.Count >= 2)
		{
			// The entry at Count-2 is the scene before the current one. When it is Revision, the
			// index button moves to y 278 and the back-to-revision button is shown; otherwise the
			// button sits at y -77 and the back-to-revision button is hidden.
			if(ManagerScene.Instance.scenesHistoric[ManagerScene.Instance.scenesHistoric.Count-2] == ManagerScene.SceneType.Revision)
			{
				buttonIndex.transform.localPosition = new Vector3(buttonIndex.transform.localPosition.x, 278f, buttonIndex.transform.localPosition.z);
				buttonBackRevision.SetActive(true);	
			}
			else
			{
				buttonIndex.transform.localPosition = new Vector3(buttonIndex.transform.localPosition.x, -77, buttonIndex.transform.localPosition.z);		
				buttonBackRevision.SetActive(false);
			}
		}
		else
		{
			buttonIndex.transform.localPosition = new Vector3(buttonIndex.transform.localPosition.x, -77, buttonIndex.transform.localPosition.z);		
			buttonBackRevision.SetActive(false);
		}
	}

	void scriptWebview_OnReceivedKeyCode(UniWebView webView, int keyCode) {
		if (keyCode == 4) {
			ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.MainMenu);
		}
		if (keyCode == 82) {
			ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.MainMenu);
		}
	}
		
	public void CreateNewWebview() {
		scriptWebview.Load (Util.manual_URL);
	}

	void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
	{
		ManagerScene scriptManagerScene = ManagerScene.Instance;

		Debug.Log("!!! RECEIVED MESSAGE !!!");
		Debug.Log("Param1: " + message.args["actualurl"]);

		if(scriptManagerScene.scenesHistoric.Count >= 2)
		{
			Debug.Log("LastScene: " + scriptManagerScene.scenesHistoric[scriptManagerScene.scenesHistoric.Count-2]);	
			// Caso estejamos vindo da TelaRevisao, e o link que chegou foi da revisão
			if(scriptManagerScene.scenesHistoric[scriptManagerScene.scenesHistoric.Count-2] == ManagerScene.SceneType.Revision
				&& message.args["actualurl"].Contains("file/android_asset/6ManutencaoPeriodicaAjuste.html#"))
			{
				scriptManagerScene.ChangeScene(ManagerScene.SceneType.Revision);
			}
		}
	}
}
