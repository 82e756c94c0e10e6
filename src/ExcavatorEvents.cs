/*
 * Each method raises a new event object through the inherited RaiseEvent.
 */
using UnityEngine;

public class ExcavatorEvents : VehicleControllerEvents
{
	public ExcavatorEvents() { }

	public void BucketIsOpen() { RaiseEvent(new ForkLiftAtBeginEvent()); }
	public void BucketIsClosed() {RaiseEvent(new ForkLiftAtEndEvent()); }
}
