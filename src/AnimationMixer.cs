/*
 * Wraps one mixer playable that blends a single clip. Instantiation builds a new mixer and feeds
 * it a clip playable made from the stored clip, so the clip must be set first. SetInput records an
 * input slot and a weight, and Update writes that weight into the mixer.
 */
using System;
using UnityEngine;
using UnityEngine.Experimental.Director;

[Serializable]
public class AnimationMixer
{
	[SerializeField]
	float _input;

	[SerializeField]
	int _index;

	[SerializeField]
	AnimationClip _clip;

	[SerializeField]
	AnimationMixerPlayable _playable;

	public float Input {
		get { return _input; }
	}

	public AnimationClip Clip {
		get { return _clip; }
	}

	public AnimationMixerPlayable Playable {
		get { return _playable; }
	}

	#region Contructors

	public AnimationMixer ()
	{
	}

	public AnimationMixer (AnimationClip clip)
	{
		Instantiation (clip);
	}

	#endregion

	public void Instantiation ()
	{
		_playable = new AnimationMixerPlayable ();
		AddInput (new AnimationClipPlayable (Clip));
	}

	public void Instantiation (AnimationClip clip)
	{
		SetAnimationClip (clip);
		Instantiation ();
	}

	public void SetAnimationClip (AnimationClip clip)
	{
		_clip = clip;
	}

	public void AddInput (AnimationPlayable source)
	{
		Playable.AddInput (source);
	}

	/// <summary>
	/// Only stores the pair. The mixer sees the weight on the next Update, which needs
	/// Instantiation to have run.
	/// </summary>
	public void SetInput (int index, float input)
	{
		_input = input;
		_index = index;
	}

	public void Update ()
	{
		_playable.SetInputWeight (_index, _input);
	}
}
