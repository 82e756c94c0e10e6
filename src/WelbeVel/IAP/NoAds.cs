namespace WelbeVel.IAP
{
    /// <summary>
    /// The no-ads product's buy button; the product, IAPButtonNoAds, turns ads off when bought.
    /// </summary>
    public class NoAds : IAPButton
    {
    }
}
