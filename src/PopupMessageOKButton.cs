/*
 * Grows objectToScale by 1.2 while pressed and restores it on release; on click it asks the game
 * manager to hide the OK popup.
 */
using UnityEngine;

public class PopupMessageOKButton : MonoBehaviour
{
	private const float AMOUNT_SCALE = 1.2f;
	
	public GameObject objectToScale;
	
	private Vector3 originalScale;
	private Vector3 pressedScale;
	
	private bool isDown;

	void Start () {
		originalScale = objectToScale.transform.localScale;
		pressedScale = originalScale * AMOUNT_SCALE;
	}
	
	void OnClick()
	{
		ManagerGame.Instance.HidePopupMessageOk();
	}	
	
	/// <summary>
	/// down is true on press and false on release.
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
