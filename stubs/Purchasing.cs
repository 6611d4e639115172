// Stand-in for Unity's in-app purchasing store (UnityEngine.Purchasing): only the members that src/ calls.
// There is no billing service here: every purchase answers unpaid unless a test's own call sets
// UnityPurchasing.acceptPayment, which is false at start.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum InitializationFailureReason { NoProductsAvailable }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum PurchaseProcessingResult { Complete }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public class ProductDefinition
    {
        public string id;
        public string storeSpecificId;
        public ProductType type;
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase = true;
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public class ProductCollection
    {
        internal List<Product> all = new List<Product>();

        public Product WithID(string id)
        {
            return all.Find(p => p.definition.id == id);
        }
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id, type = type } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static bool acceptPayment;

        /// <summary>
        /// This stub answers at once, inside this call, while Unity's store connects first and
        /// calls the listener back later.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.products.all.Count == 0)
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
            else
            {
                var store = new Store { listener = listener, products = builder.products };
                listener.OnInitialized(store, store);
            }
        }
    }

    class Store : IStoreController, IExtensionProvider, IAppleExtensions
    {
        internal IStoreListener listener;
        List<Product> bought = new List<Product>();
        public ProductCollection products { get; internal set; }

        /// <summary>
        /// There is no store dialog here: the listener gets the result before this returns, and
        /// only acceptPayment decides it.
        /// </summary>
        public void InitiatePurchase(Product product)
        {
            if (!UnityPurchasing.acceptPayment)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            if (product.definition.type == ProductType.NonConsumable)
                bought.Add(product);
            listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
        }

        public T GetExtension<T>()
        {
            return (T)(object)this;
        }

        /// <summary>
        /// This stub replays only the non-consumables bought through this store in this run, and it
        /// always reports success.
        /// </summary>
        public void RestoreTransactions(Action<bool> callback)
        {
            foreach (var product in bought)
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            callback(true);
        }
    }
}
