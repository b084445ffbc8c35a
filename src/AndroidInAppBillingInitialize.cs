/*
 * Runs in-app purchases of orb packs and an orb doubler through the billing plugin. Results are
 * credited to the EncryptionManager store and NewCoinManager. Start subscribes to billing events
 * and, when online, initialises with the public key. On success it queries five fixed product ids,
 * and the inventory result consumes owned packs, reapplies an owned doubler and starts any
 * purchase asked for before products were ready. PurchaseItemWithId buys at once, or holds the
 * request in storedID, currentOrbs and metricTrackingNumber while it re-initialises or re-queries.
 * The purchase callbacks credit orbs, consume packs and reset those fields to -1 or null.
 */
using UnityEngine;
using System.Collections.Generic;

public class AndroidInAppBillingInitialize : MonoBehaviour
{
    public static AndroidInAppBillingInitialize instance;
    public string publicKey;

    bool initCompleted;
    /// <summary>
    /// Cleared when init or the inventory query fails, and set again when a query succeeds.
    /// </summary>
    bool canMakePurchases = true;
    bool initFailed;
    bool productsFailed;
    string error;
    /// <summary>
    /// Orbs to credit for the purchase in progress; -1 means none.
    /// </summary>
    int currentOrbs = -1;
    /// <summary>
    /// Product id of a request made before the store was ready. While it is non-null, further
    /// requests in the not-ready states are ignored.
    /// </summary>
    string storedID;
    /// <summary>
    /// True from the purchaseProduct call in PurchaseItemWithId until purchaseSucceeded or
    /// purchaseFailed runs.
    /// </summary>
    bool processing;

    int metricTrackingNumber = -1;

    EncryptionManager encryptionManager;
    List<GoogleSkuInfo> products;
    GoogleSkuInfo currentPurchase;
    /// <summary>
    /// Last pack handed to consumeProduct, kept so consumeFailed can retry it. consumeSucceeded
    /// clears it.
    /// </summary>
    GooglePurchase consumePurchase;


    void Awake()
    {
        if (instance)
            Destroy(this);
        else
            instance = this;

        currentOrbs = -1;

    }

    void Start()
    {
        // Found by object name. OnLevelWasLoaded repeats the lookup after each level load so the
        // reference points at that scene's object.
        encryptionManager = GameObject.Find("Encryption Manager").GetComponent<EncryptionManager>();

        GoogleIABManager.billingSupportedEvent += initializeSucceeded;
        GoogleIABManager.billingNotSupportedEvent += initializeFailed;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceeded;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailed;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceeded;
        GoogleIABManager.purchaseFailedEvent += purchaseFailed;
        GoogleIABManager.consumePurchaseSucceededEvent += consumeSucceeded;
        GoogleIABManager.consumePurchaseFailedEvent += consumeFailed;

        // Offline at start, init is not tried and both init flags stay false. A purchase request
        // is then only stored until SignIn or another init call runs.
        if (Application.internetReachability != NetworkReachability.NotReachable)
            GoogleIAB.init(publicKey);
    }

    void OnDestroy()
    {
        GoogleIABManager.billingSupportedEvent -= initializeSucceeded;
        GoogleIABManager.billingNotSupportedEvent -= initializeFailed;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceeded;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailed;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceeded;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailed;
        GoogleIABManager.consumePurchaseSucceededEvent -= consumeSucceeded;
        GoogleIABManager.consumePurchaseFailedEvent -= consumeFailed;

    }


    void OnLevelWasLoaded()
    {
        encryptionManager = GameObject.Find("Encryption Manager").GetComponent<EncryptionManager>();
    }


    void initializeSucceeded()
    {
        initCompleted = true;
        initFailed = false;

        // The same five ids are re-queried in PurchaseItemWithId. The caller's "orbDoubler"
        // spelling is mapped to "orbdoubler" to match them.
        var skus = new string[] { "orbs1", "orbs2", "orbs3", "orbs4", "orbdoubler" };
        GoogleIAB.queryInventory(skus);
    }

    void initializeFailed(string error)
    {
        initCompleted = false;
        canMakePurchases = false;
        initFailed = true;

        // A queued request is dropped here without a message.
        if (storedID != null)
        {
            storedID = null;
            currentOrbs = -1;
            metricTrackingNumber = -1;
        }
    }

    void queryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skuInfo)
    {
        products = skuInfo;
        canMakePurchases = true;
        productsFailed = false;
        for (int i = 0; i < purchases.Count; i++)
        {
            // Every owned id other than orbdoubler is consumed so it can be bought again. The
            // doubler counts as permanent, and its flag is written as 1 on each successful query.
            if (purchases[i].productId != "orbdoubler")
                GoogleIAB.consumeProduct(purchases[i].productId);
            else
            {
                encryptionManager.SetEncryptedItem(EncryptionManager.EncryptedItems.DOUBLER, 1);
                if (NewCoinManager.instance)
                    NewCoinManager.instance.SetOrbDoublerText(Localization.instance.Get("Purchased"));
            }
        }

        // Resumes a queued request by buying the product whose id matches storedID. With an empty
        // product list the request is dropped and an error is shown.
        if (storedID != null)
        {
            if (products.Count > 0)
            {
                for (int i = 0; i < products.Count; i++)
                {
                    if (products[i].productId == storedID)
                    {
                        currentPurchase = products[i];
                        GoogleIAB.purchaseProduct(products[i].productId);
                    }
                }
            }
            else
            {
                storedID = null;
                currentOrbs = -1;
                metricTrackingNumber = -1;

                MessagePopup.instance.OpenMessage(Localization.instance.Get("PurchaseError"), 0.5f);
            }
        }

        // Tells the coin screen whether sign-in produced any products, but only while that screen
        // is waiting on a sign-in toggle.
        if (NewCoinManager.instance && NewCoinManager.instance.GetToggleSignIn() == true)
        {
            if (products.Count > 0)
            {
                if (NewCoinManager.instance)
                    NewCoinManager.instance.ToggleSignInComplete(true);
            }
            else
            {
                if (NewCoinManager.instance)
                    NewCoinManager.instance.ToggleSignInComplete(false);
            }
        }


    }

    void queryInventoryFailed(string error)
    {
        canMakePurchases = false;
        productsFailed = true;

        // Keeps only the text before the first '(' for the popup.
        error = error.Substring(0, error.IndexOf('('));
        // While the coin screen waits on sign-in, the failure goes to it instead of to a popup.
        if (NewCoinManager.instance && NewCoinManager.instance.GetToggleSignIn() == true)
        {
            if (NewCoinManager.instance)
                NewCoinManager.instance.ToggleSignInComplete(false);
        }
        else
            MessagePopup.instance.OpenMessage(Localization.instance.Get("Error") + " " + error, 0.5f);
    }

    void purchaseSucceeded(GooglePurchase purchase)
    {
        MessagePopup.instance.CloseMessage();
        processing = false;
        // The doubler is not consumed, so it stays owned and later inventory queries reapply it.
        if (purchase.productId == "orbdoubler")
        {
            encryptionManager.SetEncryptedItem(EncryptionManager.EncryptedItems.DOUBLER, 1);

            if (NewCoinManager.instance)
                NewCoinManager.instance.SetOrbDoublerText(Localization.instance.Get("Purchased"));
            NewCoinManager.instance.AddToFormOrbs(metricTrackingNumber);

        }
        else
        {
            // An increment of 0 means the achievement is unlocked, not advanced.
            AndroidAchievements.instance.RegisterAchievementIfNotComplete("YOUR_ACHIEVEMENT_ID", 0);

            // currentOrbs comes from PurchaseItemWithId and is added both to the running gold
            // total and to the encrypted store. Example: a pack requested with 500 orbs adds 500
            // to each.
            NewCoinManager.instance.IncreaseGoldTotal(currentOrbs);
            encryptionManager.ModifyEncryptedItem(EncryptionManager.EncryptedItems.ORBS, currentOrbs);
            NewCoinManager.instance.AddToFormOrbs(metricTrackingNumber);

            // Consuming lets the pack be bought again, and consumePurchase keeps it for a retry in
            // consumeFailed.
            GoogleIAB.consumeProduct(purchase.productId);

            consumePurchase = purchase;
            currentOrbs = -1;
            currentPurchase = null;
            metricTrackingNumber = -1;
        }
    }

    void purchaseFailed(string error)
    {

        currentOrbs = -1;
        currentPurchase = null;
        metricTrackingNumber = -1;

        processing = false;
        // A message such as "User canceled. (...)" trims to exactly "User canceled. ", with the
        // trailing space, and then shows no popup.
        error = error.Substring(0, error.IndexOf('('));


        MessagePopup.instance.CloseMessage();
        if (error != "User canceled. ")
            MessagePopup.instance.OpenMessage(Localization.instance.Get("Error") + " " + error, 0.5f);
    }

    void consumeSucceeded(GooglePurchase purchase)
    {
        consumePurchase = null;
    }

    void consumeFailed(string error)
    {
        // Retries consuming the last purchase on every failure, with no limit.
        GoogleIAB.consumeProduct(consumePurchase.productId);
    }


    //
    //SCENE DEPENDENT
    //

    public void PurchaseItemWithId(string id, int orbs, int metricNumber)
    {
        // Stored before any checks, so it is overwritten even when the request is then ignored
        // because another is queued.
        metricTrackingNumber = metricNumber;

        // Three states: store not initialised, products unavailable, or ready to buy. The first
        // two only queue the request and retry setup; the purchase then starts in
        // queryInventorySucceeded.
        if (!initCompleted)
        {
            if (storedID == null)
            {
                if (id == "orbDoubler")
                    storedID = "orbdoubler";
                else
                    storedID = id;

                currentOrbs = orbs;

                // Re-init only after an earlier failure and only when online. Offline, the queued
                // request is dropped at once with a message.
                if (initFailed)
                {
                    if (Application.internetReachability != NetworkReachability.NotReachable)
                        GoogleIAB.init(publicKey);
                    else
                    {
                        MessagePopup.instance.CloseMessage();
                        MessagePopup.instance.OpenMessage(Localization.instance.Get("Error") + " " + Localization.instance.Get("NoInternet"), 0.5f);
                        storedID = null;
                        currentOrbs = -1;
                        metricTrackingNumber = -1;
                    }
                }
            }
        }
        else if (!canMakePurchases)
        {
            if (storedID == null)
            {
                if (id == "orbDoubler")
                    storedID = "orbdoubler";
                else
                    storedID = id;

                currentOrbs = orbs;

                // Re-query only after an earlier inventory failure.
                if (productsFailed)
                {
                    if (Application.internetReachability != NetworkReachability.NotReachable)
                    {
                        var skus = new string[] { "orbs1", "orbs2", "orbs3", "orbs4", "orbdoubler" };
                        GoogleIAB.queryInventory(skus);
                    }
                    else
                    {
                        MessagePopup.instance.CloseMessage();
                        MessagePopup.instance.OpenMessage(Localization.instance.Get("Error") + " " + Localization.instance.Get("NoInternet"), 0.5f);
                        storedID = null;
                        currentOrbs = -1;
                        metricTrackingNumber = -1;
                    }
                }
            }
        }
        else
        {
            if (products.Count > 0)
            {
                if (id == "orbDoubler")
                    id = "orbdoubler";

                // Set before the search; it goes back to false only in purchaseSucceeded or
                // purchaseFailed.
                processing = true;
                for (int i = 0; i < products.Count; i++)
                {
                    if (products[i].productId == id)
                    {
                        currentPurchase = products[i];
                        currentOrbs = orbs;
                        GoogleIAB.purchaseProduct(products[i].productId, "test payload");
                    }
                }
            }
            else
            {
                storedID = null;
                currentOrbs = -1;
                metricTrackingNumber = -1;

                MessagePopup.instance.OpenMessage(Localization.instance.Get("PurchaseError"), 0.5f);
            }
        }
    }

    public bool GetCanPurchase()
    {
        // False until a non-empty product list has arrived, then follows canMakePurchases.
        if (products == null || products.Count == 0)
            return false;
        else
            return canMakePurchases;
    }

    public void SignIn()
    {
        GoogleIAB.init(publicKey);
    }

    public bool GetProcessing()
    {
        return processing;
    }

    /// <summary>
    /// Returns the store's price text for id, or empty when products are not loaded or the id is
    /// unknown. The id must use the stored spelling, e.g. "orbdoubler".
    /// </summary>
    public string GetPrice(string id)
    {
        if (products != null)
        {
            for (int i = 0; i < products.Count; i++)
            {
                if (products[i].productId == id)
                    return products[i].price;
            }

            return string.Empty;
        }
        else
            return string.Empty;
    }

    //
    //Grabs country region to get a better idea of currency
    //
    public string GetCurrency()
    {
        // Returns the device country name from AndroidAchievements, or null when it is unset or
        // empty. AndroidAchievements.instance must exist.
        if (AndroidAchievements.instance.GetLocale() != null && AndroidAchievements.instance.GetLocale() != string.Empty)
            return AndroidAchievements.instance.GetLocale();
        else
            return null;
    }

}
