// Stand-in for the Heyzap rewarded-video ad service's HeyzapHandler (global namespace): no ad network is reached, so showing fails unless a test has made an ad available.
using System;
using UnityEngine;

public class HeyzapHandler : MonoBehaviour
{
    private static HeyzapHandler _instance;

    private int _adsAvailable;
    private bool _watchedToEnd;

    /// <summary>Called with the ad tag when a rewarded video was watched to the end.</summary>
    public Action<string> OnRewardedVideoAdShow;

    /// <summary>Called with the ad tag when no video could be shown.</summary>
    public Action<string> OnRewardedVideoAdShowFailed;

    /// <summary>Called with the ad tag when a video was closed before its end.</summary>
    public Action<string> OnRewardedVideoAdResultIncomplete;

    /// <summary>The scene's handler, or one made on demand.</summary>
    public static HeyzapHandler Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<HeyzapHandler>();
            }
            if (_instance == null)
            {
                _instance = new GameObject("HeyzapHandler").AddComponent<HeyzapHandler>();
            }
            return _instance;
        }
    }

    /// <summary>Stand-in only: one rewarded video can be shown, watched to the end or closed early.</summary>
    public void MakeAdAvailable(bool watchedToEnd = true)
    {
        _adsAvailable++;
        _watchedToEnd = watchedToEnd;
    }

    /// <summary>No ad network to fetch from: only a test's MakeAdAvailable gives an ad.</summary>
    public void PreloadRewardedVideoAd()
    {
    }

    public void ShowRewardedVideoAds()
    {
        const string tag = "";
        if (_adsAvailable == 0)
        {
            OnRewardedVideoAdShowFailed?.Invoke(tag);
            return;
        }
        _adsAvailable--;
        if (_watchedToEnd)
        {
            OnRewardedVideoAdShow?.Invoke(tag);
        }
        else
        {
            OnRewardedVideoAdResultIncomplete?.Invoke(tag);
        }
    }
}
