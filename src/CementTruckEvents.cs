/*
 * Connects the cement truck to the shared event system. While enabled, it forwards
 * CementCompleteEvent to the CementComplete UnityEvent. CementStart and CementEnd raise matching
 * events for other listeners.
 */
using UnityEngine;
using UnityEngine.Events;
using WelbeVel.Events.Api;


public class CementTruckEvents : VehicleControllerEvents
{
	public UnityEvent CementComplete;

	protected override void OnEnable()
	{
		base.OnEnable();

		this.AddListener<CementCompleteEvent>( OnCementCompleteEvent );
	}

	/// <summary>
	/// Unsubscribing mirrors the subscription in OnEnable, so a disabled component stops reacting
	/// to completion events.
	/// </summary>
	private void OnDisable()
	{
		this.RemoveListener<CementCompleteEvent>( OnCementCompleteEvent );
	}

	public void OnCementCompleteEvent( CementCompleteEvent e )
	{
		if( CementComplete != null )
		{
			CementComplete.Invoke();
		}
	}

	public void CementStart()
	{
		RaiseEvent( new CementStartEvent() );
	}

	public void CementEnd()
	{
		RaiseEvent( new CementEndEvent() );
	}
}

public class CementStartEvent : WelbeVel.Events.Api.BaseEvent
{
}

public class CementEndEvent : WelbeVel.Events.Api.BaseEvent
{
}
