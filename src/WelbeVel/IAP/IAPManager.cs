/*
 * Registers the products from the IAPInfo asset with Unity IAP on Awake and acts as the store's
 * listener. The store answers later through OnInitialized, which keeps the controller and hands
 * each product its store Product; until then purchases fail at once. A successful purchase
 * notifies the product and then OnPurchase. Both failure paths go through Fail, which notifies the
 * product when it is known and then OnFailPurchase.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using WelbeVel.Common;

namespace WelbeVel.IAP
{
    /// <summary>
    /// Offers the products of the IAPInfo asset to the store and passes the store's answers on:
    /// first to the product, then to OnPurchase or OnFailPurchase.
    /// </summary>
    public class IAPManager : Singleton<IAPManager>, IStoreListener
    {
        public const string NotInitializedMessage = "The store is not initialized";

        public OnProductPurchaseEvent OnPurchase = new OnProductPurchaseEvent();
        public OnFailPurchaseProductEvent OnFailPurchase = new OnFailPurchaseProductEvent();

        private IAPInfo _info;
        /// <summary>
        /// Null until the store calls OnInitialized, and it stays null if initialization fails.
        /// BuyProduct checks it.
        /// </summary>
        private IStoreController _controller;

        private void Awake()
        {
            _info = IAPInfo.LoadIAPInfo();

            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            foreach (IAPProduct product in _info.IAPProducts)
            {
                builder.AddProduct(product.ProductId, product.productType);
            }

            // Asynchronous: the answer comes later through OnInitialized or OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
        }

        public IAPProduct GetProduct(string id)
        {
            return _info.GetIAPProducts(id);
        }

        /// <summary>
        /// Before the store has answered, the purchase fails at once.
        /// </summary>
        public void BuyProduct(string id)
        {
            if (_controller == null)
            {
                Fail(NotInitializedMessage, GetProduct(id));
                return;
            }

            _controller.InitiatePurchase(id);
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            _controller = controller;

            foreach (IAPProduct product in _info.IAPProducts)
            {
                // Each product looks up its own store entry by the same ProductId that Awake
                // registered.
                product.OnInitialized(controller.products.WithID(product.ProductId));
            }
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // Only logs here, so later purchases keep failing with NotInitializedMessage.
            Debug.LogWarning("IAPManager: the store did not initialize: " + error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            IAPProduct product = GetProduct(e.purchasedProduct.definition.id);

            product.OnProductPurchase();
            OnPurchase.Invoke(product);

            // Complete tells Unity IAP the purchase has been handled, so it is not delivered again
            // as pending.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            // The store may pass no product. Fail then skips the product callback but still raises
            // OnFailPurchase with a null product.
            Fail(reason.ToString(), product != null ? GetProduct(product.definition.id) : null);
        }

        private void Fail(string errorMessage, IAPProduct product)
        {
            if (_info.ShowDebugLogs)
            {
                Debug.Log("IAPManager: purchase failed: " + errorMessage);
            }

            if (product != null)
            {
                product.OnFailPurchaseProductEvent(errorMessage);
            }

            OnFailPurchase.Invoke(errorMessage, product);
        }
    }
}
