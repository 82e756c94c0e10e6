/*
 * Parents any object it collides with under a configured transform. Before taking the new object
 * it unparents the one it was holding, and it unparents the held object when contact with that
 * object ends.
 */
using UnityEngine;

public class Pickup : MonoBehaviour
{
	[SerializeField]
	Transform _parentWhenPickup;

	[SerializeField]
	GameObject _objectHolding;

	public void PickupObject (GameObject go)
	{
		if (_objectHolding != null) {
			ReleaseObject();
        }

		_objectHolding = go;
		_objectHolding.transform.SetParent (_parentWhenPickup);
	}

	public void ReleaseObject ()
	{
		_objectHolding.transform.SetParent (null);
	}

	public void OnCollisionEnter (Collision other)
	{
		PickupObject (other.gameObject);
	}

	public void OnCollisionExit (Collision other)
	{
		if (other.gameObject == _objectHolding) {
			ReleaseObject ();
		}
	}
}
