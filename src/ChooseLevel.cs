/*
 * Level select button: an unlocked level hides its lock sprite, and a click stores the chosen
 * level and loads the Game scene.
 */
using UnityEngine;

public class ChooseLevel : MonoBehaviour
{

		public int levelNumber;

		private UI2DSprite cadeado;

		private bool canStart;

		void Awake ()
		{
				cadeado = transform.parent.FindChild ("sp_lock").GetComponent<UI2DSprite> ();
		}

		void Start ()
		{
				// Level 1 is marked unlocked every time, so its button always works;
				// GameManager.Final writes the same level<N>livre keys for later levels.
				PlayerPrefs.SetInt ("level1livre", 1);

				if (PlayerPrefs.GetInt ("level" + levelNumber + "livre") != 0) {
						cadeado.enabled = false;
						canStart = true;
				}
		}

		void OnClick ()
		{
				if (canStart) {
						PlayerPrefs.SetInt ("level", levelNumber);
						Application.LoadLevel ("Game");
				}

		}
}
