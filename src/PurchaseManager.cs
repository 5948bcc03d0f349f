using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 課金管理クラス: buys and consumes store items through Google Play billing (Prime31's GoogleIAB).
/// Each call is answered later, through the callback or event set for it, when the store answers.
/// </summary>
public class PurchaseManager : AbstractManager<PurchaseManager>
{
	public enum PurchaseResult
	{
		Success,
		Failed,
		Cancel,
		/// <summary>
		/// The store says the item is still owned: an earlier purchase was not found and consumed.
		/// </summary>
		RestoreFailed,
	}

	/// <summary>
	/// 購入終了通知; the info is null unless the result is Success.
	/// </summary>
	public Action<PurchaseResult, PurchaseInfo> OnFinishedPurchaseEvent;

	/// <summary>
	/// 所持アイテム取得終了通知: the owned, not yet consumed items; null when the store query failed.
	/// </summary>
	public Action<List<PurchaseInfo>> OnFinishedQueryInvenryEvent;

	/// <summary>
	/// 消費終了通知
	/// </summary>
	public Action<bool> OnFinishedConsumeEvent;

	/// <summary>
	/// The app's billing licence key, set in the scene.
	/// </summary>
	[SerializeField]
	private string publicKey;

	private const string PurchasedFileName = "purchased.xml";

	private List<string> productIDs = new List<string>();
	private string developerPayload = string.Empty;
	private Action<bool> onInitialized;
	private Action<bool> onConsumed;

	void OnEnable()
	{
		GoogleIABManager.billingSupportedEvent += BillingSupported;
		GoogleIABManager.billingNotSupportedEvent += BillingNotSupported;
		GoogleIABManager.queryInventorySucceededEvent += QueryInventorySucceeded;
		GoogleIABManager.queryInventoryFailedEvent += QueryInventoryFailed;
		GoogleIABManager.purchaseSucceededEvent += PurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent += PurchaseFailed;
		GoogleIABManager.consumePurchaseSucceededEvent += ConsumePurchaseSucceeded;
		GoogleIABManager.consumePurchaseFailedEvent += ConsumePurchaseFailed;
	}

	void OnDisable()
	{
		GoogleIABManager.billingSupportedEvent -= BillingSupported;
		GoogleIABManager.billingNotSupportedEvent -= BillingNotSupported;
		GoogleIABManager.queryInventorySucceededEvent -= QueryInventorySucceeded;
		GoogleIABManager.queryInventoryFailedEvent -= QueryInventoryFailed;
		GoogleIABManager.purchaseSucceededEvent -= PurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent -= PurchaseFailed;
		GoogleIABManager.consumePurchaseSucceededEvent -= ConsumePurchaseSucceeded;
		GoogleIABManager.consumePurchaseFailedEvent -= ConsumePurchaseFailed;
	}

	/// <summary>
	/// Starts billing; finished is called with whether the store supports it.
	/// </summary>
	public void Initialize(Action<bool> finished)
	{
		onInitialized = finished;
		GoogleIAB.init(publicKey);
	}

	/// <summary>
	/// Registers a product the store is asked about when the owned items are listed.
	/// </summary>
	public void AddProductID(string productID)
	{
		if (!productIDs.Contains(productID))
		{
			productIDs.Add(productID);
		}
	}

	/// <summary>
	/// Sent with the next purchase, for the server to match the purchase to its pay token.
	/// </summary>
	public void SetDeveloperPayload(string payload)
	{
		developerPayload = payload;
	}

	/// <summary>
	/// Asks the store for the owned items among the registered products and productID; the answer
	/// goes to OnFinishedQueryInvenryEvent.
	/// </summary>
	public void GetPurchasedItemList(string productID)
	{
		AddProductID(productID);
		GoogleIAB.queryInventory(productIDs.ToArray());
	}

	/// <summary>
	/// Buys productID; the answer goes to OnFinishedPurchaseEvent.
	/// </summary>
	public void Purchase(string productID)
	{
		GoogleIAB.purchaseProduct(productID, developerPayload);
	}

	/// <summary>
	/// Consumes the owned productID so it can be bought again; finished and OnFinishedConsumeEvent
	/// are called with whether it was consumed. A consumed item is marked so in purchased.xml, and
	/// the file is removed once the stones were credited too.
	/// </summary>
	public void Consume(string productID, Action<bool> finished)
	{
		onConsumed = finished;
		GoogleIAB.consumeProduct(productID);
	}

	private static PurchaseInfo ToPurchaseInfo(GooglePurchase purchase)
	{
		PurchaseInfo info = new PurchaseInfo();
		info.ProductID = purchase.productId;
		info.OrderID = purchase.orderId;
		info.Receipt = purchase.originalJson;
		info.Signature = purchase.signature;
		return info;
	}

	private void BillingSupported()
	{
		if (onInitialized != null) onInitialized(true);
	}

	private void BillingNotSupported(string error)
	{
		if (onInitialized != null) onInitialized(false);
	}

	private void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		List<PurchaseInfo> list = purchases.ConvertAll(ToPurchaseInfo);
		if (OnFinishedQueryInvenryEvent != null) OnFinishedQueryInvenryEvent(list);
	}

	private void QueryInventoryFailed(string error)
	{
		if (OnFinishedQueryInvenryEvent != null) OnFinishedQueryInvenryEvent(null);
	}

	private void PurchaseSucceeded(GooglePurchase purchase)
	{
		if (OnFinishedPurchaseEvent != null) OnFinishedPurchaseEvent(PurchaseResult.Success, ToPurchaseInfo(purchase));
	}

	private void PurchaseFailed(string error, int response)
	{
		PurchaseResult result = PurchaseResult.Failed;
		if (response == GoogleIAB.ResponseUserCancelled)
		{
			result = PurchaseResult.Cancel;
		}
		else if (response == GoogleIAB.ResponseItemAlreadyOwned)
		{
			result = PurchaseResult.RestoreFailed;
		}
		if (OnFinishedPurchaseEvent != null) OnFinishedPurchaseEvent(result, null);
	}

	private void ConsumePurchaseSucceeded(GooglePurchase purchase)
	{
		PurchaseInfo saved;
		if (SerializeHelper.Load<PurchaseInfo>(out saved, PurchasedFileName) && saved.ProductID == purchase.productId)
		{
			if (saved.IsAdded)
			{
				FileManager.Delete(PurchasedFileName);
			}
			else
			{
				saved.Consumed = true;
				SerializeHelper.Save<PurchaseInfo>(saved, PurchasedFileName, true);
			}
		}
		ConsumeFinished(true);
	}

	private void ConsumePurchaseFailed(string error)
	{
		ConsumeFinished(false);
	}

	private void ConsumeFinished(bool result)
	{
		Action<bool> finished = onConsumed;
		onConsumed = null;
		if (finished != null) finished(result);
		if (OnFinishedConsumeEvent != null) OnFinishedConsumeEvent(result);
	}
}
