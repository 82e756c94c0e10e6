/*
 * Declares a vehicle controller that adds nothing to the shared vehicle controls it inherits.
 */
using UnityEngine;
using WelbeVel.Events.Impl;

public class BulldozerController : VehicleCommonControls
{
   
}
