/*
 * Shows the on icon when audio is unmuted and the off icon when muted. It syncs at Start and flips
 * both the icons and the audio manager's mute state on each click.
 */
using UnityEngine;

public class ButtonMute : MonoBehaviour
{
	public GameObject iconOn;
	public GameObject iconOff;
	
	void Start()
	{		
		if (ManagerAudio.Instance.GetMute()) 
		{
			DisableIcon();
		}
		else 
		{
			EnableIcon();
		}
	}
	
	void CustomMouseClick()
	{
		if (ManagerAudio.Instance.GetMute()) 
		{
			EnableIcon();
			ManagerAudio.Instance.SetMute(false);
		}
		else 
		{
			DisableIcon();
			ManagerAudio.Instance.SetMute(true);
		}
		
	}
	
	public void EnableIcon()
	{
		iconOn.SetActive(true);
		iconOff.SetActive(false);
	}
	
	public void DisableIcon()
	{
		iconOn.SetActive(false);
		iconOff.SetActive(true);
	}
}
