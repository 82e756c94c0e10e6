/*
 * Forwards trigger and collision enters from objects whose tag equals TagMask to UnityEvents,
 * passing this GameObject rather than the other one. With OneShot, listeners are removed after the
 * first match.
 */
using System;
using UnityEngine;
using UnityEngine.Events;


public class GenericCollisionTrigger : MonoBehaviour
{
	[Serializable]
	public class GenericCollisionEvent : UnityEvent<GameObject>
	{
	}

	public GenericCollisionEvent collisionHandler;

	public GenericCollisionEvent triggerHandler;

	/// <summary>
	/// Created on first access so code can add listeners even when no event was serialized.
	/// </summary>
	public GenericCollisionEvent CollisionHandler
	{
		get
		{
			if (collisionHandler == null)
			{
				collisionHandler = new GenericCollisionEvent();
			}

			return collisionHandler;
		}
	}

	public GenericCollisionEvent TriggerHandler
	{
		get
		{
			if (triggerHandler == null)
			{
				triggerHandler = new GenericCollisionEvent();
			}

			return triggerHandler;
		}
	}

	public bool OneShot = false;
	public string TagMask;

	void OnTriggerEnter(Collider col)
	{
		if (triggerHandler != null && col.gameObject.tag == TagMask)
		{
			triggerHandler.Invoke(gameObject);

			if (OneShot)
			{
				// RemoveAllListeners clears only listeners added from code; ones set in the
				// Inspector still fire on later hits.
				triggerHandler.RemoveAllListeners();
			}
		}
	}

	void OnCollisionEnter(Collision col)
	{
		if (collisionHandler != null && col.gameObject.tag == TagMask)
		{
			collisionHandler.Invoke(gameObject);

			if (OneShot)
			{
				collisionHandler.RemoveAllListeners();
			}
		}
	}
}
