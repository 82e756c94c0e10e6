/*
 * Plays the assigned clip once through AudioManager each time this component is enabled.
 */
using UnityEngine;
using WelbeVel.Audio;
using WelbeVel.Common;

public class SFXOnEnable : MonoBehaviour {

	public AudioClip clip;
	void OnEnable () 
	{
		if (clip != null) {
			AudioManager.Instance.PlayOneShot(clip);
		}
	}
}
