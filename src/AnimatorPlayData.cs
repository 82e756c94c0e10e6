using System;
using UnityEngine;

/// <summary>
/// One animator state that a vehicle part scrubs: the state is held at NormalizedTime on its layer
/// with its layer weight, and moves only when the time is set.
/// </summary>
[Serializable]
public class AnimatorPlayData
{
    [SerializeField]
    private string _stateName;

    [SerializeField]
    private int _layer;

    [SerializeField]
    private float _layerWeight = 1f;

    /// <summary>
    /// The animator's own playback speed while this state plays; 0 holds the pose at the set time.
    /// </summary>
    [SerializeField]
    private float _speed;

    [SerializeField]
    [Range(0f, 1f)]
    private float _normalizedTime;

    private Animator _animator;
    private bool _isEnabled;
    private bool _isDebugging;

    public float NormalizedTime { get { return _normalizedTime; } }

    /// <summary>
    /// Kept within the clip, 0 to 1, so a part stops at either end of its movement.
    /// </summary>
    public void SetNormalizedTime(float normalizedTime)
    {
        _normalizedTime = Mathf.Clamp01(normalizedTime);
    }

    public void SetSpeed(float speed)
    {
        _speed = speed;
    }

    public void SetLayerWeight(float weight)
    {
        _layerWeight = weight;
    }

    public void SetLayer(int layer)
    {
        _layer = layer;
    }

    public void SetStateName(string stateName)
    {
        _stateName = stateName;
    }

    public void SetAnimator(Animator animator)
    {
        _animator = animator;
    }

    /// <summary>
    /// Enabling plays the state at once; disabling takes its layer's weight away.
    /// </summary>
    public void SetEnabledState(bool isEnabled)
    {
        _isEnabled = isEnabled;
        if (_isEnabled)
        {
            Play();
        }
        else
        {
            Stop();
        }
    }

    public void SetDebugState(bool isDebugging)
    {
        _isDebugging = isDebugging;
    }

    /// <summary>
    /// Called once per frame by VehicleAnimations while enabled.
    /// </summary>
    public void Update()
    {
        if (!_isEnabled)
        {
            return;
        }

        Play();
    }

    public void Play()
    {
        if (_animator == null)
        {
            return;
        }

        _animator.speed = _speed;
        _animator.SetLayerWeight(_layer, _layerWeight);
        _animator.Play(_stateName, _layer, _normalizedTime);

        if (_isDebugging)
        {
            Debug.Log(_stateName + " layer " + _layer + " at " + _normalizedTime);
        }
    }

    public void Stop()
    {
        if (_animator == null)
        {
            return;
        }

        _animator.SetLayerWeight(_layer, 0f);
    }
}
