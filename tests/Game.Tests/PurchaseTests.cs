/*
 * Purchases are driven the way the game drives them: a simulated click on a product button goes
 * through IAPManager to the store, and listeners on OnPurchase and OnFailPurchase record each
 * outcome as text. A purchase can reach the store only after a frame has run. It succeeds only
 * after ApproveNextPurchase has named its product.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using WelbeVel.IAP;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// In-app purchase (J15): a button asks IAPManager, which offers the IAP catalogue's products to the store
    /// stand-in. The store answers at the start of the next frame and is never paid unless a test approves.
    /// </summary>
    public class PurchaseTests : EngineTest
    {
        /// <summary>
        /// Must match both the button's ProductId and the id given to ApproveNextPurchase; the
        /// metadata test reads the same product from the catalogue.
        /// </summary>
        private const string NoAdsId = "no_ads";

        /// <summary>
        /// Calls the button's pointer handler directly with an empty event, so no event system or
        /// raycast is involved.
        /// </summary>
        private static void Click(IAPButton button)
        {
            button.OnPointerClick(new PointerEventData());
        }

        [Fact]
        public void J15_AnUnpaidPurchaseMarksNothingAndAPaidNoAdsPurchaseTurnsAdsOff()
        {
            NoAds button = Make<NoAds>(setup: b => b.ProductId = NoAdsId);
            var answers = new List<string>();
            IAPManager.Instance.OnPurchase.AddListener(p => answers.Add("bought " + p.ProductId));
            IAPManager.Instance.OnFailPurchase.AddListener((e, p) => answers.Add(e + " " + p.ProductId));
            // Lets the store answer initialization; a click before this frame fails with
            // IAPManager.NotInitializedMessage instead.
            Engine.Frame(0.02f);

            Click(button);
            Engine.Frame(0.02f);
            // Without approval the store declines, so only the failure listener runs.
            Assert.Equal(new[] { "PaymentDeclined no_ads" }, answers);
            Assert.False(AdsHandler.Instance.NoAds);
            Assert.False(button.IAPProduct.Disabled);

            UnityPurchasing.ApproveNextPurchase(NoAdsId);
            Click(button);
            Engine.Frame(0.02f);
            Assert.True(AdsHandler.Instance.NoAds);
            // A paid no-ads purchase both turns ads off and disables its product.
            Assert.True(button.IAPProduct.Disabled);

            // A third click after the product is disabled adds no answer of either kind, so the
            // list still holds one decline and one purchase.
            Click(button);
            Engine.Frame(0.02f);
            Assert.Equal(new[] { "PaymentDeclined no_ads", "bought no_ads" }, answers);
        }

        [Fact]
        public void APurchaseBeforeTheStoreAnswersFailsAtOnce()
        {
            NoAds button = Make<NoAds>(setup: b => b.ProductId = NoAdsId);
            string error = null;
            IAPManager.Instance.OnFailPurchase.AddListener((e, p) => error = e);
            // Approval is set before the failing click and is still there after it: the later
            // click succeeds, so a purchase refused for lack of initialization does not use it up.
            UnityPurchasing.ApproveNextPurchase(NoAdsId);

            Click(button);

            // The failure is reported inside the click itself, before any frame runs.
            Assert.Equal(IAPManager.NotInitializedMessage, error);
            Engine.Frame(0.02f);
            Click(button);
            Engine.Frame(0.02f);
            Assert.True(AdsHandler.Instance.NoAds);
        }

        [Fact]
        public void ProductDetailsComeFromTheAssetUntilTheStoreAnswers()
        {
            var product = (DefaultProduct)IAPManager.Instance.GetProduct(NoAdsId);
            var titles = new List<string>();

            // Two requests give three answers: the request made before the store answers is
            // answered at once from the asset and again when the store's details arrive during the
            // frame.
            product.GetProductMetadata(m => titles.Add(m.localizedTitle + " " + m.localizedPriceString));
            Engine.Frame(0.02f);
            product.GetProductMetadata(m => titles.Add(m.localizedTitle + " " + m.localizedPriceString));

            // The stand-in store tells no title or price.
            Assert.Equal(new[] { "No Ads 1.99", " ", " " }, titles);
        }
    }
}
