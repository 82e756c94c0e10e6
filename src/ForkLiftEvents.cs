/*
 * Each method raises a new fork begin or end event through the inherited RaiseEvent.
 */
using UnityEngine;


public class ForkLiftEvents : VehicleControllerEvents
{
	public ForkLiftEvents() { }

	public void ForkIsAtBegin() { RaiseEvent(new ForkLiftAtBeginEvent()); }
	public void ForkIsAtEnd() { RaiseEvent(new ForkLiftAtEndEvent()); }
}
