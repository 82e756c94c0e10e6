/*
 * Plays the assigned clip once through AudioManager when this component is destroyed.
 */
using UnityEngine;
using WelbeVel.Audio;
using WelbeVel.Common;

public class SFXOnDestroy : MonoBehaviour {
	public AudioClip clip;
	void OnDestroy () 
	{
		if (clip != null) {
			AudioManager.Instance.PlayOneShot(clip);
		}
	}
}
