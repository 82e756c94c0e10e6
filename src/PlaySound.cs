/*
 * Plays the assigned clip once through AudioManager when Play is called.
 */
using UnityEngine;
using WelbeVel.Audio;
using WelbeVel.Common;

public class PlaySound : MonoBehaviour {
	public AudioClip Clip;

	public void Play () {
		if (Clip != null) {
			AudioManager.Instance.PlayOneShot(Clip);
		}
	}
}
