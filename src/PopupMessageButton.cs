/*
 * Plays the click sound, then routes the click to the popup's Yes, No or Ok handler according to
 * type.
 */
using System;
using UnityEngine;

public class PopupMessageButton : MonoBehaviour
{
	public ManagerInput.ButtonType type;
	public PopupMessage scriptPopup;
	
	void CustomMouseClick()
	{
		ManagerAudio.Instance.PlaySound(ManagerAudio.SoundEffectType.Click);
		
		switch (type) 
		{
			case ManagerInput.ButtonType.PopupMessage_Yes: scriptPopup.functionButtonYes();
				break;
			
			case ManagerInput.ButtonType.PopupMessage_No: scriptPopup.functionButtonNo();
				break;
				
			case ManagerInput.ButtonType.PopupMessage_Ok: scriptPopup.functionButtonOk();
				break;
			
			// Any other button type throws, after the click sound has already played.
			default: throw new Exception("!!! ERRO !!! PopupMessageButton - Tipo de botão inexistente");
		}
	}
}
