/*
 * Drives a cement truck's body animation and a swinging delivery tube each frame from button
 * input. PollOpperateInputs first lets PollButtonAction toggle animation, then advances the
 * animation at InputData.Index at a speed-scaled rate while animating. After that the
 * VehicleAction button toggles the tube, which is rotated about local Y toward 90 or 0 degrees.
 * When the tube's Y angle crosses 90 upward it raises CementStart and plays cementFX; crossing
 * back below 90 raises CementEnd and stops them.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityStandardAssets.CrossPlatformInput;

public class CementTruckController : VehicleAnimationController
{
	[Space( 15 )]
	public UnityEvent CementStart;

	[Space( 15 )]
	public UnityEvent CementEnd;

	public AnimationInputData InputData;
	public bool IsStartingAutomaticly;


	private float _input;
	private bool _isAnimating;
	private AnimatorPlayData _playData;
	private bool finishedCement;



	protected override void Start()
	{
		base.Start();

		_isAnimating = IsStartingAutomaticly;

		finishedCement = false;
		tubeOut = false;
	}

	public void OnCementComplete()
	{
		finishedCement = true;
	}

	public Transform cementTube;
	private bool tubeOut;
	public float tubeSpeed = 5f;
	public ParticleSystem[] cementFX;

	protected override void PollOpperateInputs()
	{
		if ( _playData == null )
		{
			_playData = _vehicleAnimations.GetPlayData( 0 );
		}

		PollButtonAction();

		if ( _isAnimating )
		{
			// Multiplying by Time.deltaTime makes the step a per-second rate, so the animation
			// advances at the same speed regardless of frame rate.
			_input = INPUT_UP_VALUE * InputData.Speed * Time.deltaTime;
		}
		else
		{
			_input = 0;
		}

		_vehicleAnimations.UpdateNormalizedTime( InputData.Index, _input, InputData.Looping );

		if (CrossPlatformInputManager.GetButtonDown (VehicleInputs.VehicleAction.ToString ()))
			tubeOut = !tubeOut;

		// This angle, taken before the tube moves, is compared with the angle after the move
		// below, so the start and end handlers fire on the frame the 90-degree mark is crossed.
		var tubeRotation = cementTube.localEulerAngles;

		if (tubeOut)
		{
			// MoveTowards never overshoots its target, so each frame turns the tube at most
			// tubeSpeed * deltaTime degrees, for example 5 * 0.02 = 0.1 degrees at 50 fps.
			if (tubeRotation.y != 90f)
				cementTube.localEulerAngles =
					Vector3.MoveTowards (cementTube.localEulerAngles,
						                 new Vector3 (tubeRotation.x, 90f, tubeRotation.z), 
						                 tubeSpeed * Time.deltaTime);
		}
		else if (tubeRotation.y != 0f)
			cementTube.localEulerAngles =
				Vector3.MoveTowards (cementTube.localEulerAngles, 
					                 new Vector3 (tubeRotation.x, 0f, tubeRotation.z), 
					                 tubeSpeed * Time.deltaTime);

		if (tubeRotation.y < 90f)
		{
			if (cementTube.localEulerAngles.y >= 90f)
			{
				print ("hello cement");

				if (CementStart != null)
					CementStart.Invoke ();

				foreach (var item in cementFX)
				{
					item.Play ();
				}
			}
		}
		else if (tubeRotation.y >= 90f)
		{
			if (cementTube.localEulerAngles.y < 90f)
			{
				print ("goodbye cement");

				if (CementEnd != null)
					CementEnd.Invoke ();

				foreach (var item in cementFX)
				{
					item.Stop ();
				}
			}
		}

	}

	/// <summary>
	/// A press flips whether the animation advances, so one press starts it and the next pauses it.
	/// </summary>
	private void PollButtonAction()
	{
		bool buttonPressed = CrossPlatformInputManager.GetButtonDown( InputData.PositiveInput.ToString() );

		if ( buttonPressed )
		{
			_isAnimating = !_isAnimating;
		}
	}
}
