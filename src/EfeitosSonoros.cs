/*
 * Sound toggle: Start shows the on or off icon that matches ManagerAudio's mute state, and each
 * click flips the mute state and swaps the icons.
 */
using UnityEngine;

public class EfeitosSonoros : MonoBehaviour {

	public UI2DSprite iconOn;
	public UI2DSprite iconOff;

	void Start()
	{
		
		if(ManagerAudio.Instance.GetMute()){
			DisableIcon();
		}else{
			EnableIcon();
		}

	}

	void OnClick()
	{
		if(ManagerAudio.Instance.GetMute()){
			EnableIcon();
			ManagerAudio.Instance.SetMute(false);
		}else{
			DisableIcon();
			ManagerAudio.Instance.SetMute(true);
		}
	}

	/// <summary>
	/// The icons are swapped through alpha and are not disabled, so both stay active.
	/// </summary>
	public void EnableIcon(){
		iconOn.alpha = 1;
		iconOff.alpha = 0;
	}

	public void DisableIcon(){
		iconOn.alpha = 0;
		iconOff.alpha = 1;
	}

}
