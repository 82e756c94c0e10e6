/*
 * On a completed purchase, sets the shared AdsHandler singleton's NoAds flag to true.
 */
using UnityEngine;

namespace WelbeVel.IAP
{
    [IAPProductMenu(typeof(NoAds))]
    public class IAPButtonNoAds : DefaultProduct
    {
        public IAPButtonNoAds()
        {
        }

        protected override void ProductPurchase()
        {
            AdsHandler.Instance.NoAds = true;
        }

        /// <summary>
        /// Empty, so a failed purchase leaves ad settings as they were.
        /// </summary>
        protected override void FailPurchaseProductEvent(string errorMessage)
        {
        }
    }
}
