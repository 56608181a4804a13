/*
 * Turns a number into a sound effect through ManagerAudio; PlayerCollider passes the layer of each
 * trigger above layer 9 that the character enters.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	public	void PlaySFX(int numero){

		// Numbers outside 10 to 18 play nothing, including the finish layer 19; 12 and 13 share
		// the stone sound and 10 and 15 share the cone sound.
		switch(numero){

		case 10:
			ManagerAudio.Instance.PlaySound(ManagerAudio.SoundEffectType.HitCone);
			break;
		case 11:
			ManagerAudio.Instance.PlaySound(ManagerAudio.SoundEffectType.HitGarbage1);
			break;
		case 12:
			ManagerAudio.Instance.PlaySound(ManagerAudio.SoundEffectType.HitStone);
			break;
		case 13:
			ManagerAudio.Instance.PlaySound(ManagerAudio.SoundEffectType.HitStone);
			break;
		case 14:
			ManagerAudio.Instance.PlaySound(ManagerAudio.SoundEffectType.HitTire); 
			break;
		case 15:
			ManagerAudio.Instance.PlaySound(ManagerAudio.SoundEffectType.HitCone);
			break;
		case 16:
			ManagerAudio.Instance.PlaySound(ManagerAudio.SoundEffectType.Points2);
			break;
		case 17:
			ManagerAudio.Instance.PlaySound(ManagerAudio.SoundEffectType.Points1);
			break;
		case 18:
			ManagerAudio.Instance.PlaySound(ManagerAudio.SoundEffectType.HitHole);
			break;

		}
	}
}
