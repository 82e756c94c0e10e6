/// <summary>
/// Names the ad sources code can select, including Hezap and None.
/// </summary>
public enum AdType
{
    AdMob,
    UnityAds,
    InHouse,
    FaceBook,
    PageAd,
    None,
    Hezap
}
