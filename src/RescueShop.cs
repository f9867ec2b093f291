using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using System;
using CodenamePanda.Api;
using Jalvivio.Security;

/// <summary>
/// Unity IAP listener for two products: a consumable "rescue" and a non-consumable "adfree", each
/// with the same ID on the Apple and Google stores.
/// </summary>
public class RescueShop : MonoBehaviour, IStoreListener
{

    public Text price;

    private IStoreController m_StoreController;          // The Unity Purchasing system.
    private IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
    private IAppleExtensions m_AppleExtensions;

    private static string idRescue = "rescue";
    private static string idAdfree = "adfree";

    void Start()
    {
        InitializePurchasing();
    }

    public bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void InitializePurchasing()
    {
        // The controller and extension provider are set only in OnInitialized, so this runs setup
        // once.
        if (IsInitialized())
        {
            return;
        }
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(idRescue, ProductType.Consumable,
            new IDs
            {
            {idRescue, AppleAppStore.Name},
            {idRescue, GooglePlay.Name}
        });

        builder.AddProduct(idAdfree, ProductType.NonConsumable, new IDs
        {
            { idAdfree, AppleAppStore.Name },
            { idAdfree, GooglePlay.Name }
        });
       
        // Asynchronous; the result arrives through OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyRescue()
    {
        // The game is paused during a purchase. Time.timeScale returns to 1 only in
        // ProcessPurchase and OnPurchaseFailed.
        Time.timeScale = 0f;
        try
        {
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(idRescue);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                    // asynchronously.
                    m_StoreController.InitiatePurchase(product);
                }
                // Otherwise ...
                else
                {
                    // ... report the product look-up failure situation  
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            // Otherwise ...
            else
            {
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
                // retrying initiailization.

                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
        // Complete the unexpected exception handling ...
        catch (Exception e)
        {
            // ... by reporting any unexpected exception for later diagnosis.
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized success");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;

        // Listen for deferred purchases on Apple stores.
        m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
        // Deferred purchases are only logged here. Their eventual result still comes through
        // ProcessPurchase or OnPurchaseFailed.
        m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);

        // Shows the rescue price in the store's local currency once the product metadata is
        // available.
        price.text = controller.products.WithID(idRescue).metadata.localizedPriceString;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Time.timeScale = 1f;
        // A consumable product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, idRescue, StringComparison.Ordinal))
        {
            // Rescue is consumable, so each completed purchase revives the panda through the
            // UiPopUpView on this object.
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // The consumable item has been successfully purchased, revive the panda.
            GetComponent<CodenamePanda.UI.UiPopUpView>().RevivePanda();
        }
        // Or ... a non-consumable product has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, idAdfree, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // The non-consumable item has been successfully purchased, grant this item to the player.
            EncryptedPlayerPrefs.SetInt("adFree", 1);
            var dbs = new SqliteDatabase("config.db");
            // Doubling single quotes keeps the encrypted text a valid SQL string literal.
            var queryS = "UPDATE 'player' SET noads='" + (new AnoCrypt().Encrypt(1.ToString()) ?? "").Replace("'", "''") + "' WHERE level_completed != \"\"";
            dbs.ExecuteNonQuery(queryS);
        }
        // Or ... an unknown product has been purchased by this user.
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Time.timeScale = 1f;
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    void OnDeferred(Product item)
    {
        Debug.Log("Purchase deferred: " + item.definition.id);
    }
}
