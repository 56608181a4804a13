using UnityEngine;

public class ConfigTutorial : MonoBehaviour
{
	// One page shown at a time.
	public GameObject[] pages;

	public GameObject buttonPlay;
	public GameObject buttonBack;

	private int actualPage;

	void Start()
	{
		// Opened by starting level 1, the tutorial leads on to the game; opened by its own button,
		// it only goes back.
		buttonPlay.SetActive(!Util.hasClickedButtonTutorial);
		buttonBack.SetActive(Util.hasClickedButtonTutorial);

		ShowPage(0);
	}

	public void ShowNextTutorial()
	{
		if (actualPage < pages.Length - 1)
			ShowPage(actualPage + 1);
	}

	public void ShowPreviousTutorial()
	{
		if (actualPage > 0)
			ShowPage(actualPage - 1);
	}

	private void ShowPage(int index)
	{
		actualPage = index;

		for (int i = 0; i < pages.Length; i++)
			pages[i].SetActive(i == index);
	}
}
