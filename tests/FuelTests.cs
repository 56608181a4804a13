/*
 * Drives the fuel-consumption screen as a user would. The constructor opens it from the main menu,
 * and each test writes into its text fields, presses button types and then reads back panels, log
 * texts, GUI labels and the stored history. Refuel fills in one refill and submits it. Its order
 * of steps matters: the fields must be filled and a tank chosen before Calculate2 is pressed. The
 * km/l figures are checked against the km differences between refills and against the device's
 * decimal comma.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FuelTests : AppTest
{
	/// <summary>
	/// Set only after the menu button has been pressed and one frame has run, so that the fuel
	/// scene is loaded when FindObjectOfType looks for its config.
	/// </summary>
	private readonly ConfigFuelConsumption fuel;

	public FuelTests()
	{
		Press(ManagerInput.ButtonType.MainMenu_FuelConsume);
		Host.Frame();
		fuel = Object.FindObjectOfType<ConfigFuelConsumption>();
	}

	/// <summary>
	/// Tank numbers are 1-based but the tapped objects are named from 0, so tank 5 taps "Tank4";
	/// GetTank later reports the same 1-based number, as the edit test shows.
	/// </summary>
	private void Refuel(string km, string liters, int tank)
	{
		fuel.textPedometerActual.text = km;
		fuel.textLiters.text = liters;
		Host.Tap(FirstScene.ScreenPoint("Tank" + (tank - 1)));
		Press(ManagerInput.ButtonType.FuelConsumption_Calculate2);
	}

	[Fact]
	public void PricesAreComparedAndAWrongPriceIsRefused()
	{
		Assert.True(fuel.screenWelcome.activeSelf);
		// The two price pairs bound the choice: 3,40 against 5,00 (ratio 0.68) approves alcohol,
		// while 3,50 against 5,00 (0.70) approves gas; prices are typed with a decimal comma.
		Press(ManagerInput.ButtonType.FuelConsumption_Historic);
		fuel.textPriceAlcohol.text = "3,40";
		fuel.textPriceGas.text = "5,00";
		Press(ManagerInput.ButtonType.FuelConsumption_Ok);
		Assert.True(fuel.sealApprovalAlcohol.activeSelf && !fuel.sealApprovalGas.activeSelf);
		fuel.textPriceAlcohol.text = "3,50";
		Press(ManagerInput.ButtonType.FuelConsumption_Ok);
		Assert.True(fuel.sealApprovalGas.activeSelf && !fuel.sealApprovalAlcohol.activeSelf);

		// Non-numeric text is refused with the alcohol failure message, and a gas price of 0 gets
		// its own message; both appear in textLogFirst, which must then be visible.
		fuel.textPriceAlcohol.text = "três";
		Press(ManagerInput.ButtonType.FuelConsumption_Ok);
		Assert.Equal(ConfigFuelConsumption.TEXT_FAIL_ALCOHOL, fuel.textLogFirst.text);
		fuel.textPriceAlcohol.text = "3,40";
		fuel.textPriceGas.text = "0";
		Press(ManagerInput.ButtonType.FuelConsumption_Ok);
		Assert.Equal(ConfigFuelConsumption.TEXT_GAS_ZERO, fuel.textLogFirst.text);
		Assert.True(fuel.textLogFirst.gameObject.activeSelf);

		// Clearing resets the gas price field to "0,000" and takes down the approval seal.
		Press(ManagerInput.ButtonType.FuelConsumption_ClearFields);
		Assert.Equal("0,000", fuel.textPriceGas.text);
		Assert.False(fuel.sealApprovalGas.activeSelf);
		Press(ManagerInput.ButtonType.FuelConsumption_Information);
		Assert.True(fuel.screenInformation.activeSelf && !fuel.screenMain.activeSelf);
		Press(ManagerInput.ButtonType.FuelConsumption_InformationOK);
		Assert.True(fuel.screenMain.activeSelf && !fuel.screenInformation.activeSelf);
	}

	[Fact]
	public void TwoRefuelsGiveKmPerLitreAndAnEditFromTheHistoryRecalculates()
	{
		Press(ManagerInput.ButtonType.FuelConsumption_Skip);
		Assert.Equal(Util.ReturnDateNow(), fuel.textDate.text);
		// After Skip, the first refill only records the odometer; no consumption can be computed
		// yet, so the screen goes straight to the history.
		Refuel("1000", "10", 5);
		Assert.True(fuel.screenHistoric.activeSelf);
		Assert.Equal(1000f, ManagerStorage.Instance.GetLastPedometer());

		Press(ManagerInput.ButtonType.FuelConsumption_RegisterRefuel);
		Press(ManagerInput.ButtonType.FuelConsumption_ChooseGas);
		// The second refill covers 1300 - 1000 = 300 km and is expected to read 50 KM/L; the
		// description names ETANOL, the fuel of the earlier refill, even though gas was chosen for
		// this one.
		Refuel("1300", "8", 6);
		Assert.True(fuel.screenResultRefuel.activeSelf);
		Assert.Equal("50 KM/L", fuel.textConsumptionActual.GetComponent<TextMesh>().text);
		Assert.Equal(ConfigFuelConsumption.TEXT_DESCRIPTION.Replace("XXXXX", "ETANOL").Replace("YYYYY", Util.ReturnDateNow()),
			fuel.textDescription.GetComponent<TextMesh>().text.Replace('\n', ' '));

		Press(ManagerInput.ButtonType.FuelConsumption_ResultOk);
		string day = System.DateTime.Today.ToString("dd/MM");
		// Rows are listed newest first as date, fuel, km, consumption; the newest row has no
		// consumption yet (TEXT_BLANK_SUB), and the 50,0 figure sits on the older refill's row.
		Assert.Equal(new[] { day, "GASOLINA", "1300", ConfigFuelConsumption.TEXT_BLANK_SUB, day, "ETANOL", "1000", "50,0" }, GUI.labels);

		// GUI button 1 opens the older row, which is the 1000 km, tank 5 refill, for editing.
		Host.PressGuiButton(1);
		Host.Frame();
		Assert.True(fuel.screenRegisterRefuel.activeSelf);
		Assert.Equal("1000", fuel.textPedometerActual.text);
		Assert.Equal(5, fuel.GetTank());
		// Moving that refill to 1100 km leaves 200 km instead of 300, so the same litres that gave
		// 50 now give 33,3.
		fuel.textPedometerActual.text = "1100";
		Press(ManagerInput.ButtonType.FuelConsumption_Calculate2);
		Host.Frame();
		Assert.Equal("33,3", GUI.labels.Last());
		Assert.False(fuel.screenRegisterRefuel.activeSelf);

		Press(ManagerInput.ButtonType.FuelConsumption_Back);
		Assert.True(fuel.screenHistoric.activeSelf);
		Press(ManagerInput.ButtonType.FuelConsumption_Home);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void AnEditOpensTheRowTappedWhenTheStoredHistoryIsOldestFirst()
	{
		// The newer refill is inserted before the older one; button 0 must still open the row
		// shown first, the 1300 km one, and the edit must replace that row's kms while 1000 stays.
		Util.InsertNewFuelConsumption(System.DateTime.Today, "GASOLINA", ConfigFuelConsumption.TEXT_BLANK, "1300", "8", "6");
		Util.InsertNewFuelConsumption(System.DateTime.Today.AddDays(-7), "ETANOL", "50", "1000", "10", "5");
		Press(ManagerInput.ButtonType.FuelConsumption_Back);
		Host.PressGuiButton(0);
		Host.Frame();
		Assert.Equal("1300", fuel.textPedometerActual.text);

		fuel.textPedometerActual.text = "1350";
		Press(ManagerInput.ButtonType.FuelConsumption_Calculate2);
		Assert.Equal(new[] { "1350", "1000" }, Util.GetHistoricFromPlayerPrefs().Select(h => h.kms));
	}

	[Fact]
	public void OnACommaDecimalDeviceTheNumbersKeepTheirValue()
	{
		// Under pt-BR, "1000,5" must be read as 1000.5 and not 10005: the 299,5 km span, against
		// the 300 that gave 50, comes out as 49,9, and the history keeps the text "1000,5".
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("pt-BR");
		Press(ManagerInput.ButtonType.FuelConsumption_Skip);
		Refuel("1000,5", "10", 5);
		Press(ManagerInput.ButtonType.FuelConsumption_RegisterRefuel);
		Refuel("1300", "8", 6);
		Assert.Equal("49,9 KM/L", fuel.textConsumptionActual.GetComponent<TextMesh>().text);

		Press(ManagerInput.ButtonType.FuelConsumption_ResultOk);
		string day = System.DateTime.Today.ToString("dd/MM");
		Assert.Equal(new[] { day, "ETANOL", "1300", ConfigFuelConsumption.TEXT_BLANK_SUB, day, "ETANOL", "1000,5", "49,9" }, GUI.labels);
	}

	[Fact]
	public void ARefuelWithAnEmptyOrWrongFieldIsRefused()
	{
		Press(ManagerInput.ButtonType.FuelConsumption_Skip);
		// Each refused refill writes its own message to textLogSecond; the cases cover an empty km
		// field, empty litres, non-numeric km, zero litres and an impossible date.
		Refuel("", "10", 3);
		Assert.Equal(ConfigFuelConsumption.TEXT_PEDOMETER_ACTUAL_EMPTY, fuel.textLogSecond.text);
		Refuel("1000", "", 3);
		Assert.Equal(ConfigFuelConsumption.TEXT_LITERS_EMPTY, fuel.textLogSecond.text);
		Refuel("mil", "10", 3);
		Assert.Equal(ConfigFuelConsumption.TEXT_PEDOMETER, fuel.textLogSecond.text);
		Refuel("1000", "0", 3);
		Assert.Equal(ConfigFuelConsumption.TEXT_LITERS_ZERO, fuel.textLogSecond.text);
		fuel.textDate.text = "31/02/2026";
		Refuel("1000", "10", 3);
		Assert.Equal(ConfigFuelConsumption.TEXT_DATE, fuel.textLogSecond.text);

		// No refused attempt may reach the stored history, and the form stays open.
		Assert.Empty(Util.GetHistoricFromPlayerPrefs());
		Assert.True(fuel.screenRegisterRefuel.activeSelf);
	}
}
