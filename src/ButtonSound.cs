/*
 * Plays the configured sound effect through the audio manager on each click.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour
{
	public ManagerAudio.SoundEffectType soundType;
	
	private void CustomMouseClick()
	{
		ManagerAudio.Instance.PlaySound(soundType);
	}
}
