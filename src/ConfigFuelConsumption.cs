/*
 * Runs the fuel-consumption screens: a price comparison that picks ethanol or gasoline, a refuel
 * form, a result view and the history. Refuels are stored through Util as HistoricEntry records
 * kept newest first in PlayerPrefs. Each save re-sorts the list, and RecalculateAllHistoric then
 * rewrites every km/L value from pairs of neighbouring entries. isAlcoholBetter carries the fuel
 * choice from the comparison into the form, and isEditMode with historicIndex makes the same form
 * either add a new entry or overwrite one picked from the history. The tank level is shown as six
 * sprite divisions of a 12-litre tank.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;

public class ConfigFuelConsumption : MonoBehaviour
{
	public enum ScreenConsumptionType
	{
		Main,
		 Information,
		 AlcoholOrGas,
		 RegisterRefuel,
		 ResultConsumption,
		 Historic,
		 Welcome,
		 /// <summary>
		 /// TOTAL has no screen of its own; passing it to ShowScreen throws.
		 /// </summary>
		 TOTAL
	}

	#region Const
		
	public static readonly Color COLOR_GRAY = new Color(0.9333f, 0.9333f, 0.9333f);
	public static readonly Color COLOR_ORANGE = new Color(0.9931f, 0.2549f, 0);

	public const string TEXT_FAIL_ALCOHOL = "O CAMPO 'ETANOL' ESTÁ ERRADO!";
	public const string TEXT_FAIL_GAS = "O CAMPO 'GASOLINA' ESTÁ ERRADO!";
	public const string TEXT_ALCOHOL_ZERO = "O CAMPO 'ETANOL' NÃO PODE SER 0.";
	public const string TEXT_GAS_ZERO = "O CAMPO 'GASOLINA' NÃO PODE SER 0.";
	public const string TEXT_PEDOMETER = "O CAMPO 'KM ATUAL' ESTÁ ERRADO!";
	public const string TEXT_LITERS_TOTAL = "O CAMPO 'LITROS' ESTÁ ERRADO!";
	public const string TEXT_PEDOMETER_ACTUAL_EMPTY = "O CAMPO 'KM ATUAL' ESTÁ VAZIO.";
	public const string TEXT_LITERS_EMPTY = "O CAMPO 'LITROS' ESTÁ VAZIO.";
	public const string TEXT_DATE = "O CAMPO 'DATA' ESTÁ ERRADO!";
	public const string TEXT_LITERS_ZERO = "O CAMPO 'LITROS' NÃO PODE SER 0.";
	public const string TEXT_DESCRIPTION = "CÁLCULO BASEADO EM FUNÇÃO DO ÚLTIMO ABASTECIMENTO COM XXXXX EM YYYYY";
	public const string TEXT_BLANK = "BLANK";
	public const string TEXT_BLANK_SUB = "RESULTADO NO PRÓXIMO ABASTECIMENTO";
	/// <summary>
	/// With 12 litres split over 6 divisions, each full division stands for 2 litres.
	/// </summary>
	public const float MAX_TANK_FUEL = 12f;
	public const int AMOUNT_TANK_DIVISIONS = 6;

	#endregion

	#region Var
	public GameObject screenInformation;
	public GameObject screenMain;
	public GameObject screenAlcoholOrGas;
	public GameObject screenRegisterRefuel;
	public GameObject screenResultRefuel;
	public GameObject screenHistoric;
	public GameObject screenWelcome;
	public GameObject sealApprovalAlcohol;
	public GameObject sealApprovalGas;
	public TextMesh textLogFirst;
	public TextMesh textPriceAlcohol;
	public TextMesh textPriceGas;
	public GameObject buttonCalculate;
	public GameObject buttonContinue;
	public TextMesh textDate;
	public TextMesh textPedometerActual;
	public TextMesh textLiters;
	public TextMesh textLogSecond;
	public SpriteRenderer spriteAlcohol;
	public SpriteRenderer spriteGas;
	public SpriteRenderer[] tankFuelActual;
	public ConfigText textConsumptionActual;
	public ConfigText textDescription;
	public GameObject prefabPosition;
	public Sprite tankUnitFull;
	public Sprite tankUnitEmpty;
	public Sprite alcoholChoose;
	public Sprite alcoholNotChoose;
	public Sprite gasChoose;
	public Sprite gasNotChoose;

	private ConfigFuelConsumption.ScreenConsumptionType actualScreen;
	/// <summary>
	/// Starts as true, so the form preselects ethanol until MakeConclusion or SetAlcoholOrGas
	/// changes it.
	/// </summary>
	private bool isAlcoholBetter = true;
	private bool isEditMode;
	/// <summary>
	/// Index into the stored history list as it was when EditHistoric was called; it is reset to 0
	/// whenever edit mode ends.
	/// </summary>
	private int historicIndex;
	#endregion

	void Start ()
	{
		// With no stored history the first visit shows Welcome; otherwise it shows the history.
		HistoricEntry ultimoConsumo = Util.GetLastHistoricConsumption();
		if(ultimoConsumo == null)
		{
			this.actualScreen = ScreenConsumptionType.Welcome;
			this.ShowScreen(ScreenConsumptionType.Welcome);
		}
		else
		{
			this.actualScreen = ScreenConsumptionType.Historic;
			this.ShowScreen(ConfigFuelConsumption.ScreenConsumptionType.Historic);
		}
	}

	public void MakeConclusion ()
	{
		float alcoholResult = 0;
		float gasResult = 0;
	
		// Validação de Erros
		if (float.TryParse(textPriceAlcohol.text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out alcoholResult))
		{
			if(float.TryParse(textPriceGas.text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out gasResult))
			{
				if(alcoholResult != 0)
				{
					if(gasResult != 0)
					{
						// Ethanol wins when its price is below 70% of the gasoline price. For
						// example, 3,40 against 5,00 gives 0.68, so the alcohol seal shows; at
						// exactly 0.7 gasoline wins.
						if((alcoholResult / gasResult) < 0.7f)
						{
							this.textLogFirst.gameObject.SetActive(false);
							this.sealApprovalAlcohol.SetActive(true);
							this.sealApprovalGas.SetActive(false);
							isAlcoholBetter = true;
						}
						else
						{
							this.textLogFirst.gameObject.SetActive(false);
							this.sealApprovalAlcohol.SetActive(false);
							this.sealApprovalGas.SetActive(true);
							isAlcoholBetter = false;
						}
					}
					else
					{
						this.textLogFirst.text = TEXT_GAS_ZERO;
						this.textLogFirst.gameObject.SetActive(true);
					}
				}
				else
				{
					this.textLogFirst.text = TEXT_ALCOHOL_ZERO;
					this.textLogFirst.gameObject.SetActive(true);
				}
			}
			else
			{
				this.textLogFirst.text = TEXT_FAIL_GAS;
				this.textLogFirst.gameObject.SetActive(true);
			}
		}
		else
		{
			this.textLogFirst.text = TEXT_FAIL_ALCOHOL;
			this.textLogFirst.gameObject.SetActive(true);
		}
	}

	public void ChangeToRegisteRefuelScreen()
	{
		// ShowScreen runs first so the form is visible. After that the date defaults to today, the
		// fuel follows the comparison result, and the pedometer, litres, error text and tank are
		// cleared.
		ShowScreen(ConfigFuelConsumption.ScreenConsumptionType.RegisterRefuel);

		// Sets date to TODAY's date
		textDate.text = Util.ReturnDateNow();

		if(isAlcoholBetter)
		{
			SetAlcoholOrGas(true);
		}
		else
		{
			SetAlcoholOrGas(false);
		}
		textPedometerActual.text = string.Empty;
		textLiters.text = string.Empty;
		textLogSecond.text = string.Empty;
		SetTank(0);
	}

	public void ChangeToResultRefuelScreen()
	{
		// Variável
		float actualPedometer = 0;
		float literTotal = 0;
		DateTime dateTime;

		// Validation runs in this order: the date matches Util.FORMAT_DATE, the pedometer is not
		// empty, the litres are not empty, both numbers parse, and the litres are above zero. Each
		// failure writes its message to textLogSecond, and nothing is stored.
		if(DateTime.TryParseExact(textDate.text, Util.FORMAT_DATE, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime))
		{
			if(textPedometerActual.text.Replace(',', '.') != string.Empty)
			{
				if(textLiters.text.Replace(',', '.') != string.Empty)
				{
					if(float.TryParse(textPedometerActual.text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out actualPedometer))
					{
						if(float.TryParse(textLiters.text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out literTotal))
						{
							if(literTotal > 0)
							{
								// This is read before anything is inserted, so in the add path it
								// is the previous refuel that the new consumption is measured
								// against. A null result sends the entry down the first-refuel
								// branch.
								HistoricEntry lastHist = Util.GetLastHistoricConsumption();
								string fuelType = string.Empty;
								if(lastHist != null)
								{
									if(!isEditMode)
									{
										this.screenRegisterRefuel.SetActive(false);
										this.screenResultRefuel.SetActive(true);
										this.actualScreen = ScreenConsumptionType.ResultConsumption;

										// Kms are stored with the invariant culture, so they parse
										// back here the same way.
										float deltaPedometer = actualPedometer - float.Parse(lastHist.kms, CultureInfo.InvariantCulture);
										Debug.Log("deltaPedometer: " + deltaPedometer);

										// Litres used since the previous refuel are the tank after
										// that refuel minus what was left before this one (the
										// current tank minus the litres added). Example: previous
										// tank 6 (12 L), now 6 after adding 10 L, gives 12 − (12 −
										// 10) = 10 L; 300 km on that is 30 km/L.
										float newLiterValue = (GetTankInLiters(int.Parse(lastHist.tank)) - (GetTankInLiters(-1) - literTotal));
										Debug.Log("TankPast: " + GetTankInLiters(int.Parse(lastHist.tank)).ToString());
										Debug.Log("TankActual: " + GetTankInLiters(-1).ToString());
										Debug.Log("literTotal: " + literTotal);
										float resultOfConsumption = deltaPedometer / newLiterValue;

										this.textConsumptionActual.UpdateText(string.Format("{0:0.#} KM/L", resultOfConsumption).Replace('.', ','));
										Util.SetLastHistoricConsumptionKmL(resultOfConsumption);

										string description = TEXT_DESCRIPTION;
										description = description.Replace("XXXXX", lastHist.fuelType);
										description = description.Replace("YYYYY", lastHist.date.ToString(Util.FORMAT_DATE));
										this.textDescription.UpdateText(description);


										// The new entry is stored with TEXT_BLANK as its km/L,
										// because its own consumption needs the next refuel;
										// RecalculateAllHistoric then fills in the entry before
										// it.
										fuelType = isAlcoholBetter ? "ETANOL" : "GASOLINA";
										Util.InsertNewFuelConsumption(dateTime, fuelType, TEXT_BLANK, actualPedometer.ToString(CultureInfo.InvariantCulture), literTotal.ToString(CultureInfo.InvariantCulture), GetTank().ToString());


										// Reordernando o Histórico
										List<HistoricEntry> list = Util.GetHistoricFromPlayerPrefs(); 
										// Newest first, ties broken by km, the highest first.
										list = Util.NewestFirst(list);
										Util.SetHistoricToPlayerPrefs(list);

										this.RecalculateAllHistoric();
									}
									else
									{
										Debug.Log("EDIT MODE!!");

										List<HistoricEntry> list = Util.GetHistoricFromPlayerPrefs(); 
										// historicIndex points into the list as it was stored when
										// editing began; only saves re-sort the list, and this
										// path ends with one.
										HistoricEntry histEntry = list[historicIndex];
										fuelType = isAlcoholBetter ? "ETANOL" : "GASOLINA";
										histEntry.date = dateTime;
										histEntry.fuelType = fuelType;
										histEntry.kms = actualPedometer.ToString(CultureInfo.InvariantCulture);
										histEntry.liters = literTotal.ToString(CultureInfo.InvariantCulture);
										histEntry.tank = GetTank().ToString();
										list[historicIndex] = histEntry;

										// Reordernando o Histórico
										list = Util.NewestFirst(list);
										Util.SetHistoricToPlayerPrefs(list);
										this.RecalculateAllHistoric();

										// Leaving edit mode hides only the form and re-enables the
										// history objects; it does not call ShowScreen.
										this.isEditMode = false;
										this.historicIndex = 0;
										this.screenRegisterRefuel.SetActive(false);
										FindObjectOfType<ConfigHistoric>().EnableAllGameObj();
									}
								}
								else
								{
									// The first refuel has nothing to compare against, so it is
									// stored blank and the history is shown instead of a result.
									fuelType = isAlcoholBetter ? "ETANOL" : "GASOLINA";
									Util.InsertNewFuelConsumption(dateTime, fuelType, TEXT_BLANK, actualPedometer.ToString(CultureInfo.InvariantCulture), literTotal.ToString(CultureInfo.InvariantCulture), GetTank().ToString());
									ShowScreen(ConfigFuelConsumption.ScreenConsumptionType.Historic);
								}

								// Runs for both new and edited entries; the stored last pedometer is
								// the newest entry's, so an edit of an old entry leaves it.
								ManagerStorage.Instance.SetLastPedometer(float.Parse(Util.GetLastHistoricConsumption().kms, CultureInfo.InvariantCulture));
								ManagerStorage.Instance.SetLastPedometerDate(Util.ReturnDateNow());

								// Reached after every successful save, whether the entry is new or
								// edited.
								Util.TryMakePush();
							}
							else
							{
								// Reached for zero or negative litres; zero gets its own message.
								textLogSecond.text = (literTotal == 0) ? TEXT_LITERS_ZERO : TEXT_LITERS_TOTAL;
								textLogSecond.gameObject.SetActive(true);
							}
						}
						else
						{
							this.textLogSecond.text = TEXT_LITERS_TOTAL;
							this.textLogSecond.gameObject.SetActive(true);
						}
					}
					else
					{
						this.textLogSecond.text = TEXT_PEDOMETER;
						this.textLogSecond.gameObject.SetActive(true);
					}	
				}
				else
				{
					textLogSecond.text = TEXT_LITERS_EMPTY;
					textLogSecond.gameObject.SetActive(true);	
				}
			}
			else
			{
				textLogSecond.text = TEXT_PEDOMETER_ACTUAL_EMPTY;
				textLogSecond.gameObject.SetActive(true);
			}
		}
		else
		{
			textLogSecond.text = TEXT_DATE;
			textLogSecond.gameObject.SetActive(true);
		}
	}

	public void ChangeToFuelConsumptionScreen()
	{
		HistoricEntry ultimoConsumo = Util.GetLastHistoricConsumption();
		if(ultimoConsumo == null)
		{
			this.actualScreen = ScreenConsumptionType.Welcome;
			this.ShowScreen(ScreenConsumptionType.Welcome);
		}
		else
		{
			this.actualScreen = ScreenConsumptionType.Historic;
			this.ShowScreen(ScreenConsumptionType.Historic);
		}
	}

	public void SetAlcoholOrGas(bool setAlcohol)
	{
		if(setAlcohol)
		{
			spriteAlcohol.sprite = alcoholChoose;
			spriteGas.sprite = gasNotChoose;
			isAlcoholBetter = true;
		}
		else
		{
			spriteAlcohol.sprite = alcoholNotChoose;
			spriteGas.sprite = gasChoose;
			isAlcoholBetter = false;
		}
	}

	/// <summary>
	/// Fills the first amount divisions and empties the rest, so SetTank(0) shows an empty tank.
	/// </summary>
	public void SetTank(int amount)
	{
		for(int i = 0; i < amount; i++)
			tankFuelActual[i].sprite = tankUnitFull;

		for(int i = amount; i < AMOUNT_TANK_DIVISIONS; i++)
			tankFuelActual[i].sprite = tankUnitEmpty;
	}

	public int GetTank()
	{
		int i = 0;
		// Counts full divisions from the first one and stops at the first empty one, so the result
		// is the length of the leading full run, from 0 to 6.
		while(i != AMOUNT_TANK_DIVISIONS && tankFuelActual[i].sprite == tankUnitFull)
		{
			i++;
		}

		return i;
	}

	public float GetTankInLiters(int amount = -1)
	{
		// A value of -1 means the tank currently shown in the form; any other amount is a count of
		// divisions, e.g. 3 gives 12 × 3 / 6 = 6 litres.
		if(amount == -1)
		{
			// Default = ACTUAL
			return (MAX_TANK_FUEL * GetTank()) / AMOUNT_TANK_DIVISIONS;
		}
		else
		{
			return (MAX_TANK_FUEL * amount) / AMOUNT_TANK_DIVISIONS;
		}
	}

	public void SkipToSecondScreen()
	{
		ChangeToRegisteRefuelScreen();
	}

	public void ShowScreen(ConfigFuelConsumption.ScreenConsumptionType type)
	{
		// Main and Information only swap those two root objects and leave actualScreen unchanged.
		// Any other type turns on Main, hides all five sub-screens, then shows the requested one;
		// a type with no case, such as TOTAL, throws.
		if(type == ScreenConsumptionType.Main)
		{
			this.screenMain.SetActive(true);
			this.screenInformation.SetActive(false);
		}
		else if(type == ScreenConsumptionType.Information)
		{
			this.screenInformation.SetActive(true);
			this.screenMain.SetActive(false);
		}
		else
		{
			this.screenMain.SetActive(true);
			this.screenInformation.SetActive(false);

			this.screenAlcoholOrGas.SetActive(false);
			this.screenRegisterRefuel.SetActive(false);
			this.screenResultRefuel.SetActive(false);
			this.screenHistoric.SetActive(false);
			this.screenWelcome.SetActive(false);

			switch(type)
			{
			case ScreenConsumptionType.AlcoholOrGas:
				this.screenAlcoholOrGas.SetActive(true);
				break;
			case ScreenConsumptionType.RegisterRefuel:
				this.screenRegisterRefuel.SetActive(true);
				break;
			case ScreenConsumptionType.ResultConsumption:
				this.screenResultRefuel.SetActive(true);
				break;
			case ScreenConsumptionType.Historic:
				// The history objects are re-enabled before the screen is activated.
				screenHistoric.GetComponent<ConfigHistoric>().EnableAllGameObj();
				this.screenHistoric.SetActive(true);
				break;
			case ScreenConsumptionType.Welcome:
				this.screenWelcome.SetActive(true);
				break;
			default:
				throw new Exception("!!! ERRO !!! ConfigFuelConsumption - Tipo de tela inexistente");
			}

			this.actualScreen = type;
		}
	}

	public void ButtonBack()
	{
		// With no history this returns to Welcome. In edit mode it leaves edit mode the same way a
		// saved edit does; otherwise it shows the history.
		HistoricEntry ultimoConsumo = Util.GetLastHistoricConsumption();
		if(ultimoConsumo == null)
		{
			ShowScreen(ScreenConsumptionType.Welcome);
		}
		else
		{
			if(!isEditMode)
			{
				ShowScreen(ScreenConsumptionType.Historic);
			}
			else
			{
				this.isEditMode = false;
				this.historicIndex = 0;
				this.screenRegisterRefuel.SetActive(false);
				FindObjectOfType<ConfigHistoric>().EnableAllGameObj();
			}
		}
	}

	public void ClearComparativeField()
	{
		// "0,000" uses the comma form that MakeConclusion accepts after replacing the comma.
		textPriceAlcohol.text = "0,000";
		textPriceGas.text = "0,000";
		sealApprovalAlcohol.SetActive(false);
		sealApprovalGas.SetActive(false);
		this.isAlcoholBetter = true;
	}

	public void EditHistoric(HistoricEntry histEntry, int index)
	{
		Debug.Log("ENTER ON EDIT MODE!!");
		// Opens the form over the current screen without calling ShowScreen and fills it from the
		// entry. Stored dots become commas to match the form's input, and the tank string must
		// parse as an int.
		this.isEditMode = true;
		this.historicIndex = index;
		this.screenRegisterRefuel.SetActive(true);

		textDate.text = histEntry.date.ToString(Util.FORMAT_DATE);
		textPedometerActual.text = histEntry.kms.Replace('.', ',');
		if(histEntry.fuelType == "ETANOL")
			SetAlcoholOrGas(true);
		else
			SetAlcoholOrGas(false);
		textLiters.text = histEntry.liters.Replace('.', ',');
		SetTank(int.Parse(histEntry.tank));
	}

	public void RecalculateAllHistoric()
	{
		List<HistoricEntry> list = Util.GetHistoricFromPlayerPrefs();
		// The list is newest first, so each pass compares list[i] with the older list[i+1] and
		// stores the consumption on the older entry, whose fuel was used up. With fewer than two
		// entries the loop is skipped.
		if(list.Count >= 2)
		{
			for(int i = list.Count-2; i >= 0; i--)
			{
				Debug.Log(" --- " + i +  " --- ");
				HistoricEntry histEntryLast = list[i];
				HistoricEntry histEntryPast = list[i+1];
				string consumption = string.Empty;

				float deltaPedometer = float.Parse(histEntryLast.kms, CultureInfo.InvariantCulture) - float.Parse(histEntryPast.kms, CultureInfo.InvariantCulture);
				Debug.Log("pedometerActual: " + float.Parse(histEntryLast.kms, CultureInfo.InvariantCulture));
				Debug.Log("pedometerLast: " + float.Parse(histEntryPast.kms, CultureInfo.InvariantCulture));
				Debug.Log("deltaPedometer: " + deltaPedometer);

				// Same formula as the add path, using the newer entry's tank and litres against
				// the older entry's tank.
				float deltaLiter = (GetTankInLiters(int.Parse(histEntryPast.tank)) - (GetTankInLiters(int.Parse(histEntryLast.tank)) - float.Parse(histEntryLast.liters, CultureInfo.InvariantCulture)));
				Debug.Log("TankPast: " + GetTankInLiters(int.Parse(histEntryPast.tank)).ToString());
				Debug.Log("TankActual: " + GetTankInLiters(int.Parse(histEntryLast.tank)));
				Debug.Log("literTotal: " + float.Parse(histEntryLast.liters, CultureInfo.InvariantCulture));
				Debug.Log("deltaLiter: " + deltaLiter);

				float resultOfConsumption = deltaPedometer / deltaLiter;

				histEntryPast.kmPerLitter = resultOfConsumption.ToString(CultureInfo.InvariantCulture);
				Debug.Log("Consumption: " + histEntryPast.kmPerLitter);
				list[i+1] = histEntryPast;
			}
		}
		// Primeiro regsitro
		list[0].kmPerLitter = TEXT_BLANK;

		Util.SetHistoricToPlayerPrefs(list);
	}
}
