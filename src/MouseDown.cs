/*
 * Scales the object up by 20 percent while it is pressed and back to its start scale on release,
 * setting the scale every frame.
 */
using UnityEngine;

public class MouseDown : MonoBehaviour {
	public const float AMOUNT_SCALE = 1.2F;

	private Vector3 originalScale;
	private Vector3 pressedScale;

	private bool isPressed;
	private bool isHover;

	// Use this for initialization
	void Start () {
		// The scale is captured once here, so later scale changes from other code are overwritten
		// every frame.
		originalScale = transform.localScale;
		pressedScale = originalScale * AMOUNT_SCALE;
	}
	
	// Update is called once per frame
	void Update () {
		if(isPressed)
			transform.localScale = pressedScale;
		else
			transform.localScale = originalScale;
	}

	void OnPress(bool state)
	{
		isPressed = state;
	}
}
