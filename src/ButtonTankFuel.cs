/*
 * On click, passes UnitNumber to the referenced configFuelConsumption's SetTank.
 */
using UnityEngine;

public class ButtonTankFuel : MonoBehaviour
{
	public bool isTankPast;
	public int UnitNumber;
	public ConfigFuelConsumption configFuelConsumption;
	
	void CustomMouseClick()
	{
		configFuelConsumption.SetTank(UnitNumber);
	}
}
