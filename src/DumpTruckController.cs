/*
 * Animates a dump truck's bed and hatch together from a single button and switches sand effects as
 * the bed passes a threshold. PollOpperateInputs lets PollButtonAction set the direction, steps
 * both animations up or down, and caps the bed at 0.98. It then compares the bed's normalized time
 * before and after the step with dumpingStartValue. Crossing upward raises DumpingStart and
 * enables the child TerrainModifier and SandFX unless OnDumpingComplete has run; crossing downward
 * raises DumpingEnd and disables them.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityStandardAssets.CrossPlatformInput;

public class DumpTruckController : VehicleAnimationController
{
	[Serializable]
	public class DumpingStartEvent : UnityEvent
	{
	}


	[Serializable]
	public class DumpingEndEvent : UnityEvent
	{
	}

	[Space( 15 )]
	public DumpingStartEvent DumpingStart;

	[Space( 15 )]
	public DumpingEndEvent DumpingEnd;

	public AnimationInputData InputDataDump;
	public AnimationInputData InputDataHatch;
	public float dumpingStartValue = 0.5f;

	public float _inputDump;
	public float _inputHatch;
	public bool _isAnimating;
	public bool _forward;
	private AnimatorPlayData _playDataDump;
	private AnimatorPlayData _playDataHatch;
	private GameObject terrainModifier;
	public Transform SandMesh;
	public GameObject SandFX;

	private bool finishedDumping;

	protected override void Start()
	{
		base.Start();

		// The terrain modifier starts disabled and is switched on only while the bed is past
		// dumpingStartValue.
		var modifier = GetComponentInChildren<TerrainModifier>();
		terrainModifier = modifier != null ? modifier.gameObject : null;

		if (terrainModifier != null)
			terrainModifier.SetActive (false);

		finishedDumping = false;
	}

	public void OnDumpingComplete()
	{
		if (terrainModifier != null)
			terrainModifier.SetActive (false);

		finishedDumping = true;
	}

	public void OnDumpTruckProgress(float progress)
	{
		// Z scale is one minus progress, for example progress 0.25 leaves 0.75 and progress 1
		// flattens the sand to 0.
		SandMesh.localScale = new Vector3 (SandMesh.localScale.x, 
			SandMesh.localScale.y, 
			1f - progress);
	}

	protected override void PollOpperateInputs()
	{
		if ( _playDataDump == null )
		{
			_playDataDump = _vehicleAnimations.GetPlayData( 0 );
			_playDataHatch = _vehicleAnimations.GetPlayData( 1 );
		}

		PollButtonAction();

		if ( _isAnimating )
		{
			if ( _forward )
			{
				_inputDump = INPUT_UP_VALUE * InputDataDump.Speed * Time.deltaTime;
				_inputHatch = INPUT_UP_VALUE * InputDataHatch.Speed * Time.deltaTime;
			}
			else
			{
				_inputDump = INPUT_DOWN_VALUE * InputDataDump.Speed * Time.deltaTime;
				_inputHatch = INPUT_DOWN_VALUE * InputDataHatch.Speed * Time.deltaTime;
			}
		}
		else
		{
			_inputDump = 0;
			_inputHatch = 0;
		}

		// This is read before the update so a crossing can be detected this frame: with
		// dumpingStartValue 0.5, moving from 0.49 to 0.51 fires DumpingStart exactly once.
		var oldDumpValue = _playDataDump.NormalizedTime;

		_vehicleAnimations.UpdateNormalizedTime( InputDataDump.Index, _inputDump, InputDataDump.Looping );
		_vehicleAnimations.UpdateNormalizedTime( InputDataHatch.Index, _inputHatch, InputDataHatch.Looping );

		if ( _playDataDump.NormalizedTime > 0.98f )
			_playDataDump.SetNormalizedTime( 0.98f );

		if ( oldDumpValue < dumpingStartValue && _playDataDump.NormalizedTime >= dumpingStartValue && DumpingStart != null )
		{
			DumpingStart.Invoke ();

			if (terrainModifier != null && !finishedDumping)
			{
				terrainModifier.SetActive (true);
				SandFX.SetActive (true);
			}
		}
		
		if ( oldDumpValue >= dumpingStartValue && _playDataDump.NormalizedTime < dumpingStartValue && DumpingEnd != null )
		{
			DumpingEnd.Invoke ();

			if (terrainModifier != null)
			{
				terrainModifier.SetActive (false);
				SandFX.SetActive (false);
			}
		}

	}

	private void PollButtonAction()
	{
		bool buttonPressed = CrossPlatformInputManager.GetButtonDown( InputDataDump.PositiveInput.ToString() );

		if ( buttonPressed )
		{
			// After the first press, animation never stops; each later press only reverses between
			// raising and lowering.
			_isAnimating = true;
			_forward = !_forward;
		}
	}
}
