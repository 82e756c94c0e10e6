/*
 * Transporter truck controls exposing RampUp and RampDown as callable actions.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class TransporterTruckController : VehicleCommonControls
{
	public void RampUp()
	{

	}

	public void RampDown()
	{

	}
}
