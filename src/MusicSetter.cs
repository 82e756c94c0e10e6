/*
 * Starts the assigned clip as background music through the shared AudioManager at startup.
 */
using UnityEngine;
using WelbeVel.Common;
using WelbeVel.Audio;

public class MusicSetter : MonoBehaviour {
	public AudioClip clip;
	// Use this for initialization
	void Start () {
		if (clip != null) {
			AudioManager.Instance.PlayMusic(clip);
		}
	}
}
