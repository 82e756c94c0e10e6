/*
 * Maps four operator inputs onto four excavator animations. Each Update stores the polled values
 * in public fields and advances the matching animation indices. The two arm sections and the
 * bucket switch to the shared arcade axis in arcade mode, while the turret always reads its own
 * input.
 */
using System;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class ExcavatorController : VehicleAnimationController 
{
    public AnimationInputData Arm1;
    public AnimationInputData Arm2;
    public AnimationInputData Bucket;
    public AnimationInputData TurretRotation;
    
    //Inputs
    public float arm1Input;
    public float arm2Input;
    public float bucketInput;
    public float turretRotationInput;
    
    protected override void PollOpperateInputs()
    {
        arm1Input =  PollAnimationInput(Arm1, true);
        arm2Input = PollAnimationInput(Arm2, true);
        bucketInput = PollAnimationInput(Bucket, true);  
        turretRotationInput = PollAnimationInput(TurretRotation);
        
        _vehicleAnimations.UpdateNormalizedTime(Arm1.Index, arm1Input, Arm1.Looping);
        _vehicleAnimations.UpdateNormalizedTime(Arm2.Index, arm2Input, Arm2.Looping);
        _vehicleAnimations.UpdateNormalizedTime(Bucket.Index, bucketInput, Bucket.Looping);
        _vehicleAnimations.UpdateNormalizedTime(TurretRotation.Index, turretRotationInput, TurretRotation.Looping);          
    }

    /// <summary>
    /// This empty override replaces the inherited collision handler, so this class does nothing on
    /// collision.
    /// </summary>
    protected override void OnCollisionEnter(Collision col)
    {
    }

    protected override void CheckIfControlling()
    {
        // Any non-zero input among the four marks the vehicle as controlled.
        _isControlling = PollInputs(arm1Input, arm2Input, bucketInput, turretRotationInput);
    }
}
