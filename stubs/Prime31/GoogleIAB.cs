// Stand-in for Prime31's Google In-App Billing plug-in (GoogleIAB, GoogleIABManager,
// GooglePurchase, GoogleSkuInfo), for the game's purchase manager. There is no store here: the
// stand-in ALWAYS answers that nothing was bought. Every purchase is answered, a frame later,
// with purchaseFailedEvent (response 1, cancelled by the user), and inventory queries find nothing
// owned. Only a test's own call (TestAnswer) makes a purchase go through.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Calls into the store. Each answer comes back later as a GoogleIABManager event.</summary>
public static class GoogleIAB
{
    /// <summary>Google Play's response code for a purchase the user cancelled.</summary>
    public const int ResponseUserCancelled = 1;

    /// <summary>Google Play's response code for buying an item that is owned and not yet consumed.</summary>
    public const int ResponseItemAlreadyOwned = 7;

    /// <summary>
    /// For tests only; nothing else sets it. Null (the default): every purchase is cancelled. Set:
    /// each purchaseProduct succeeds with a copy of this purchase (its productId and
    /// developerPayload taken from the request when left null), and the item stays owned until
    /// consumed.
    /// </summary>
    public static GooglePurchase TestAnswer;

    // Items bought through TestAnswer and not yet consumed. Empty unless a test set TestAnswer.
    static readonly List<GooglePurchase> owned = new List<GooglePurchase>();

    /// <summary>For tests only: clears TestAnswer, the owned items and any answer not yet raised.</summary>
    public static void TestReset()
    {
        TestAnswer = null;
        owned.Clear();
        GoogleIABManager.ClearPending();
    }

    /// <summary>Starts the billing service; answers billingSupportedEvent.</summary>
    public static void init(string publicKey)
    {
        GoogleIABManager.Post(GoogleIABManager.RaiseBillingSupported);
    }

    /// <summary>Answers queryInventorySucceededEvent with the owned items among the skus (none, unless a test bought one) and no sku details.</summary>
    public static void queryInventory(string[] skus)
    {
        var found = owned.FindAll(p => skus == null || Array.IndexOf(skus, p.productId) >= 0);
        GoogleIABManager.Post(() => GoogleIABManager.RaiseQueryInventorySucceeded(found, new List<GoogleSkuInfo>()));
    }

    public static void purchaseProduct(string sku)
    {
        purchaseProduct(sku, string.Empty);
    }

    /// <summary>Answers purchaseFailedEvent (cancelled), or purchaseSucceededEvent only when a test set TestAnswer.</summary>
    public static void purchaseProduct(string sku, string developerPayload)
    {
        if (owned.Exists(p => p.productId == sku))
        {
            GoogleIABManager.Post(() => GoogleIABManager.RaisePurchaseFailed("Item already owned: " + sku, ResponseItemAlreadyOwned));
            return;
        }
        GooglePurchase answer = TestAnswer;
        if (answer == null)
        {
            GoogleIABManager.Post(() => GoogleIABManager.RaisePurchaseFailed("User cancelled: " + sku, ResponseUserCancelled));
            return;
        }
        var bought = answer.Copy();
        if (bought.productId == null) bought.productId = sku;
        if (bought.developerPayload == null) bought.developerPayload = developerPayload;
        owned.Add(bought);
        GoogleIABManager.Post(() => GoogleIABManager.RaisePurchaseSucceeded(bought));
    }

    /// <summary>Answers consumePurchaseSucceededEvent for an owned item, consumePurchaseFailedEvent otherwise.</summary>
    public static void consumeProduct(string sku)
    {
        GooglePurchase item = owned.Find(p => p.productId == sku);
        if (item == null)
        {
            GoogleIABManager.Post(() => GoogleIABManager.RaiseConsumePurchaseFailed("Item not owned: " + sku));
            return;
        }
        owned.Remove(item);
        GoogleIABManager.Post(() => GoogleIABManager.RaiseConsumePurchaseSucceeded(item));
    }
}

/// <summary>
/// The store's answers, as events. The object carrying it is made on the first call and kept
/// across scenes; it raises each answer in its Update, a frame after the call, as the device's
/// plug-in would.
/// </summary>
public class GoogleIABManager : MonoBehaviour
{
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string, int> purchaseFailedEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;

    static readonly Queue<Action> pending = new Queue<Action>();
    static GoogleIABManager instance;

    internal static void Post(Action answer)
    {
        pending.Enqueue(answer);
        if (instance == null)
        {
            var go = new GameObject("GoogleIABManager");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<GoogleIABManager>();
        }
    }

    internal static void ClearPending()
    {
        pending.Clear();
    }

    void Awake()
    {
        if (instance == null) instance = this;
    }

    void Update()
    {
        // Answers posted while these run wait for the next frame.
        for (int n = pending.Count; n > 0 && pending.Count > 0; n--)
        {
            pending.Dequeue()();
        }
    }

    internal static void RaiseBillingSupported() { billingSupportedEvent?.Invoke(); }
    internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
    internal static void RaisePurchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
    internal static void RaisePurchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
    internal static void RaiseConsumePurchaseSucceeded(GooglePurchase purchase) { consumePurchaseSucceededEvent?.Invoke(purchase); }
    internal static void RaiseConsumePurchaseFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }
}

/// <summary>A bought item, as the store reports it.</summary>
public class GooglePurchase
{
    public string orderId { get; set; }
    public string productId { get; set; }
    public string developerPayload { get; set; }
    public string purchaseToken { get; set; }
    /// <summary>The store's signed purchase data (the receipt).</summary>
    public string originalJson { get; set; }
    public string signature { get; set; }

    internal GooglePurchase Copy() { return (GooglePurchase)MemberwiseClone(); }
}

/// <summary>A product's details, as the store reports them. The stand-in reports none.</summary>
public class GoogleSkuInfo
{
    public string productId { get; set; }
    public string title { get; set; }
    public string price { get; set; }
}
