using UnityEngine;

/// <summary>
/// Test counter for hitbox triggers; Counter can go negative.
/// </summary>
public class CheckHitboxes : MonoBehaviour
{
	public HitBox[] HitBoxes;
	public int Counter = 0;

	/// <summary>
	/// Listeners are added on enable and removed on disable so a disabled object gets no callbacks.
	/// </summary>
	private void OnEnable()
	{
		foreach(HitBox box in HitBoxes)
		{
			box.OnHitboxStateChanged.AddListener(OnHitBoxStateChanged);
		}
	}

	private void OnDisable()
	{
		foreach (HitBox box in HitBoxes)
		{
			box.OnHitboxStateChanged.RemoveListener(OnHitBoxStateChanged);
		}
	}

	private void OnHitBoxStateChanged(HitBoxState hitboxState, TriggerState triggerState)
	{
		// Only an exit (reported as None) decreases and only a Trigger enter increases; other pairs
		// just log.
		if (hitboxState == HitBoxState.None && triggerState == TriggerState.Exit) Counter--;
		if (hitboxState == HitBoxState.Trigger && triggerState == TriggerState.Enter) Counter++;

		Debug.Log("hitboxState : " + hitboxState + " - triggerState: " + triggerState);
	}
}
