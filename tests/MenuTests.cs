/*
 * Exercises the main menu and shared services: warnings, button touches with their scale feedback,
 * the back key, the loading screen, mute persistence, sound effects and layout helpers. Touches go
 * through Host as mouse down, held and up events across frames, and scene changes are checked
 * through Application.loadedLevelName and ManagerScene's scene history. Several tests rebuild a
 * scene with Host.AddScene or Host.Reset to reach a state the normal start does not give.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : AppTest
{
	[Fact]
	public void MainMenuPlaysMusicAndShowsTheFirstDueWarningCentred()
	{
		// A first odometer date DAYS_TO_REVISION days back makes the oil change due, and it is the
		// warning shown.
		PlayerPrefs.SetString("firstPedometerDate", DaysAgo(ConfigMainMenu.DAYS_TO_REVISION));
		PlayerPrefs.SetString("revisionDone0", DaysAgo(1));
		Host.LoadScene("MainMenu");
		Host.Frame();

		ConfigMainMenu menu = Object.FindObjectOfType<ConfigMainMenu>();
		Assert.True(menu.warning.activeSelf);
		Assert.Equal(ConfigMainMenu.WARNING_OIL_CHANGE, menu.textWarning.text);
		// The text is centred on half its rendered width plus 0.5, and the icon sits 0.5 to the
		// left of the text.
		float half = menu.textWarning.renderer.bounds.size.x / 2f;
		Assert.Equal(-half + 0.5f, menu.textWarning.transform.localPosition.x, 3);
		Assert.Equal(-0.5f - half + 0.5f, menu.iconWarning.transform.localPosition.x, 3);
		Assert.Contains("MusicGame", Played());
	}

	[Fact]
	public void NoWarningWhileNothingIsDue()
	{
		// The warnings string holds four 0/1 flags, all 0 when nothing is due.
		Assert.Equal("0-0-0-0", ManagerStorage.Instance.GetMainMenuWarnings());
		Assert.False(Object.FindObjectOfType<ConfigMainMenu>().warning.activeSelf);
	}

	[Fact]
	public void ATouchOnAButtonChangesTheSceneAndKeepsTheHistory()
	{
		Vector2 game = FirstScene.ScreenPoint("ButtonGame");
		Host.MouseDown(game);
		Host.Frame();
		// While the button is held it is scaled to 1.2; the scene changes only after the release,
		// two frames later.
		Assert.Equal(1.2f, GameObject.Find("ButtonGame").transform.localScale.x, 3);
		Host.MouseUp(game);
		Host.Frame();
		Host.Frame();

		Assert.Equal("Level", Application.loadedLevelName);
		Assert.Equal(new[] { ManagerScene.SceneType.Level }, ManagerScene.Instance.scenesHistoric);
		Assert.Contains("Click", Played());
	}

	[Fact]
	public void ASceneHoldingAnotherInputManagerHandlesATouchOnce()
	{
		Host.AddScene("MainMenu", () =>
		{
			FirstScene.BuildMainMenu();
			// A second ManagerInput in the scene must not handle the touch again: the history must
			// hold a single Level entry.
			new GameObject("ManagerInput").AddComponent<ManagerInput>();
		});
		Host.LoadScene("MainMenu");
		Host.Frame();
		Host.Tap(FirstScene.ScreenPoint("ButtonGame"));

		Assert.Equal(new[] { ManagerScene.SceneType.Level }, ManagerScene.Instance.scenesHistoric);
	}

	[Fact]
	public void DraggingOffAButtonBeforeReleaseGivesNoClick()
	{
		Vector2 game = FirstScene.ScreenPoint("ButtonGame");
		Host.MouseDown(game);
		Host.Frame();
		// Moving off the button while it is held resets its scale to 1, and releasing over it
		// afterwards gives no click, while the tap on the site button in between still opens the
		// URL.
		Host.MouseHeld(new Vector2(5, 5));
		Host.Frame();
		Assert.Equal(1f, GameObject.Find("ButtonGame").transform.localScale.x, 3);
		Host.Tap(FirstScene.ScreenPoint("ButtonSite"));
		Host.MouseUp(game);
		Host.Frame();

		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Contains("OpenURL: http://www.bike-site.example/", Host.Logs);
	}

	[Fact]
	public void TheBackKeyGoesBackPerScene()
	{
		ManagerScene.Instance.ChangeScene(ManagerScene.SceneType.Tutorial);
		Host.Frame();
		// Escape steps back one scene each time: Tutorial to Level, then Level to MainMenu.
		Host.KeyUp(KeyCode.Escape);
		Host.Frame();
		Assert.Equal("Level", Application.loadedLevelName);

		Host.KeyUp(KeyCode.Escape);
		Host.Frame();
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TheLoadingScreenHidesItsPiecesAsTheSceneLoadsBehindIt()
	{
		ManagerScene.Instance.ChangeSceneWithLoading(ManagerScene.SceneType.Revision);
		Host.Frame();
		Assert.Equal("Loading", Application.loadedLevelName);
		GameObject[] pieces = Object.FindObjectOfType<ConfigLoading>().progressObjs;

		Host.Frame();
		Host.Frame();
		float progress = ManagerScene.Instance.async.progress;
		Assert.True(progress > 0f && progress < 1f);
		Host.Frame();
		// One loading piece is hidden per quarter of progress; for example, progress 0.6 hides
		// FloorToInt(2.4) = 2 of the pieces.
		Assert.Equal(Mathf.FloorToInt(progress * 4), pieces.Count(p => !p.activeSelf));

		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Revision", 10));
		Assert.Equal(ManagerScene.SceneType.Revision, ManagerScene.Instance.scenesHistoric.Last());
	}

	[Fact]
	public void MuteIsKeptBetweenRunsAndSilencesEffects()
	{
		Host.Tap(FirstScene.ScreenPoint("ButtonMute"));
		Assert.True(GameObject.Find("ButtonMute").transform.FindChild("IconOff").gameObject.activeSelf);

		// Reset, Register and Start imitate a relaunch; mute must come back from PlayerPrefs, so
		// the second run starts muted.
		Host.Reset();
		Scenes.Register();
		FirstScene.Start();
		Host.Frame();
		Assert.True(ManagerAudio.Instance.GetMute());
		Assert.False(GameObject.Find("ButtonMute").transform.FindChild("IconOn").gameObject.activeSelf);
		ManagerAudio.Instance.PlaySound(ManagerAudio.SoundEffectType.Click);
		Assert.Empty(Played());

		ManagerAudio.Instance.SetMute(false);
		ManagerAudio.Instance.PlaySound(ManagerAudio.SoundEffectType.Points1);
		Assert.Equal(new[] { "Points1" }, Played());
	}

	[Fact]
	public void EffectsByLayerAndTheMotorLoopPausedAndResumed()
	{
		AudioManager sfx = new GameObject("AudioManager").AddComponent<AudioManager>();
		// Five layers give only the three effects asserted, in that order; the menu music is
		// filtered out of the played list.
		foreach (int layer in new[] { 9, 10, 13, 18, 19 }) sfx.PlaySFX(layer);
		Assert.Equal(new[] { "HitCone", "HitStone", "HitHole" }, Played().Where(n => n != "MusicGame"));

		ManagerAudio.Instance.PlaySound(ManagerAudio.SoundEffectType.BikeMotorLoop);
		AudioSource motor = ManagerAudio.Instance.Sources().Single(s => s.clip != null && s.clip.name == "BikeMotorLoop");
		Assert.True(motor.loop && motor.isPlaying);
		// Pausing and resuming act on the looping motor source itself, which the test finds by its
		// clip name.
		ManagerAudio.Instance.PauseResumeMotorSound(true);
		Assert.True(motor.isPaused);
		ManagerAudio.Instance.PauseResumeMotorSound(false);
		Assert.True(motor.isPlaying);
	}

	[Fact]
	public void TheMenuOpensTheSiteAndShowsAVideo()
	{
		Host.Tap(FirstScene.ScreenPoint("ButtonSite"));
		Host.Tap(FirstScene.ScreenPoint("ButtonWatchVideo"));

		Assert.Contains("OpenURL: http://www.bike-site.example/", Host.Logs);
		Assert.Equal(1, VideoAds.videosShown);
	}

	[Fact]
	public void LayoutHelpersAnchorWrapAndFollow()
	{
		GameObject anchored = new GameObject("Anchored");
		anchored.AddComponent<SpriteRenderer>();
		anchored.AddComponent<AnchorObject>().SetAnchor(AnchorObject.AnchorType.TopLeft);
		// The expected x scales 5 by the stub screen's default 1024/768 aspect, so this check
		// depends on those default Screen values.
		Assert.Equal(-5f * 1024 / 768 + 0.5f, anchored.transform.position.x, 3);
		Assert.Equal(4.5f, anchored.transform.position.y, 3);

		GameObject textObject = new GameObject("Text");
		textObject.AddComponent<TextMesh>();
		ConfigText text = textObject.AddComponent<ConfigText>();
		text.maxSizeX = 1.35f;
		text.UpdateText("REVISÃO DOS FREIOS EM DIA");
		// With maxSizeX at 1.35 the text breaks into two lines at the space after REVISÃO DOS.
		Assert.Equal("REVISÃO DOS\nFREIOS EM DIA", text.GetComponent<TextMesh>().text);

		Follow follow = new GameObject("Camera").AddComponent<Follow>();
		follow.target = new GameObject("Rider").transform;
		follow.distanciaX = 4;
		Host.Frame();
		// The first frame leaves the camera at 0; once the target moves to 2 the camera is at 2 +
		// distanciaX = 6.
		Assert.Equal(0f, follow.transform.position.x);
		follow.target.localPosition = new Vector3(2, 0, 0);
		Host.Frame();
		Assert.Equal(6f, follow.transform.position.x);
	}
}
