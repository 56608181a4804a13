using UnityEngine;
using System;
using System.Globalization;

public class ManagerStorage : MonoBehaviour
{
	public static ManagerStorage Instance { get; private set; }

	private const string KEY_PLAYER_NAME = "playerName";
	private const string KEY_LAST_PEDOMETER = "lastPedometer";
	private const string KEY_LAST_PEDOMETER_DATE = "lastPedometerDate";
	private const string KEY_FIRST_PEDOMETER_DATE = "firstPedometerDate";
	private const string KEY_REVISION_DONE = "revisionDone";

	/// <summary>
	/// The order of the main menu's warning flags.
	/// </summary>
	public enum RevisionType
	{
		Brake,
		OilChange,
		Tires,
		ChainLub
	}

	void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}

		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public string GetPlayerName()
	{
		return PlayerPrefs.GetString(KEY_PLAYER_NAME);
	}

	public void SetPlayerName(string name)
	{
		PlayerPrefs.SetString(KEY_PLAYER_NAME, name);
	}

	/// <summary>
	/// "brakes-oil-tires-chain", "1" where the revision is due, e.g. "0-1-0-0".
	/// </summary>
	public string GetMainMenuWarnings()
	{
		string[] flags = new string[4];
		for (int i = 0; i < flags.Length; i++)
			flags[i] = IsRevisionDue((RevisionType)i) ? "1" : "0";

		return string.Join("-", flags);
	}

	public float GetLastPedometer()
	{
		return PlayerPrefs.GetFloat(KEY_LAST_PEDOMETER);
	}

	public void SetLastPedometer(float km)
	{
		PlayerPrefs.SetFloat(KEY_LAST_PEDOMETER, km);
	}

	public string GetLastPedometerDate()
	{
		return PlayerPrefs.GetString(KEY_LAST_PEDOMETER_DATE);
	}

	/// <summary>
	/// The first date ever stored is kept too: revisions never marked count from it.
	/// </summary>
	public void SetLastPedometerDate(string date)
	{
		PlayerPrefs.SetString(KEY_LAST_PEDOMETER_DATE, date);

		if (!PlayerPrefs.HasKey(KEY_FIRST_PEDOMETER_DATE))
			PlayerPrefs.SetString(KEY_FIRST_PEDOMETER_DATE, date);
	}

	public void SetRevisionDone(RevisionType type)
	{
		PlayerPrefs.SetString(KEY_REVISION_DONE + (int)type, Util.ReturnDateNow());
	}

	/// <summary>
	/// Due once DAYS_TO_REVISION days have passed since it was last done, or since the first km was
	/// entered; nothing is due before a km is entered.
	/// </summary>
	public bool IsRevisionDue(RevisionType type)
	{
		string date = PlayerPrefs.GetString(KEY_REVISION_DONE + (int)type, PlayerPrefs.GetString(KEY_FIRST_PEDOMETER_DATE));

		return date != string.Empty && DaysSince(date) >= ConfigMainMenu.DAYS_TO_REVISION;
	}

	/// <summary>
	/// Whole days from a date in Util.FORMAT_DATE to today.
	/// </summary>
	public static int DaysSince(string date)
	{
		return (int)(DateTime.Today - DateTime.ParseExact(date, Util.FORMAT_DATE, CultureInfo.InvariantCulture)).TotalDays;
	}
}
