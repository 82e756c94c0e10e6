/*
 * Drives a loader's arm, bucket and loader-movement animations from three inputs, each of which
 * uses the shared arcade axis in arcade mode, and reports control while any of them is non-zero.
 */
using UnityEngine;

public class LoaderController : VehicleAnimationController
{
    public AnimationInputData Arm;
    public AnimationInputData Bucket;
    public AnimationInputData LoaderMovement;
   
    //Inputs
    public float armInput;
    public float bucketInput;
    public float loaderInput;

    protected override void PollOpperateInputs()
    {
        armInput = PollAnimationInput(Arm, true);
        bucketInput = PollAnimationInput(Bucket, true);
        loaderInput = PollAnimationInput(LoaderMovement, true);
        
        _vehicleAnimations.UpdateNormalizedTime(Arm.Index, armInput, Arm.Looping);
        _vehicleAnimations.UpdateNormalizedTime(Bucket.Index, bucketInput, Bucket.Looping);
        _vehicleAnimations.UpdateNormalizedTime(LoaderMovement.Index, loaderInput, LoaderMovement.Looping);
    }

    protected override void CheckIfControlling()
    {
        _isControlling = PollInputs(armInput, bucketInput, loaderInput);
    }
}
