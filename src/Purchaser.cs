/*
 * Sets up Unity IAP with four consumable gold offers and credits diamonds when a purchase is
 * processed. The first instance becomes the static instance, and later copies remove their
 * component. The store controller and extension provider are static, so every copy shares them,
 * and Start skips initialization once a controller is stored. Button handlers map an index to a
 * product ID, BuyProductID asks the store to purchase it, and the store answers through
 * ProcessPurchase or OnPurchaseFailed.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener
{
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    public static string PRODUCT_OFFER_0_99 = "buygold.0.99";
    public static string PRODUCT_OFFER_4_99 = "buygold.4.99";
    public static string PRODUCT_OFFER_9_99 = "buygold.9.99";
    public static string PRODUCT_OFFER_19_99 = "buygold.19.99";

    public static Purchaser instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // Destroy(this) removes only this component, not its GameObject.
            Destroy(this);
        }
    }

    void Start()
    {
        if (m_StoreController == null)
        { 
            InitializePurchasing();
        }
    }

    public void ClickBuyGold(int index)
    {
        // Indexes 0, 1 and 2 pick the three cheaper offers; any other value, including negatives,
        // buys the 48000 offer.
        switch (index)
        {
            case 0:
                Buy1800Gold();
                break;
            case 1:
                Buy10000Gold();
                break;
            case 2:
                Buy22000Gold();
                break;
            default:
                Buy48000Gold();
                break;
        }
    }

    public void InitializePurchasing()
    {
        // IsInitialized is true only after OnInitialized has stored both the controller and the
        // extension provider.
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(PRODUCT_OFFER_0_99, ProductType.Consumable);
        builder.AddProduct(PRODUCT_OFFER_4_99, ProductType.Consumable);
        builder.AddProduct(PRODUCT_OFFER_9_99, ProductType.Consumable);
        builder.AddProduct(PRODUCT_OFFER_19_99, ProductType.Consumable);
        // Initialization is asynchronous: the result arrives later through OnInitialized or
        // OnInitializeFailed on this listener.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void Buy1800Gold()
    {
        BuyProductID(PRODUCT_OFFER_0_99);
    }

    public void Buy10000Gold()
    {
        BuyProductID(PRODUCT_OFFER_4_99);
    }

    public void Buy22000Gold()
    {
        BuyProductID(PRODUCT_OFFER_9_99);
    }

    public void Buy48000Gold()
    {
        BuyProductID(PRODUCT_OFFER_19_99);
    }

    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            // A purchase starts only if the store knows the ID and marks it available; otherwise
            // the attempt is only logged.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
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

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        // Static fields keep these after this object is gone and serve every later instance.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Each ID is compared ordinally with its constant and credits a fixed amount; for example,
    /// buygold.4.99 adds 10000 diamonds.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_OFFER_0_99, StringComparison.Ordinal))
        {
            Singleton<DiamondSystemCtrl>.Instance.UpdateDiamond(1800d);
            MonoBehaviour.print("1800");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_OFFER_4_99, StringComparison.Ordinal))
        {
            Singleton<DiamondSystemCtrl>.Instance.UpdateDiamond(10000d);
            MonoBehaviour.print("10000");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_OFFER_9_99, StringComparison.Ordinal))
        {
            Singleton<DiamondSystemCtrl>.Instance.UpdateDiamond(22000d);
            MonoBehaviour.print("22000");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_OFFER_19_99, StringComparison.Ordinal))
        {
            Singleton<DiamondSystemCtrl>.Instance.UpdateDiamond(48000d);
            MonoBehaviour.print("48000");
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Complete is returned for every product, recognized or not, so the store treats each
        // transaction as finished.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // storeSpecificId is logged here, while ProcessPurchase matches on definition.id.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
