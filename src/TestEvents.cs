/*
 * Test harness on the event system. It logs fork and control-type events when ListenEvents is set,
 * and raises fork movement events on the LoaderAnimations found in the scene when RaiseEvents is
 * set. Each control event moves the fork in its own constructor, before it is raised.
 */
using UnityEngine;

using WelbeVel;
using WelbeVel.Events.Api;
using WelbeVel.Events.Impl;
using ForkLiftAnimations = LoaderAnimations;


/// <summary>
/// ForkLiftAnimations is the alias for LoaderAnimations declared above.
/// </summary>
public class TestEvents : EventController
{
	public bool RaiseEvents = false;
	public bool ListenEvents = false;
	
	private ForkLiftAnimations _forkLift = null;

	public TestEvents() { }

	private void Awake()
	{
		// Takes the first active LoaderAnimations in the scene. If none exists this stays null,
		// and the control event constructors then throw when they call it.
		_forkLift = FindObjectOfType<ForkLiftAnimations>();
	}

	/// <summary>
	/// Listeners are added in OnEnable, so changing ListenEvents while enabled throws the add and
	/// remove out of step.
	/// </summary>
	protected override void OnEnable()
	{
		// The base EventController setup runs first, before the listeners are added.
		base.OnEnable();
		if (ListenEvents)
		{
			this.AddListener<ForkLiftAtBeginEvent>(OnForkIsAtBegin);
			this.AddListener<ForkLiftAtEndEvent>(OnForkIsAtEnd);
			this.AddListener<ControTypeChangedEvent>(OnVehicleControlTypeChanged);
		}
	}

	/// <summary>
	/// The check matches OnEnable, so only listeners that were added are removed.
	/// </summary>
	private void OnDisable()
	{
		if (ListenEvents)
		{
			this.RemoveListener<ForkLiftAtBeginEvent>(OnForkIsAtBegin);
			this.RemoveListener<ForkLiftAtEndEvent>(OnForkIsAtEnd);
			this.RemoveListener<ControTypeChangedEvent>(OnVehicleControlTypeChanged);
		}

	}

	/// <summary>
	/// Both log lines show the animation name and State, where 0 is BEGIN and 1 is END.
	/// </summary>
	public void OnForkIsAtBegin(ForkLiftAtBeginEvent e) { Debug.Log(string.Format("Animation Event - Name : {0} - State : {1}", e.AnimationName, e.State)); }
	public void OnForkIsAtEnd(ForkLiftAtEndEvent e) { Debug.Log(string.Format("Animation Event - Name : {0} - State : {1}", e.AnimationName, e.State)); }
	public void OnVehicleControlTypeChanged(ControTypeChangedEvent e) { Debug.Log("OnVehicleControlTypeChanged - Control Type : " + e.ControlType); }
	
	public void ForkLiftUp()
	{
		// The fork moves inside the event's constructor, so with RaiseEvents off neither the move
		// nor the event happens.
		if (RaiseEvents) RaiseEvent(new ForkLiftControlUpEvent(_forkLift));
	}

	public void ForkLiftDown()
	{
		if (RaiseEvents) RaiseEvent(new ForkLiftControlDownEvent(_forkLift));
	}

	public void ForkLiftResetToZero()
	{
		if (RaiseEvents) RaiseEvent(new ForkLiftControlResetEvent(_forkLift));
	}

}

public class ForkLiftControlEvent : BaseEvent
{
	public ForkLiftAnimations ForkLift;

	/// <summary>
	/// Stores the animation component that listeners can read after the event is raised.
	/// </summary>
	public ForkLiftControlEvent(ForkLiftAnimations forkLift)
	{
		ForkLift = forkLift;
	}
}

public class ForkLiftControlUpEvent : ForkLiftControlEvent
{
	public ForkLiftControlUpEvent(ForkLiftAnimations forkLift) : base(forkLift)
	{
		// The movement runs as soon as the event object is built, before RaiseEvent hands it to
		// listeners.
		forkLift.GoUp();
	}
}

public class ForkLiftControlDownEvent : ForkLiftControlEvent
{
	public ForkLiftControlDownEvent(ForkLiftAnimations forkLift) : base(forkLift)
	{
		// Same as the up event, but the fork moves down at construction time.
		forkLift.GoDown();
	}
}

public class ForkLiftControlResetEvent : ForkLiftControlEvent
{
	public ForkLiftControlResetEvent(ForkLiftAnimations forkLift) : base(forkLift)
	{
		// Resets the fork when the event is constructed.
		forkLift.ResetToZero();
	}
}
