using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

public class Util
{
	public const string FORMAT_DATE = "dd/MM/yyyy";
	public const int AMOUNT_LEVELS = 5;
	public const string TEXT_PUSH_UPDATE_KM = "ATUALIZE A QUILOMETRAGEM DA SUA MOTO!";
	public const string TEXT_SHARE = "FIZ XXXXX PONTOS NA FASE YYYYY!";

	private const string KEY_HISTORIC = "historic";
	private const string KEY_LEVEL_TO_SAVE = "levelToSaveToServer";
	private const int PUSH_ID_UPDATE_KM = 1;
	private const char SEPARATOR_ENTRY = '|';
	private const char SEPARATOR_FIELD = ';';

	// The manual's pages are the app's own assets.
	private const string MANUAL_FOLDER = "file:///android_asset/";
	private const string MANUAL_INDEX = "index.html";
	private const string MANUAL_MAINTENANCE = "6ManutencaoPeriodicaAjuste.html#";

	// The page of each UrlType, in its order: the index, then an anchor per item on the periodic
	// maintenance page.
	private static readonly string[] MANUAL_PAGES =
	{
		MANUAL_INDEX,
		MANUAL_MAINTENANCE + "freios",
		MANUAL_MAINTENANCE + "oleo",
		MANUAL_MAINTENANCE + "pneus",
		MANUAL_MAINTENANCE + "corrente"
	};

	public enum UrlType
	{
		Index,
		Brake,
		Oil,
		Tires,
		ChainLub
	}

	// False when the tutorial was opened by starting level 1, true when by its own button.
	public static bool hasClickedButtonTutorial;

	// The page that ConfigBikeManual loads.
	public static string manual_URL = MANUAL_FOLDER + MANUAL_INDEX;

	public static void SetManualUrl(UrlType type)
	{
		manual_URL = MANUAL_FOLDER + MANUAL_PAGES[(int)type];
	}

	public static void ShowVideo()
	{
		VideoAds.ShowVideo();
	}

	public static void ShareOnFacebook(int points, int level)
	{
		SocialShare.Post(TEXT_SHARE.Replace("XXXXX", points.ToString()).Replace("YYYYY", level.ToString()));
	}

	/// <summary>
	/// One flag per level, index 0 for level 1: true while that level's best is still to be sent.
	/// </summary>
	public static List<bool> GetLevelsToSaveToServer()
	{
		List<bool> levels = new List<bool>();
		for (int level = 1; level <= AMOUNT_LEVELS; level++)
			levels.Add(PlayerPrefs.GetInt(KEY_LEVEL_TO_SAVE + level) == 1);

		return levels;
	}

	public static void SetLevelToSaveToServer(int level, bool toSave)
	{
		PlayerPrefs.SetInt(KEY_LEVEL_TO_SAVE + level, toSave ? 1 : 0);
	}

	public static string ReturnDateNow()
	{
		return DateTime.Today.ToString(FORMAT_DATE, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The refuel log, newest first, as stored.
	/// </summary>
	public static List<HistoricEntry> GetHistoricFromPlayerPrefs()
	{
		List<HistoricEntry> list = new List<HistoricEntry>();
		string stored = PlayerPrefs.GetString(KEY_HISTORIC);
		if (stored == string.Empty)
			return list;

		foreach (string entry in stored.Split(SEPARATOR_ENTRY))
		{
			string[] fields = entry.Split(SEPARATOR_FIELD);
			HistoricEntry histEntry = new HistoricEntry();
			histEntry.date = DateTime.ParseExact(fields[0], FORMAT_DATE, CultureInfo.InvariantCulture);
			histEntry.fuelType = fields[1];
			histEntry.kmPerLitter = fields[2];
			histEntry.kms = fields[3];
			histEntry.liters = fields[4];
			histEntry.tank = fields[5];
			list.Add(histEntry);
		}

		return list;
	}

	public static void SetHistoricToPlayerPrefs(List<HistoricEntry> list)
	{
		string[] entries = new string[list.Count];
		for (int i = 0; i < list.Count; i++)
		{
			HistoricEntry e = list[i];
			entries[i] = string.Join(SEPARATOR_FIELD.ToString(), e.date.ToString(FORMAT_DATE, CultureInfo.InvariantCulture), e.fuelType, e.kmPerLitter, e.kms, e.liters, e.tank);
		}

		PlayerPrefs.SetString(KEY_HISTORIC, string.Join(SEPARATOR_ENTRY.ToString(), entries));
	}

	/// <summary>
	/// The log's order: newest first, and entries of the same date by km, the highest first.
	/// </summary>
	public static List<HistoricEntry> NewestFirst(List<HistoricEntry> list)
	{
		return list.OrderByDescending(he => he.date).ThenByDescending(he => float.Parse(he.kms, CultureInfo.InvariantCulture)).ToList();
	}

	public static HistoricEntry GetLastHistoricConsumption()
	{
		List<HistoricEntry> list = GetHistoricFromPlayerPrefs();
		return list.Count == 0 ? null : list[0];
	}

	public static void SetLastHistoricConsumptionKmL(float kmPerLitter)
	{
		List<HistoricEntry> list = GetHistoricFromPlayerPrefs();
		if (list.Count == 0)
			return;

		list[0].kmPerLitter = kmPerLitter.ToString(CultureInfo.InvariantCulture);
		SetHistoricToPlayerPrefs(list);
	}

	/// <summary>
	/// The new entry goes first, as the newest.
	/// </summary>
	public static void InsertNewFuelConsumption(DateTime date, string fuelType, string kmPerLitter, string kms, string liters, string tank)
	{
		List<HistoricEntry> list = GetHistoricFromPlayerPrefs();
		HistoricEntry histEntry = new HistoricEntry();
		histEntry.date = date;
		histEntry.fuelType = fuelType;
		histEntry.kmPerLitter = kmPerLitter;
		histEntry.kms = kms;
		histEntry.liters = liters;
		histEntry.tank = tank;
		list.Insert(0, histEntry);
		SetHistoricToPlayerPrefs(list);
	}

	/// <summary>
	/// Schedules the reminder to update the km DAYS_TO_UPDATE_KM days after the last km date,
	/// replacing the one scheduled before.
	/// </summary>
	public static void TryMakePush()
	{
		string lastDate = ManagerStorage.Instance.GetLastPedometerDate();
		if (lastDate == string.Empty)
			return;

		DateTime fireDate = DateTime.ParseExact(lastDate, FORMAT_DATE, CultureInfo.InvariantCulture).AddDays(ConfigMainMenu.DAYS_TO_UPDATE_KM);
		LocalNotifications.Cancel(PUSH_ID_UPDATE_KM);
		LocalNotifications.Schedule(PUSH_ID_UPDATE_KM, fireDate, TEXT_PUSH_UPDATE_KM);
	}
}
