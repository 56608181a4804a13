using UnityEngine;

public class PopupWaitingServerButton : MonoBehaviour
{
	private const float AMOUNT_SCALE = 1.2f;
	
	public GameObject objectToScale;
	
	private Vector3 originalScale;
	private Vector3 pressedScale;
	
	private bool isDown;

	/// <summary>
	/// Scale is read once at start, so pressed stays 1.2 times it.
	/// </summary>
	void Start () {
		originalScale = objectToScale.transform.localScale;
		pressedScale = originalScale * AMOUNT_SCALE;
	}
	
	void OnClick()
	{
		//atualiza variável que interrompe a espera da priomeira informação
		ManagerServer.Instance.isWaitingServerResponse = false;
		
		//esconde popup enquanto carrega do server, caso habilitado por ele
		ManagerGame.Instance.DisableOkOrCancelIfEnabled(true, true);
	}	
	
	/// <summary>
	/// NGUI sends true on press and false on release, restoring the original scale.
	/// </summary>
	void OnPress(bool down)
	{
		isDown = down;
		
		if(isDown)
		{
			objectToScale.transform.localScale = pressedScale;
		}
		else
		{
			objectToScale.transform.localScale = originalScale;
		}
	}
}
