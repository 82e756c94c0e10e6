using WelbeVel.Common;

/// <summary>
/// Keeps whether ads are switched off; the no-ads purchase sets it.
/// </summary>
public class AdsHandler : Singleton<AdsHandler>
{
    public bool NoAds;
}
