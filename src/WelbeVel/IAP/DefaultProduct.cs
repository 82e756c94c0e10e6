/*
 * Supplies display metadata for a product, choosing the store-localized or inspector-set title,
 * price and description as LocalizationSettings directs. Before the store product arrives, callers
 * get inspector values at once and are queued; OnInitialized later passes them the store's raw
 * metadata.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using System;

namespace WelbeVel.IAP
{
    public class DefaultProduct : IAPProduct
    {
        public string Titel;
        public float Price;
        public Sprite Sprite;
        [TextArea(5, 5)]
        public string Description;
        [SerializeField, Header ("Product Info")]
        protected LocalizationSettings localisationSettings = new LocalizationSettings();

        protected Action<ProductMetadata> metadataCallBack;

        public LocalizationSettings LocalisationSettings { get { return localisationSettings; } }
        /// <summary>
        /// Example: with UseLocalizedPrice false and Price 1.99, the price string is "€ 1.99",
        /// formatted with the current culture.
        /// </summary>
        public void GetProductMetadata(Action<ProductMetadata> callback)
        {
            if (product != null)
            {
                string c = product.metadata.isoCurrencyCode;

                string desc = localisationSettings.UseLocalizedDescription ? product.metadata.localizedDescription : Description;
                decimal dPrice = localisationSettings.UseLocalizedPrice ? product.metadata.localizedPrice : (decimal)Price;
                string sPrice = localisationSettings.UseLocalizedPrice ? product.metadata.localizedPriceString : "€ " + Price.ToString();
                string titel = localisationSettings.UseLocalizedTitel ? product.metadata.localizedTitle : Titel;

                callback(new ProductMetadata(sPrice, titel, desc, c, dPrice));
            }
            else
            {
                // Kept so OnInitialized can call it again once store metadata exists; the fallback
                // currency code is empty.
                metadataCallBack += callback;
                callback(new ProductMetadata(Price.ToString(), Titel, Description, String.Empty, (decimal)Price));
            }
        }
        public override void OnInitialized(Product product)
        {
            base.OnInitialized(product);
            if (metadataCallBack != null)
            {
                // Passes the store metadata unchanged, ignoring the localization flags and
                // inspector values.
                metadataCallBack(product.metadata);
            }

        }

        protected override void ProductPurchase()
        {
            //Person has purchased
        }
    }
}
