using System;

/// <summary>
/// One refuel of the log. The numbers are kept as text, as they were typed; kmPerLitter is
/// "BLANK" until the next refuel measures it.
/// </summary>
public class HistoricEntry
{
	public DateTime date;
	public string fuelType;
	public string kmPerLitter;
	public string kms;
	public string liters;
	public string tank;
}
