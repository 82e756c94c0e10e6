// Stand-in for Unity Purchasing's store (UnityEngine.Purchasing): it knows the configured products but is never paid, so a purchase fails unless a test has approved it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public interface IPurchasingModule
    {
    }

    /// <summary>
    /// Empty here, whereas Unity's IExtensionProvider offers GetExtension&lt;T&gt; for
    /// store-specific extensions, so a listener gets nothing from the extensions it receives.
    /// </summary>
    public interface IExtensionProvider
    {
    }

    /// <summary>
    /// Unity's controller also has ConfirmPendingPurchase for purchases left Pending, which this
    /// stub lacks.
    /// </summary>
    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(Product product);

        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule Module = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return Module;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> Products = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        /// <summary>
        /// The modules are ignored here, whereas Unity's builder sets up its stores from them.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            Products.Add(new ProductDefinition(id, id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        private static readonly List<string> Approved = new List<string>();

        /// <summary>Stand-in only: the next purchase of this product id is paid for, once.</summary>
        public static void ApproveNextPurchase(string productId)
        {
            Approved.Add(productId);
        }

        /// <summary>The store answers at the next frame, as a store answers later: the products come without a price or title (the store tells nothing).</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var metadata = new ProductMetadata(string.Empty, string.Empty, string.Empty, string.Empty, 0m);
            var controller = new StoreController(listener, builder.Products.Select(d => new Product(d, metadata)));
            Later(() =>
            {
                if (controller.products.all.Length == 0)
                {
                    listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                }
                else
                {
                    listener.OnInitialized(controller, controller);
                }
            }, listener);
        }

        /// <summary>Runs the action at the start of the next frame, unless the listener (a Unity object) is gone by then.</summary>
        internal static void Later(Action action, IStoreListener listener)
        {
            Action once = null;
            once = () =>
            {
                Engine.BeforeFrame -= once;
                if (!(listener is Object o) || o != null)
                {
                    try
                    {
                        action();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            };
            Engine.BeforeFrame += once;
        }

        internal static bool TakeApproval(string productId)
        {
            return Approved.Remove(productId);
        }

        private class StoreController : IStoreController, IExtensionProvider
        {
            private readonly IStoreListener _listener;

            internal StoreController(IStoreListener listener, IEnumerable<Product> products)
            {
                _listener = listener;
                this.products = new ProductCollection(products);
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(string productId)
            {
                Product product = products.WithID(productId);
                if (product == null)
                {
                    Later(() => _listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable), _listener);
                    return;
                }
                InitiatePurchase(product);
            }

            /// <summary>Fails with PaymentDeclined unless ApproveNextPurchase was called for the product.</summary>
            public void InitiatePurchase(Product product)
            {
                if (!TakeApproval(product.definition.id))
                {
                    Later(() => _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined), _listener);
                    return;
                }
                // The PurchaseProcessingResult returned is discarded, so Pending changes nothing
                // here, whereas Unity keeps a pending transaction open until it is confirmed.
                Later(() => _listener.ProcessPurchase(new PurchaseEventArgs(product)), _listener);
            }
        }
    }
}
