/*
 * A click shows a dimming background for up to three seconds and, after 0.3 seconds, shares the
 * total score label's value through Util; losing app focus hides the background early.
 */
using UnityEngine;

public class ShareFacebook : MonoBehaviour {
	
	public UILabel labelTotalText;
	public GameObject backgroundAlpha;

	
	void OnApplicationFocus( bool focusStatus ) {
		
		if(focusStatus == false && backgroundAlpha != null){
			backgroundAlpha.SetActive(false);
		}
	}
	
	void OnClick()
	{
		if(backgroundAlpha != null){
			backgroundAlpha.SetActive(true);
			Invoke("DisableAlphaBackground", 3);
		}
		Invoke("ShareOnFacebook", 0.3f);
	}

	void ShareOnFacebook(){

		// The label must hold a plain integer, or int.Parse throws.
		Util.ShareOnFacebook(int.Parse(labelTotalText.text),GameManager.level);

	}

	private void DisableAlphaBackground(){
		
		backgroundAlpha.SetActive(false);
		
	}
}
