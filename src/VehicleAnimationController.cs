/*
 * Base class for vehicles whose moving parts are animations scrubbed by input. Each Update first
 * has the subclass poll its inputs into the animation timelines, then has it flag whether the
 * vehicle is being controlled. Input comes from per-part buttons or axes scaled by speed and frame
 * time. In arcade mode it comes instead from one shared axis that takes effect only after being
 * held longer than a part's ArcadeTime.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class VehicleAnimationController : VehicleCommonControls
{
    public float maxTime = 3;

    public const float INPUT_UP_VALUE = 0.1f;
    public const float INPUT_DOWN_VALUE = -0.1f;
    public const float INPUT_RESET_VALUE = 0;
    /// <summary>
    /// Direction (-1 or 1) of the last fully pressed arcade axis; a change of direction resets the
    /// hold timer.
    /// </summary>
    protected int _lastAxis;
    protected float _timeLine;
    protected int _controllType;

    [SerializeField]
    protected VehicleAnimations _vehicleAnimations;

    protected virtual void Awake()
    {
        if (_vehicleAnimations == null)
        {
            _vehicleAnimations = GetComponent<VehicleAnimations>();
        }
        
        VehicleControllerEvents.OnToggleArcadeControls+= OnToggleArcadeControls;
        // PlayerPrefs.GetInt returns 0 when the key is absent, and 0 selects arcade input in
        // PollAnimationInput.
        OnToggleArcadeControls(PlayerPrefs.GetInt("Arcade"));
    }

    protected virtual void OnDestroy()
    {
        // The event is static, so without this it would keep calling a destroyed controller.
        VehicleControllerEvents.OnToggleArcadeControls -= OnToggleArcadeControls;
    }

    protected virtual void OnToggleArcadeControls(int controllType)
    {
        _controllType = controllType;
    }

    protected override void Update()
    {
    base.Update();
    PollOpperateInputs();
    CheckIfControlling();
    }

    protected virtual void PollOpperateInputs()
    {
    }

    protected virtual void CheckIfControlling()
    {
    }

    protected bool PollInputs(params float[] inputs)
    {
        bool control = false;
        if (inputs.Length == 0)
        {
            return false;
        }
        
        for (int i = 0; i < inputs.Length; i++)
        {
            float value = inputs[i];
            if (value != 0)
            {
                control = true;
            }
        }
        
        return control;
    }

    protected float ArcadeInput(AnimationInputData inputData)
    {
        float input = CrossPlatformInputManager.GetAxis(VehicleInputs.Loader.ToString());
        
        // The int cast truncates, so only a full ±1 deflection counts as a direction. Pressing the
        // opposite way restarts the hold delay, but releasing and pressing the same way again
        // keeps the time already built up.
        if ((int)input != _lastAxis && (int)input != 0)
        {
            _timeLine = 0;
        }
        
        if ((int)input != 0)
        {
            _lastAxis = (int)Mathf.Sign(input);
        }
        
        _timeLine = Mathf.Clamp(_timeLine + Mathf.Abs(input) * Time.deltaTime, 0, maxTime);

        // The output stays zero until the held time exceeds ArcadeTime, for example after half a
        // second of full deflection when ArcadeTime is 0.5.
        float step = _timeLine > inputData.ArcadeTime ? 1 : 0;
        float result = 0;
        if(CheckAllowedControl(VehicleControlType.Opperatable))
        {
            result = CrossPlatformInputManager.GetAxis(VehicleInputs.Loader.ToString()) * step * inputData.Speed * Time.deltaTime;
        }
        
        return result;
    }

    protected float PollAnimationInput(AnimationInputData inputData, bool supportArcadecontrols = false)
    {
        if (_controllType == 0 && supportArcadecontrols)
        {
            return ArcadeInput(inputData);
        }

        // With UseAxis, PositiveInput is read as an axis name; otherwise PositiveInput and
        // NegativeInput are read as buttons.
        return (inputData.UseAxis) ? PollAnimationInput(inputData.Speed, inputData.PositiveInput.ToString()) : PollAnimationInput(inputData.Speed, inputData.PositiveInput.ToString(), inputData.NegativeInput.ToString()); 
    }

    protected virtual float PollAnimationInput(float speed, string axisName)
    {
        float result = 0;
        if (CheckAllowedControl(VehicleControlType.Opperatable))
        {
            result = CrossPlatformInputManager.GetAxis(axisName) * speed * Time.deltaTime;
        }

        return result;
    }

protected float PollAnimationInput(float speed, string positiveName, string negativeName, bool useAxis = false)
{
    float result = 0;          
    bool positiveInput = CrossPlatformInputManager.GetButton(positiveName);
    bool negativeInput = CrossPlatformInputManager.GetButton(negativeName);

    if(CheckAllowedControl(VehicleControlType.Opperatable))
    {
        if (positiveInput)
        {
            // With speed 5 and a 0.02 s frame, one held button moves the timeline by 0.1 × 5 ×
            // 0.02 = 0.01.
            result = INPUT_UP_VALUE * speed * Time.deltaTime;
        }
        if (negativeInput)
        {
            result = INPUT_DOWN_VALUE * speed * Time.deltaTime;
        }
    }

    // Both buttons held together cancel out to 0.
    if ((positiveInput && negativeInput) || (!positiveInput && !negativeInput))
        result = 0;

    return result;
}
}
