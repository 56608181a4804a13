/*
 * Swaps to pressedSprite while held and back on release; isDown lets leaving or re-entering during
 * a hold toggle the look without ending the press.
 */
using UnityEngine;

public class ButtonBehaviourSprite : MonoBehaviour {
	
	public SpriteRenderer spriteRenderer;
	
	private Sprite originalSprite;
	
	public Sprite pressedSprite;
	
	public bool isDown;
	
	void Start () {
		// Restore target for release and leave.
		originalSprite = spriteRenderer.sprite;
	}
	

	private void CustomMouseDown()
	{
		spriteRenderer.sprite = pressedSprite;
		isDown = true;
	}
	
	private void CustomMouseUp()
	{
		spriteRenderer.sprite = originalSprite;
		isDown = false;
	}
	
	private void CustomMouseEnter()
	{
		if(isDown)
		{
			spriteRenderer.sprite = pressedSprite;
		}
	}
	
	private void CustomMouseLeave()
	{
		if(isDown)
		{
			spriteRenderer.sprite = originalSprite;
		}
	}
}
