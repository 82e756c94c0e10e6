/*
 * Turns each DumpingCompleteEvent into a call of the DumpingComplete UnityEvent, listening only
 * while the component is enabled.
 */
using UnityEngine.Events;
using WelbeVel.Events.Impl;

public class UIControlsEvents : EventController
{
	public UnityEvent DumpingComplete;

	protected override void OnEnable()
	{
		AddListener<DumpingCompleteEvent>(OnDumpingComplete);
	}

	private void OnDisable()
	{
		RemoveListener<DumpingCompleteEvent>(OnDumpingComplete);
	}

	private void OnDumpingComplete(DumpingCompleteEvent e)
	{
		if (DumpingComplete != null)
		{
			DumpingComplete.Invoke();
		}
	}
}
