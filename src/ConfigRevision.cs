/*
 * Runs a two-screen flow: the current km is entered on one screen, and the other shows whether
 * each of four revisions is due. Start opens the km screen when no km date is stored or the stored
 * date is older than ConfigMainMenu.DAYS_TO_UPDATE_KM days. A km that parses is saved with today's
 * date and leads to the revision screen. The public MarkRevisionDone handlers record a revision
 * through ManagerStorage and then redraw the labels.
 */
using UnityEngine;
using System.Globalization;

public class ConfigRevision : MonoBehaviour
{
	public const string TEXT_REVISION_DUE = "REVISÃO PENDENTE";
	public const string TEXT_REVISION_OK = "REVISÃO EM DIA";

	// First screen: the km. Second screen: the four revisions.
	public GameObject screenFirst;
	public GameObject screenSecond;

	public TextMesh textPedometer;
	public TextMesh textLog;

	// Brakes, oil change, tires and chain lubrication, in ManagerStorage.RevisionType order.
	public TextMesh[] textRevisions;

	void Start()
	{
		// The km is asked for while none is stored, or while the stored one is too old.
		string lastDate = ManagerStorage.Instance.GetLastPedometerDate();
		if (lastDate == string.Empty || ManagerStorage.DaysSince(lastDate) > ConfigMainMenu.DAYS_TO_UPDATE_KM)
			ChangeToFirstScreen();
		else
			ShowSecondScreen();
	}

	public void ChangeToFirstScreen()
	{
		screenFirst.SetActive(true);
		screenSecond.SetActive(false);
		textLog.gameObject.SetActive(false);

		// The date, not the km, shows whether a km was ever stored, so with no date the field
		// starts empty.
		if (ManagerStorage.Instance.GetLastPedometerDate() != string.Empty)
			textPedometer.text = ManagerStorage.Instance.GetLastPedometer().ToString();
		else
			textPedometer.text = string.Empty;
	}

	public void ChangeToSecondScreen()
	{
		float actualPedometer;
		// With commas turned into dots, "1234,5" and "1234.5" both parse as 1234.5 under the
		// invariant culture.
		string text = textPedometer.text.Replace(',', '.');

		if (text == string.Empty)
		{
			textLog.text = ConfigFuelConsumption.TEXT_PEDOMETER_ACTUAL_EMPTY;
			textLog.gameObject.SetActive(true);
		}
		else if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out actualPedometer))
		{
			textLog.text = ConfigFuelConsumption.TEXT_PEDOMETER;
			textLog.gameObject.SetActive(true);
		}
		else
		{
			// The km and its date are stored only after a successful parse; on either error the
			// log shows and the km screen stays.
			ManagerStorage.Instance.SetLastPedometer(actualPedometer);
			ManagerStorage.Instance.SetLastPedometerDate(Util.ReturnDateNow());
			Util.TryMakePush();

			ShowSecondScreen();
		}
	}

	public void ShowSecondScreen()
	{
		screenFirst.SetActive(false);
		screenSecond.SetActive(true);

		// Label i shows revision type i, so the array must follow the enum's order.
		for (int i = 0; i < textRevisions.Length; i++)
			textRevisions[i].text = ManagerStorage.Instance.IsRevisionDue((ManagerStorage.RevisionType)i) ? TEXT_REVISION_DUE : TEXT_REVISION_OK;
	}

	public void MarkRevisionDoneBrake()
	{
		MarkRevisionDone(ManagerStorage.RevisionType.Brake);
	}

	public void MarkRevisionDoneOilChange()
	{
		MarkRevisionDone(ManagerStorage.RevisionType.OilChange);
	}

	public void MarkRevisionDoneTires()
	{
		MarkRevisionDone(ManagerStorage.RevisionType.Tires);
	}

	public void MarkRevisionDoneChainLub()
	{
		MarkRevisionDone(ManagerStorage.RevisionType.ChainLub);
	}

	private void MarkRevisionDone(ManagerStorage.RevisionType type)
	{
		ManagerStorage.Instance.SetRevisionDone(type);
		ShowSecondScreen();
	}
}
