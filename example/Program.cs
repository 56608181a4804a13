// Starts the app as the phone would: the first scene, then the frame loop, with one touch on the
// main menu's game button. What the scripts log is printed.
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Host.SetScreen(1024, 768, 160);
		Host.SceneLoaded += name => System.Console.WriteLine("[host] scene loaded: " + name);
		FirstScene.Start();
		for (int i = 0; i < 3; i++) Host.Frame();

		System.Console.WriteLine("[host] touch on ButtonGame");
		Host.Tap(FirstScene.ScreenPoint("ButtonGame"));
		Host.Frame();

		System.Console.WriteLine("[host] scene now: " + Application.loadedLevelName);
	}
}
