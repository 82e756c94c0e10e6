/*
 * Each physics step, moves this object toward the target transform at a fixed speed; it does
 * nothing when no target is set.
 */
using UnityEngine;

public class FollowFork : MonoBehaviour {
	[SerializeField] private Transform _toFollow;
	[SerializeField] private float _speed;

	private void FixedUpdate() {
		if (_toFollow == null) return;
		// The step is capped at _speed times fixedDeltaTime, so with speed 2 and a 0.02 step it
		// moves at most 0.04 units, and it stops exactly on the target.
		transform.position = Vector3.MoveTowards(transform.position, _toFollow.position, _speed * Time.fixedDeltaTime);
	}
}
