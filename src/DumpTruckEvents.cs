/*
 * Connects the dump truck to the shared event system. While enabled, it listens for completion and
 * progress events, forwarding completion to DumpingComplete and the event's DumpProgress value to
 * DumpProgress. DumpingStart and DumpingEnd raise matching events for other listeners.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using WelbeVel.Events.Api;



public class DumpTruckEvents : VehicleControllerEvents
{
	/// <summary>
	/// This concrete serializable subclass of UnityEvent&lt;float&gt; lets float-taking listeners
	/// such as a progress handler be assigned in the Inspector.
	/// </summary>
	[Serializable]
	public class OnDumpProgressEvent : UnityEvent<float>
	{

	}

	public UnityEvent DumpingComplete;
	public OnDumpProgressEvent DumpProgress;

	protected override void OnEnable()
	{
		base.OnEnable();

		this.AddListener<DumpingCompleteEvent>( OnDumpingCompleteEvent );
		this.AddListener<DumpingProgressEvent> ( OnDumpingProgressEvent );
	}

	/// <summary>
	/// Both listeners are removed here to pair with OnEnable, so re-enabling does not register them
	/// twice.
	/// </summary>
	private void OnDisable()
	{
		this.RemoveListener<DumpingCompleteEvent>( OnDumpingCompleteEvent );
		this.RemoveListener<DumpingProgressEvent> ( OnDumpingProgressEvent );
	}

	public void OnDumpingCompleteEvent( DumpingCompleteEvent e )
	{
		if( DumpingComplete != null )
		{
			DumpingComplete.Invoke();
		}
	}

	public void OnDumpingProgressEvent( DumpingProgressEvent e )
	{
		if( DumpProgress != null )
		{
			DumpProgress.Invoke(e.DumpProgress);
		}
	}

	public void DumpingStart()
	{
		RaiseEvent( new DumpingStartEvent() );
	}

	public void DumpingEnd()
	{
		RaiseEvent( new DumpingEndEvent() );
	}
}

public class DumpingStartEvent : WelbeVel.Events.Api.BaseEvent
{
}

public class DumpingEndEvent : WelbeVel.Events.Api.BaseEvent
{
}
