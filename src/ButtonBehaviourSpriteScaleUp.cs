/*
 * Enlarges objectToScale by AMOUNT_SCALE while pressed or hovered and restores the scale captured
 * at Start on release or leave, so hover alone also triggers it.
 */
using UnityEngine;

public class ButtonBehaviourSpriteScaleUp : MonoBehaviour
{
	public GameObject objectToScale;
	
	public const float AMOUNT_SCALE = 1.2f;
	
	private Vector3 originalScale = Vector3.one;
	private Vector3 pressedScale = Vector3.one;
	
	private bool isDown;
	
	void Start () 
	{
		originalScale = objectToScale.transform.localScale;
		// For example, a scale of (1,1,1) becomes (1.2,1.2,1.2).
		pressedScale = originalScale * AMOUNT_SCALE;
	}
	
	private void CustomMouseDown()
	{
		objectToScale.transform.localScale = pressedScale;
	}
	
	private void CustomMouseUp()
	{
		objectToScale.transform.localScale = originalScale;
	}
	
	private void CustomMouseEnter()
	{
		objectToScale.transform.localScale = pressedScale;
	}
	
	private void CustomMouseLeave()
	{
		objectToScale.transform.localScale = originalScale;
	}
}
