/*
 * Base asset for a purchasable product. It stores the product id, the per-platform store ids and
 * the product type, and keeps a Disabled flag saved in PlayerPrefs under ProductId. It also holds
 * the store Product passed to OnInitialized. Subclasses implement ProductPurchase, which runs
 * after the flag is updated.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Purchasing;

namespace WelbeVel.IAP
{
    [Serializable]
    public abstract class IAPProduct : ScriptableObject
    {
        [System.Serializable]
        public class PlatformId
        {
            public string Id;
            public Platform Platform;
        }

        [Header("Product")]
        public string ProductId;
        [Header("PlatformID")]
        public string GlobalPlatformId;
        public PlatformId[] platformIds;
        [Header("Product Type")]
        public ProductType productType;
        [Header("IAP Button")]
        public bool DisableWhenPurchased;
        public bool Disabled { get; private set; }

        protected Product product;

        public virtual void OnEnable()
        {
            // Restores the flag saved by OnProductPurchase; a missing key reads as 0, so the
            // product is not disabled.
            Disabled = PlayerPrefs.GetInt(ProductId,0) == 1 ? true : false;
        }

        public void OnProductPurchase()
        {
            if (DisableWhenPurchased)
            {
                Disabled = true;
                // Products that share a ProductId also share this key.
                PlayerPrefs.SetInt(ProductId, 1);
            }
            ProductPurchase();
        }

        public void OnFailPurchaseProductEvent(string errorMessage)
        {
            FailPurchaseProductEvent(errorMessage);
        }

        public virtual void OnInitialized(Product product)
        {
            this.product = product;
        }

        protected abstract void ProductPurchase();
        protected virtual void FailPurchaseProductEvent(string errorMessage) { }
    }
}
