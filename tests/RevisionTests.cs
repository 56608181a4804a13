/*
 * Tests the revision screen and the bike manual by driving the app through button presses and
 * frame steps, then checking the scene state and what was stored. OpenRevision and StoreKm prepare
 * each test: StoreKm writes a saved km and dates before the scene opens, and OpenRevision enters
 * the scene from the main menu. The tests cover refused and accepted km input, culture-independent
 * parsing, due revision items and how they are cleared, and which scene the manual returns to
 * depending on where it was opened from.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RevisionTests : AppTest
{
	/// <summary>
	/// Presses the main menu's revision button and then steps one frame, so that the scene load
	/// finishes before the ConfigRevision in the new scene is looked up.
	/// </summary>
	private static ConfigRevision OpenRevision()
	{
		Press(ManagerInput.ButtonType.MainMenu_ButtonRevisionControl);
		Host.Frame();
		return Object.FindObjectOfType<ConfigRevision>();
	}

	/// <summary>
	/// Saves a km of 8000 with both its last and first dates set to the same number of days back,
	/// so the revision scene opens with a known, aged reading.
	/// </summary>
	private static void StoreKm(int daysAgo)
	{
		PlayerPrefs.SetFloat("lastPedometer", 8000);
		PlayerPrefs.SetString("lastPedometerDate", DaysAgo(daysAgo));
		PlayerPrefs.SetString("firstPedometerDate", DaysAgo(daysAgo));
	}

	[Fact]
	public void TheKmIsRefusedWhenEmptyOrWrongAndStoredWhenGood()
	{
		ConfigRevision revision = OpenRevision();
		Assert.True(revision.screenFirst.activeSelf);
		Press(ManagerInput.ButtonType.Revision_Ok);
		// An empty field is refused with its own message, separate from the message for text that
		// is not a number.
		Assert.Equal(ConfigFuelConsumption.TEXT_PEDOMETER_ACTUAL_EMPTY, revision.textLog.text);
		// Text that is not a number keeps the first screen open and shows the log.
		revision.textPedometer.text = "doze mil";
		Press(ManagerInput.ButtonType.Revision_Ok);
		Assert.Equal(ConfigFuelConsumption.TEXT_PEDOMETER, revision.textLog.text);
		Assert.True(revision.screenFirst.activeSelf && revision.textLog.gameObject.activeSelf);

		// A comma decimal is accepted here and stored as 12500.5, which moves the scene on to the
		// second screen.
		revision.textPedometer.text = "12500,5";
		Press(ManagerInput.ButtonType.Revision_Ok);
		Assert.True(revision.screenSecond.activeSelf && !revision.screenFirst.activeSelf);
		Assert.Equal(12500.5f, ManagerStorage.Instance.GetLastPedometer());
		Assert.Equal(Util.ReturnDateNow(), ManagerStorage.Instance.GetLastPedometerDate());
		Assert.All(revision.textRevisions, t => Assert.Equal(ConfigRevision.TEXT_REVISION_OK, t.text));
		// Exactly one notification is scheduled, for today plus DAYS_TO_UPDATE_KM days; the Key of
		// its Value holds that date.
		Assert.Equal(System.DateTime.Today.AddDays(ConfigMainMenu.DAYS_TO_UPDATE_KM), LocalNotifications.scheduled.Single().Value.Key);

		// Editing shows the stored value again, now written with a dot: "12500,5" comes back as
		// "12500.5".
		Press(ManagerInput.ButtonType.Revision_EditPedometer);
		Assert.Equal("12500.5", revision.textPedometer.text);
		Press(ManagerInput.ButtonType.Revision_Back);
		Assert.True(revision.screenSecond.activeSelf);
		Assert.Equal("Revision", Application.loadedLevelName);
	}

	[Fact]
	public void OnACommaDecimalDeviceTheKmKeepsItsValue()
	{
		// pt-BR uses a comma as its decimal separator, so the same input has to give the same
		// stored value under this culture.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("pt-BR");
		ConfigRevision revision = OpenRevision();
		revision.textPedometer.text = "12500,5";
		Press(ManagerInput.ButtonType.Revision_Ok);
		Assert.Equal(12500.5f, ManagerStorage.Instance.GetLastPedometer());
	}

	[Fact]
	public void AnOldKmIsAskedAgainAndADueItemShowsOnBothScreensUntilMarked()
	{
		// One day past DAYS_TO_UPDATE_KM, the saved km counts as old and is asked for again, with
		// 8000 filled in.
		StoreKm(ConfigMainMenu.DAYS_TO_UPDATE_KM + 1);
		ConfigRevision revision = OpenRevision();
		Assert.True(revision.screenFirst.activeSelf);
		Assert.Equal("8000", revision.textPedometer.text);
		Press(ManagerInput.ButtonType.Revision_Ok);
		Assert.All(revision.textRevisions, t => Assert.Equal(ConfigRevision.TEXT_REVISION_DUE, t.text));

		Press(ManagerInput.ButtonType.Revision_MarkBrake);
		Press(ManagerInput.ButtonType.Revision_MarkChainLub);
		// The text order is Brake, Oil, Tires, Chain, so marking brake and chain lube clears
		// indexes 0 and 3 and leaves Oil and Tires due.
		Assert.Equal(new[] { ConfigRevision.TEXT_REVISION_OK, ConfigRevision.TEXT_REVISION_DUE, ConfigRevision.TEXT_REVISION_DUE, ConfigRevision.TEXT_REVISION_OK },
			revision.textRevisions.Select(t => t.text));

		Press(ManagerInput.ButtonType.Revision_Home);
		Host.Frame();
		// An item still due also appears as a warning on the main menu; the oil change warning is
		// shown here.
		Assert.Equal(ConfigMainMenu.WARNING_OIL_CHANGE, Object.FindObjectOfType<ConfigMainMenu>().textWarning.text);
		revision = OpenRevision();
		// Once a km is current, reopening the scene goes straight to the second screen.
		Assert.True(revision.screenSecond.activeSelf);
		Press(ManagerInput.ButtonType.Revision_MarkOilChange);
		Press(ManagerInput.ButtonType.Revision_MarkTires);
		// With all four items marked, the stored warnings string reads "0-0-0-0".
		Assert.Equal("0-0-0-0", ManagerStorage.Instance.GetMainMenuWarnings());
	}

	[Fact]
	public void TheManualOpensAtAnItemFromTheRevisionAndItsMessageGoesBack()
	{
		StoreKm(1);
		OpenRevision();
		Press(ManagerInput.ButtonType.Revision_ManualOil);
		Host.Frame();
		ConfigBikeManual manual = Object.FindObjectOfType<ConfigBikeManual>();
		Assert.Equal("file:///android_asset/6ManutencaoPeriodicaAjuste.html#oleo", manual.scriptWebview.url);
		UniWebViewEdgeInsets insets = manual.scriptWebview.insets;
		// The insets are compared in top, left, bottom, right order.
		Assert.Equal(new[] { 36, 259, 36, 0 }, new[] { insets.top, insets.left, insets.bottom, insets.right });
		Assert.True(manual.buttonBackRevision.activeSelf);
		Assert.Equal(278f, manual.buttonIndex.transform.localPosition.y);

		// A "back" message from the web view returns to Revision when the manual was opened from a
		// revision item.
		manual.scriptWebview.RaiseMessage(new UniWebViewMessage("back", new Dictionary<string, string> { { "actualurl", "file/android_asset/6ManutencaoPeriodicaAjuste.html#oleo" } }));
		Host.Frame();
		Assert.Equal("Revision", Application.loadedLevelName);
	}

	[Fact]
	public void TheManualFromTheMenuOpensItsIndexAndItsKeysGoBack()
	{
		Press(ManagerInput.ButtonType.MainMenu_ButtonBikeManual);
		Host.Frame();
		ConfigBikeManual manual = Object.FindObjectOfType<ConfigBikeManual>();
		Assert.Equal("file:///android_asset/index.html", manual.scriptWebview.url);
		Assert.False(manual.buttonBackRevision.activeSelf);
		// The same "back" message stays in BikeManual when the manual was opened from the menu.
		manual.scriptWebview.RaiseMessage(new UniWebViewMessage("back", new Dictionary<string, string> { { "actualurl", "file/android_asset/6ManutencaoPeriodicaAjuste.html#oleo" } }));
		Host.Frame();
		Assert.Equal("BikeManual", Application.loadedLevelName);

		// Raising key code 82 leaves the manual for MainMenu.
		manual.scriptWebview.RaiseKeyCode(82);
		Host.Frame();
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
