/*
 * Drives mixer 0 of the base class from a single boom value. GoUp and GoDown set a per-frame step,
 * and Awake builds the mixers, plays them and enables updating.
 */
using System;
using UnityEngine;

public class LoaderAnimations : VehicleAnimationBase
{
	[Range (0f, 1f)]
	public float Value;

	[Header ("Testing")]
	[SerializeField]
	float _currentValueBoom;

	[SerializeField]
	float _currentValueBucket;

	float _updateValueBoom;
	float _updateValueBucket;

	float _lastValue;

	[ContextMenu ("Up")]
	public void GoUp ()
	{
		_updateValueBoom = 0.01f;
	}

	[ContextMenu ("Down")]
	public void GoDown ()
	{
		_updateValueBoom = -0.01f;
	}

	[ContextMenu ("Zero")]
	public void ResetToZero ()
	{
		_updateValueBoom = 0;
	}

	void Awake ()
	{
		_animator = GetComponent<Animator> ();
		Instantiation ();
		Play ();
		SetEnabled (true);
	}

	protected override void Update ()
	{
		if (_updateMode != UpdateMode.Update)
			return;

		UpdateValue ();
		base.Update ();
	}

	/// <summary>
	/// The boom value changes by the step on every frame and is clamped to 0..1. For example, after
	/// GoUp from 0.5, it reaches 1 within 50 frames and then holds. While debugging, the inspector
	/// Value is used instead.
	/// </summary>
	void UpdateValue ()
	{
		_currentValueBoom += _updateValueBoom;
		_currentValueBoom = Mathf.Clamp01 (_currentValueBoom);

		if (_isDebugging) {
			UpdateInput (Value);
		} else {
			UpdateInput (_currentValueBoom);
		}
	}

	public override void UpdateInput (float input)
	{
		SetInput (0, Mathf.Clamp01 (input), false);
	}
}
