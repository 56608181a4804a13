/*
 * Plays the skater sound through ManagerAudio when called, ignoring the number it is given.
 */
using UnityEngine;

public class AnimationSounds : MonoBehaviour {

	private void PlayAudio(int number){

		ManagerAudio.Instance.PlaySound(ManagerAudio.SoundEffectType.Skater);

	}
	
}
