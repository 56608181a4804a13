/*
 * Checks the level chooser and the tutorial that level 1 passes through. The constructor opens the
 * chooser from the main menu. The tests tap level buttons, or click the NGUI one, and then read
 * the loaded scene name, the stored "level" value, analytics screen names and the tutorial pages.
 * Locks are read from levelNlivre PlayerPrefs keys, so a test must reload the Level scene after
 * changing one.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelSelectTests : AppTest
{
	public LevelSelectTests()
	{
		Press(ManagerInput.ButtonType.MainMenu_ButtonGame);
		Host.Frame();
	}

	[Fact]
	public void ALockedLevelIsIgnoredAndAnUnlockedOneStarts()
	{
		Assert.False(GameObject.Find("ButtonLevel01").transform.FindChild("Lock").gameObject.activeSelf);
		Assert.True(GameObject.Find("ButtonLevel03").transform.FindChild("Lock").gameObject.activeSelf);
		// Level 3 is locked by default, so tapping it changes no scene and sends no analytics
		// screen.
		Host.Tap(FirstScene.ScreenPoint("ButtonLevel03"));
		Assert.Equal("Level", Application.loadedLevelName);
		Assert.Empty(Analytics.screens);

		PlayerPrefs.SetInt("level3livre", 1);
		// The lock is read when the scene loads, so the scene is reloaded after the flag is set.
		Host.LoadScene("Level");
		Host.Frame();
		Host.Tap(FirstScene.ScreenPoint("ButtonLevel03"));
		Assert.Equal(3, PlayerPrefs.GetInt("level"));
		Assert.Equal("Loading", Application.loadedLevelName);
		// An unlocked level stores its number, goes through the Loading scene and reports a screen
		// named "Fase03".
		Assert.Equal(new[] { "Fase03" }, Analytics.screens);
		Assert.Contains("ClickPlay", Played());
	}

	[Fact]
	public void TheNguiChooserStartsOnlyAnUnlockedLevel()
	{
		Click("bt_level");
		Host.Frame();
		Assert.Equal("Level", Application.loadedLevelName);

		PlayerPrefs.SetInt("level3livre", 1);
		Host.LoadScene("Level");
		Host.Frame();
		Assert.False(Find<UI2DSprite>("sp_lock").enabled);
		Click("bt_level");
		Host.Frame();
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal(3, PlayerPrefs.GetInt("level"));
	}

	[Fact]
	public void LevelOneGoesThroughTheTutorialThatPagesWithinItsPagesAndLeadsToPlay()
	{
		Host.Tap(FirstScene.ScreenPoint("ButtonLevel01"));
		Host.Frame();
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
		Assert.True(GameObject.Find("ButtonPlay") != null);
		Assert.Null(GameObject.Find("ButtonBack"));

		GameObject[] pages = Object.FindObjectOfType<ConfigTutorial>().pages;
		// Paging is clamped: left on the first page stays there, and four rights over three pages
		// stop on the last one.
		Press(ManagerInput.ButtonType.Tutorial_ArrowLeft);
		Assert.True(pages[0].activeSelf);
		for (int i = 0; i < 4; i++) Press(ManagerInput.ButtonType.Tutorial_ArrowRight);
		Assert.Equal(new[] { false, false, true }, pages.Select(p => p.activeSelf));
		Press(ManagerInput.ButtonType.Tutorial_ArrowLeft);
		Assert.True(pages[1].activeSelf);

		Host.Tap(FirstScene.ScreenPoint("ButtonPlay"));
		Assert.Equal("Loading", Application.loadedLevelName);
		// Play from the tutorial loads through Loading, and the game is recorded as the latest
		// scene in the history.
		Assert.Equal(ManagerScene.SceneType.Game, ManagerScene.Instance.scenesHistoric.Last());
	}

	[Fact]
	public void TheTutorialButtonShowsThePagesAndGoesBack()
	{
		Host.Tap(FirstScene.ScreenPoint("ButtonTutorial"));
		Host.Frame();
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.Null(GameObject.Find("ButtonPlay"));

		Host.Tap(FirstScene.ScreenPoint("ButtonBack"));
		Assert.Equal("Level", Application.loadedLevelName);
	}
}
