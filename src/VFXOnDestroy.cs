/*
 * Plays a named effect from the global handler at this object's position when it is destroyed,
 * optionally rotated to match the object tagged Player.
 */
using UnityEngine;
using WelbeVel.Effects.Api;

public class VFXOnDestroy : MonoBehaviour
{
	public bool WithRotation;

	public string VFXName = "Explosion";


	private void OnDestroy()
	{
		// Without a global handler, no effect plays.
		if (GlobalEffectsHandler.Instance != null)
		{
			if (WithRotation == true)
			{
				GameObject player = GameObject.FindGameObjectWithTag("Player");
				if (player != null)
				{
					Transform playerTransform = player.transform;
					GlobalEffectsHandler.Instance.Play(GlobalEffectsHandler.Instance.GetId(VFXName),
					                                   transform.position, playerTransform.rotation);
				}
				else
				{
					// With no Player found, the effect plays without rotation.
					GlobalEffectsHandler.Instance.Play(GlobalEffectsHandler.Instance.GetId(VFXName), transform.position);
				}
			}
			else
			{
				GlobalEffectsHandler.Instance.Play(GlobalEffectsHandler.Instance.GetId(VFXName), transform.position);
			}
		}
	}
}
