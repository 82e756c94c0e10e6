/*
 * Base class for clickable purchase buttons tied to one product id. While enabled, it looks up its
 * IAPProduct from IAPManager and listens to the manager's purchase and failure events. Those
 * events carry any product, so the handlers check ProductId before calling the overridable hooks.
 * A click asks the manager to buy the product unless it is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using WelbeVel.Common;

namespace WelbeVel.IAP
{
    [DisallowMultipleComponent]
    [IAP.IAPProductMenu(typeof(IAPProduct))]
    public abstract class IAPButton : MonoBehaviour, IPointerClickHandler
    {
        public string ProductId;
        [HideInInspector] public IAPProduct IAPProduct;

        protected virtual void Awake()
        {

        }

        protected virtual void Start()
        {

        }

        protected virtual void OnEnable()
        {
            IAPManager iAPManager = IAPManager.Instance;
            IAPProduct = iAPManager.GetProduct(ProductId);

            iAPManager.OnPurchase.AddListener(OnProductPurchase);
            iAPManager.OnFailPurchase.AddListener(OnFailPurchaseProductEvent);
        }

        /// <summary>
        /// Removes the same listeners OnEnable added, so disabled buttons get no callbacks.
        /// </summary>
        protected virtual void OnDisable()
        {
            IAPManager iAPManager = IAPManager.Instance;

            iAPManager.OnPurchase.RemoveListener(OnProductPurchase);
            iAPManager.OnFailPurchase.RemoveListener(OnFailPurchaseProductEvent);
        }

        void OnProductPurchase(IAPProduct product)
        {
            if (product.ProductId == ProductId)
                ProductPurchase();
        }

        void OnFailPurchaseProductEvent(string errorMessage, IAPProduct product)
        {
            if (product.ProductId == ProductId)
                FailPurchaseProduct(errorMessage);
        }

        public virtual void ProductPurchase()
        {

        }

        public virtual void FailPurchaseProduct(string errorMessage)
        {

        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Disabled is set after a purchase when the product is marked DisableWhenPurchased.
            if (!IAPProduct.Disabled)
                IAPManager.Instance.BuyProduct(ProductId);
        }
    }
}
