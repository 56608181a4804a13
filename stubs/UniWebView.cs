// Stand-in for the UniWebView web view plug-in: it keeps its insets and the address it loads,
// and the host raises its key and message events. No page is shown.
using System.Collections.Generic;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public delegate void ReceivedKeyCodeDelegate(UniWebView webView, int keyCode);
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);

	public event ReceivedKeyCodeDelegate OnReceivedKeyCode;
	public event ReceivedMessageDelegate OnReceivedMessage;

	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);
	public string url { get; private set; }

	public void Load(string aUrl)
	{
		url = aUrl;
		Debug.Log("UniWebView: loading " + aUrl);
	}

	/// <summary>The host: a key pressed on the device while the view is shown.</summary>
	public void RaiseKeyCode(int keyCode) { if (OnReceivedKeyCode != null) OnReceivedKeyCode(this, keyCode); }

	/// <summary>The host: a message that the page sent.</summary>
	public void RaiseMessage(UniWebViewMessage message) { if (OnReceivedMessage != null) OnReceivedMessage(this, message); }
}

public class UniWebViewEdgeInsets
{
	public int top, left, bottom, right;

	public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
	{
		top = aTop; left = aLeft; bottom = aBottom; right = aRight;
	}
}

public struct UniWebViewMessage
{
	public string path;
	public Dictionary<string, string> args;

	public UniWebViewMessage(string path, Dictionary<string, string> args)
	{
		this.path = path;
		this.args = args;
	}
}
