/*
 * Scales objectToScale by 1.2 while pressed; a click clears any LabelLog label's text, then has
 * the game manager check and save the score.
 */
using UnityEngine;

public class PopupNewRecordOKButton : MonoBehaviour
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
		GameObject obj = GameObject.Find("LabelLog");
		
		// Skipped when no such object is found, so saving still runs.
		if(obj != null)
			obj.GetComponent<UILabel>().text = string.Empty;
		
		ManagerGame.Instance.CheckAndSaveScore();
	}	
	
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
