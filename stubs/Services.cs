// Stand-ins for the phone services the app calls: analytics, video ads, sharing and local
// notifications. They log and keep what they were asked; none reaches a network or a device.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Stand-in for the analytics service.</summary>
public static class Analytics
{
	public static readonly List<string> screens = new List<string>();

	public static void changeScreen(string screenName)
	{
		screens.Add(screenName);
		Debug.Log("Analytics: screen " + screenName);
	}
}

/// <summary>Stand-in for the video ad service: a video is always ready and is counted when shown.</summary>
public static class VideoAds
{
	public static int videosShown;

	public static void ShowVideo()
	{
		videosShown++;
		Debug.Log("VideoAds: showing a video");
	}
}

/// <summary>Stand-in for the social share service: it keeps the text that was posted.</summary>
public static class SocialShare
{
	public static readonly List<string> posts = new List<string>();

	public static void Post(string text)
	{
		posts.Add(text);
		Debug.Log("SocialShare: " + text);
	}
}

/// <summary>Stand-in for the device's local notifications: scheduled ones are kept by id.</summary>
public static class LocalNotifications
{
	public static readonly Dictionary<int, KeyValuePair<DateTime, string>> scheduled = new Dictionary<int, KeyValuePair<DateTime, string>>();

	public static void Schedule(int id, DateTime fireDate, string message)
	{
		scheduled[id] = new KeyValuePair<DateTime, string>(fireDate, message);
		Debug.Log("LocalNotifications: " + id + " at " + fireDate.ToString("yyyy-MM-dd") + ": " + message);
	}

	public static void Cancel(int id) { scheduled.Remove(id); }
}
