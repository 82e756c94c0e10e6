/*
 * Moves its object to the scene root on Awake, keeping its world position.
 */
using UnityEngine;

public class DetatchFromParent : MonoBehaviour
{
	private void Awake()
	{
	    transform.SetParent(null);
	}
}
