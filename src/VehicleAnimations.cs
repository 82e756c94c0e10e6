/*
 * MonoBehaviour that drives a set of AnimatorPlayData entries from one of Update, FixedUpdate or
 * LateUpdate, chosen by _updateMode, while _isEnabled is set. Awake gives each entry the shared
 * Animator and pushes down the debug and enabled flags. The setters then address an entry by
 * index, clamped into range by GetPlayData, and forward the value to it. UpdateNormalizedTime
 * advances an entry's normalized time and wraps it into [0,1) when looping.
 */
using System;
using UnityEngine;

public class VehicleAnimations : MonoBehaviour
{
    [SerializeField]
    private UpdateMode _updateMode;

    [SerializeField]
    private bool _isDebugging;

    [SerializeField]
    private bool _isEnabled;

    [SerializeField]
    private AnimatorPlayData[] _playDatas;

    [SerializeField]
    private Animator _animator;

    public UpdateMode UpdateMode { get { return _updateMode; } }

    public bool IsDebugging { get { return _isDebugging; } }

    public bool IsEnabled { get { return _isEnabled; } }

    public AnimatorPlayData[] PlayDatas { get { return _playDatas; } }

    /// <summary>
    /// Adds step to the entry's current time. Example: time 0.9 with step 0.3 gives 1.2, stored as
    /// 0.2 when looping. Time 0.1 with step -0.4 gives -0.3, raised to 0.7. Without looping the raw
    /// sum is passed on, even past 1 or below 0.
    /// </summary>
    public void UpdateNormalizedTime(int index, float step, bool looping)
    {
        var playData = GetPlayData(index);
        var time = playData.NormalizedTime;
        time += step;

        if (looping)
        {
            // Adds one whole unit per pass until the time is non-negative, so -2.5 takes three
            // passes to reach 0.5.
            while (time < 0)
            {
                time++;
            }
            // Time is non-negative here, so the remainder stays in [0,1), and exactly 1 becomes 0.
            time = time % 1;
        }
        playData.SetNormalizedTime(time);
    }

    public float GetNormalizedTime(int index)
    {
        // Indexes the array directly instead of going through GetPlayData, so an out-of-range
        // index throws rather than clamping.
        return _playDatas[index].NormalizedTime;
    }

    public void SetPlayDatas(AnimatorPlayData[] playDatas)
    {
        // Replaces the array as given. Awake does not run again, so new entries get the Animator
        // and flags only through SetAnimator, SetDebugState or SetEnabledState.
        _playDatas = playDatas;
    }

    public void SetNormalizedTime(int index, float normalizedTime)
    {
        GetPlayData(index).SetNormalizedTime(normalizedTime);
    }

    public void SetSpeed(int index, float speed)
    {
        GetPlayData(index).SetSpeed(speed);
    }

    public void SetWeight(int index, float weight)
    {
        GetPlayData(index).SetLayerWeight(weight);
    }

    public void SetLayer(int index, int layer)
    {
        GetPlayData(index).SetLayer(layer);
    }

    public void SetStateName(int index, string stateName)
    {
        GetPlayData(index).SetStateName(stateName);
    }

    public void SetAnimator(int index, Animator animator)
    {
        GetPlayData(index).SetAnimator(animator);
    }

    public void SetEnabledState(bool isEnabled)
    {
        // The stored flag also gates the three update hooks, in addition to being copied to every
        // entry.
        _isEnabled = isEnabled;
        foreach (var item in _playDatas)
        {
            item.SetEnabledState(_isEnabled);
        }
    }

    public void SetDebugState(bool isDebugging)
    {
        _isDebugging = isDebugging;
        foreach (var item in _playDatas)
        {
            item.SetDebugState(_isDebugging);
        }
    }

    public AnimatorPlayData GetPlayData(int index)
    {
        // A null or empty array throws. Otherwise the index is clamped, so -3 selects entry 0 and
        // 10 with four entries selects entry 3.
        if (_playDatas == null)
            throw new NullReferenceException("_playDatas");

        if (_playDatas.Length <= 0)
            throw new ArgumentOutOfRangeException("_playDatas");

        return _playDatas[KeepInBounds(index)];
    }

    #region Monobehaviours

    private void Awake()
    {
        // Gives every entry the inspector-assigned Animator, then re-applies the serialized flags
        // through the setters so the entries match the component.
        foreach (var item in _playDatas)
        {
            item.SetAnimator(_animator);
        }

        SetDebugState(_isDebugging);
        SetEnabledState(_isEnabled);
    }

    private void Update()
    {
        // Only the hook matching _updateMode advances the entries, so they never update twice from
        // different hooks.
        if (_updateMode != UpdateMode.Update || !_isEnabled)
            return;

        foreach (var item in _playDatas)
        {
            item.Update();
        }
    }

    private void FixedUpdate()
    {
        if (_updateMode != UpdateMode.FixedUpdate || !_isEnabled)
            return;

        foreach (var item in _playDatas)
        {
            item.Update();
        }
    }

    private void LateUpdate()
    {
        if (_updateMode != UpdateMode.LateUpdate || !_isEnabled)
            return;

        foreach (var item in _playDatas)
        {
            item.Update();
        }
    }

    #endregion

    #region Helpers

    private int KeepInBounds(int index)
    {
        // Clamps into 0 to Length-1; GetPlayData throws on an empty array before this could
        // produce -1.
        return index < 0 ? 0 : (index > _playDatas.Length - 1 ? _playDatas.Length - 1 : index);
    }

    #endregion
}
