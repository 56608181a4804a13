/*
 * Forwards a click to the input manager singleton with this button's configured type.
 */
using UnityEngine;

public class ButtonGeneric : MonoBehaviour
{
	public ManagerInput.ButtonType type; 
	
	private void CustomMouseClick()
	{
		ManagerInput.Instance.PressButton(type);
	}
}
