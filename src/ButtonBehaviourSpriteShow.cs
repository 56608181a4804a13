/*
 * Keeps spriteToShow hidden from Start and shows it only while the button is pressed or hovered,
 * hiding it again on release or leave.
 */
using UnityEngine;

public class ButtonBehaviourSpriteShow : MonoBehaviour {
	
	public GameObject spriteToShow;
	
	
	void Start () {
		spriteToShow.SetActive(false);
	}
	

	private void CustomMouseDown()
	{
		spriteToShow.SetActive(true);
	}
	
	private void CustomMouseUp()
	{
		spriteToShow.SetActive(false);
	}
	
	private void CustomMouseEnter()
	{
		spriteToShow.SetActive(true);
	}
	
	private void CustomMouseLeave()
	{
		spriteToShow.SetActive(false);
	}
}
