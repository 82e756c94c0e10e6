/*
 * Drives a forklift lift as two chained animations on one input. Animation 0 runs first; once it
 * is past 0.99 of its length, the same input also drives animation 1. The play data for both
 * animations is fetched on the first poll, after Awake has found the animation component.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

    public class ForkliftController : VehicleAnimationController 
    {
        public const float ZERO = 0f;
        public const float ONE = 1f;
        public const float MAX = 2f;

        public AnimationInputData InputData;
        AnimatorPlayData _part1;
        AnimatorPlayData _part2;
        float _input;
        

        protected override void PollOpperateInputs()
        {
            if (_part1 == null)
                _part1 = _vehicleAnimations.GetPlayData(0);
            
            if (_part2 == null)
                _part2 = _vehicleAnimations.GetPlayData(1);
            
            _input = PollAnimationInput(InputData);

            if (_part1.NormalizedTime < ONE)
            {
                _vehicleAnimations.UpdateNormalizedTime(0, _input, InputData.Looping);
            }
            
            if (_part1.NormalizedTime > .99f)
            {
                _vehicleAnimations.UpdateNormalizedTime(1, _input, InputData.Looping);
                
                // While the second stage is still within 1% of its start, the input also reaches
                // the first stage, so motion can pass back into it.
                if (_part2.NormalizedTime < .01f)
                {
                    _vehicleAnimations.UpdateNormalizedTime(0, _input, InputData.Looping);
                }
            };
            
        }

        protected override void CheckIfControlling()
        {
            _isControlling = PollInputs(_input);
        }
    }
