/*
 * Wraps Unity IAP for the single non-consumable product NOADS. Start initializes the store once,
 * and UnityPurchasing then calls OnInitialized, which stores the controller and extension provider
 * in static fields. GetPrices, BuyProductID and RestorePurchases act only after that has happened.
 * A completed purchase of the product sets GameManager.noads and saves the "noads" PlayerPrefs
 * key, which promoads checks in Awake so that it removes itself.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// The field is static, so a Purchaser in a later scene sees the store an earlier one
    /// initialized and skips initialization.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;
    public string price;

    public static string NOADS = "com.ellelor.newyear.noads";

    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }
    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(NOADS, ProductType.NonConsumable);
        // Initialization is asynchronous and its result arrives later in OnInitialized or
        // OnInitializeFailed, so calls made right after Start may still find the store not
        // initialized.
        UnityPurchasing.Initialize(this, builder);
    }
    private bool IsInitialized()
    {
        // OnInitialized sets both references together, so either one being null means
        // initialization has not yet succeeded.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
    public void GetPrices()
    {
        if (IsInitialized())
        {
            // If the store is not initialized, price stays unchanged.
            price =  m_StoreController.products.WithID(NOADS).metadata.localizedPriceString;
        }
    }

    public void RemoveAds()
    {
        BuyProductID(NOADS);
    }
    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);
            // A null product means the ID is not in the configuration; availableToPurchase being
            // false means the store does not currently offer it.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // The outcome arrives later through ProcessPurchase or OnPurchaseFailed.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // The callback only logs the boolean result; any restored product is delivered through
            // ProcessPurchase.
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // After a failure both fields stay null, so every store call logs a not-initialized
        // failure until initialization succeeds.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (string.Equals(args.purchasedProduct.definition.id, NOADS, System.StringComparison.Ordinal))
        {
            GameManager.noads = 1;
            // The flag is saved immediately so it survives a restart; promoads tests only whether
            // the key exists.
            PlayerPrefs.SetInt("noads", GameManager.noads);
            PlayerPrefs.Save();
        }
        // Complete is returned for every product, including ones that do not match NOADS, so the
        // store treats each of them as delivered.
        return PurchaseProcessingResult.Complete;
    }
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
