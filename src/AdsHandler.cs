using UnityEngine;
using WelbeVel.Common;

/// <summary>
/// Keeps whether ads are switched off. The no-ads purchase sets it, and it is kept in PlayerPrefs
/// so it lasts beyond the session.
/// </summary>
public class AdsHandler : Singleton<AdsHandler>
{
    private const string NoAdsKey = "NoAds";

    public bool NoAds
    {
        get { return PlayerPrefs.GetInt(NoAdsKey, 0) == 1; }
        set
        {
            PlayerPrefs.SetInt(NoAdsKey, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
}
