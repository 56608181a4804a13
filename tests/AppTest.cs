using System;
using System.Linq;
using UnityEngine;

// The engine stand-in keeps its state in statics, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the app afresh: empty storage, the first scene, one frame.</summary>
public abstract class AppTest
{
	protected AppTest(string serverUrl = "http://127.0.0.1:9")
	{
		// Invariant culture makes number and date formatting the same on every machine.
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		Host.Reset();
		PlayerPrefs.DeleteAll();
		Analytics.screens.Clear();
		SocialShare.posts.Clear();
		LocalNotifications.scheduled.Clear();
		VideoAds.videosShown = 0;
		Host.SetScreen(1024, 768, 160);
		Scenes.Register();
		FirstScene.Start(serverUrl);
		Host.Frame();
	}

	protected static void Press(ManagerInput.ButtonType type)
	{
		ManagerInput.Instance.PressButton(type);
		// A frame runs after each press so the test can see its effect.
		Host.Frame();
	}

	protected static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static void Click(string name)
	{
		GameObject.Find(name).SendMessage("OnClick");
	}

	protected static string[] Played()
	{
		return ManagerAudio.Instance.Sources().SelectMany(s => s.played).ToArray();
	}

	protected static string DaysAgo(int days)
	{
		// For example, 0 gives today and 1 gives yesterday, in the app's date format.
		return DateTime.Today.AddDays(-days).ToString(Util.FORMAT_DATE, System.Globalization.CultureInfo.InvariantCulture);
	}
}

static class Extensions
{
	public static AudioSource[] Sources(this ManagerAudio audio)
	{
		// Only sources on the audio manager's own game object count.
		return UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(s => s.gameObject == audio.gameObject).ToArray();
	}
}
