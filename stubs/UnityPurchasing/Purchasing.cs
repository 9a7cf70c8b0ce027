// Plain stand-in for Unity IAP (UnityEngine.Purchasing), a billing service that cannot be had here.
// Initialize answers OnInitialized with the builder's products and a price; a purchase is answered
// unpaid through OnPurchaseFailed. Only a test's own call to Store.Pay makes it pay.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule { }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { NonConsumable }
    public enum InitializationFailureReason { PurchasingUnavailable }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum PurchaseProcessingResult { Complete }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public class ProductDefinition
    {
        public string id;
        public string storeSpecificId;
    }

    public class ProductMetadata
    {
        public string localizedPriceString;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
        public bool availableToPurchase;
    }

    public class ProductCollection
    {
        internal List<Product> all;
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> ids = new List<string>();
        public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            ids.Add(id);
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // OnInitialized is called before Initialize returns, while Unity IAP answers
            // asynchronously after the store replies.
            Store.Instance = new Store(listener, builder.ids);
            listener.OnInitialized(Store.Instance, Store.Instance);
        }
    }

    public class Store : IStoreController, IExtensionProvider
    {
        public static Store Instance;
        readonly IStoreListener listener;
        public ProductCollection products { get; } = new ProductCollection();

        public Store(IStoreListener listener, List<string> ids)
        {
            this.listener = listener;
            // Every product gets the same fixed price text, while Unity IAP fills in the store's
            // localized price.
            products.all = ids.Select(id => new Product
            {
                definition = new ProductDefinition { id = id, storeSpecificId = id },
                metadata = new ProductMetadata { localizedPriceString = "$0.99" },
                availableToPurchase = true
            }).ToList();
        }

        public void InitiatePurchase(Product product) => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        /// <summary>
        /// Always null (default), while Unity IAP hands back an extension object for the asked
        /// type.
        /// </summary>
        public T GetExtension<T>() where T : IStoreExtension => default;

        // For tests alone: the store takes the payment and hands the purchase to the listener.
        public void Pay(string id) => listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = products.WithID(id) });
    }
}
