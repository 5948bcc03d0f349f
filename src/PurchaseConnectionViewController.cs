/*
 * Runs an in-app purchase of one stone product from start to server credit, and resumes one that
 * was cut off earlier. Request installs this controller's handlers on the PurchaseManager
 * singleton and initializes it. RequestConsume and GetPurchaseList look for a purchase left in
 * purchased.xml or still open in the store. ProvisionAddRetry gets a pay token from the server
 * before the store purchase runs, and OnFinishedPurchase then saves the receipt and posts it
 * through Retry. Success applies the stone count and starts the store consume. The record in
 * purchased.xml carries IsAdded and Consumed flags so each step can be picked up again on a later
 * Request.
 */
using System;
using UnityEngine;


public class PurchaseConnectionViewController : UIConnectionViewController
{
	/// <summary>
	/// Receives false on any failure or cancel and true once the server has credited the stones, in
	/// most paths only after the player closes a dialog.
	/// </summary>
	public Action<bool> OnFinishedPurcahseEvent;

	/// <summary>
	/// Set in the Initialize callback and read for its ProductId by the inventory query and the
	/// provisioning post; Success clears it.
	/// </summary>
	private GetStoneListReceived.Product requestProduct;

	private PurchaseInfo purchaseInfo;

	/// <summary>
	/// Pay token from the provisioning response, copied into each PurchaseInfo before it is saved
	/// or posted.
	/// </summary>
	private string requestProductToken = string.Empty;

	private void OnEnable()
	{
		var position = this.gameObject.transform.position;
		position.z = -10.0f;
		this.gameObject.transform.position = position;
	}

	/// <summary>
	/// Unhooks the manager's three callbacks so the singleton no longer calls into this destroyed
	/// controller; skipped when no manager instance exists.
	/// </summary>
	private void OnDestroy()
	{
		var instance = AbstractManager<PurchaseManager>.GetInstance();
		if(instance != null)
		{
			AbstractManager<PurchaseManager>.GetInstance().OnFinishedPurchaseEvent = null;
			AbstractManager<PurchaseManager>.GetInstance().OnFinishedQueryInvenryEvent = null;
			AbstractManager<PurchaseManager>.GetInstance().OnFinishedConsumeEvent = null;
		}
		OnFinishedPurcahseEvent = null;
	}

	/// <summary>
	/// Callbacks are installed and the token and saved-purchase state reset before Initialize, so
	/// leftovers from an earlier request cannot leak into this one.
	/// </summary>
	public void Request(GetStoneListReceived.Product product)
	{
		var instance = AbstractManager<PurchaseManager>.GetInstance();
		instance.OnFinishedPurchaseEvent = OnFinishedPurchase;
		instance.OnFinishedQueryInvenryEvent = GetPurchaseList;
		instance.OnFinishedConsumeEvent = ConsumeFinish;
		purchaseInfo = null;
		requestProductToken = string.Empty;

		instance.Initialize(
			(result) => {
				requestProduct = product;
				if(result)
				{
					RequestConsume();
				}
				else
				{
					DialogBuilder dialog = new DialogBuilder();
					dialog.SetMessage(AbstractManager<LocalizedTextManager>.GetInstance().GetText("PURCHASE_REQUEST_FAILED"));
					dialog.SetPositiveButton("OK", () => {
						OnFinishedPurcahseEvent.Invoke(false);
					});
					AbstractManager<DialogManager>.GetInstance().ShowDialog(dialog, false);
				}
			}
		);
	}


	/// <summary>
	/// Chooses by the saved record's flags. Added and consumed means the purchase is finished and
	/// the file is deleted. Added but not consumed repeats the store consume. Not added shows a
	/// dialog, then provisions a token again or reposts the receipt under the saved token. A file
	/// that loads as null is deleted.
	/// </summary>
	private void RequestConsume()
	{
		//소비안한 파일이 있으면 쓴다.
		if(FileManager.Exists("purchased.xml"))
		{
			SerializeHelper.Load<PurchaseInfo>(out purchaseInfo, "purchased.xml", null);
			if(purchaseInfo != null)
			{
				if(purchaseInfo.IsAdded && purchaseInfo.Consumed)
				{
					FileManager.Delete("purchased.xml");
				}
				else if(purchaseInfo.IsAdded)
				{
					AbstractManager<PurchaseManager>.GetInstance().Consume(purchaseInfo.ProductID,
				        (r) => {
							OnFinishedPurcahseEvent.Invoke(r);
							if(r)
							{
								// After a good consume, the store inventory is checked again for
								// this product.
								AbstractManager<PurchaseManager>.GetInstance().GetPurchasedItemList(requestProduct.ProductId);
							}
						}
					);
				}
				else
				{
					DialogBuilder dialog = new DialogBuilder();
					dialog.SetMessage(LocalizedTextManager.GetLocalizedText("PURCHASE_FILE_EXISTS"));
					
					dialog.SetPositiveButton("OK", () => {
						if(string.IsNullOrEmpty(purchaseInfo.Token))
						{
							ProvisionAddRetry();
						}
						else
						{
							requestProductToken = purchaseInfo.Token;
							OnFinishedPurchase(PurchaseManager.PurchaseResult.Success, this.purchaseInfo);
						}
					});
					AbstractManager<DialogManager>.GetInstance().ShowDialog(dialog, false);
				}
			}
			else
			{
				FileManager.Delete("purchased.xml");
			}
		}
		// This runs on every path through the method, including right after a dialog or consume
		// call above has been started.
		AbstractManager<PurchaseManager>.GetInstance().GetPurchasedItemList(requestProduct.ProductId);
	}

	/// <summary>
	/// Only the first open store purchase is taken. It is marked neither added nor consumed and
	/// saved before provisioning, so ProvisionAddSuccess sees a non-null purchaseInfo and reposts
	/// it rather than buying again. A null or empty list goes straight to provisioning.
	/// </summary>
	private void GetPurchaseList(System.Collections.Generic.List<PurchaseInfo> skus)
	{
		if(skus != null && skus.Count != 0)
		{
			purchaseInfo = skus[0];
			purchaseInfo.Consumed = false;
			purchaseInfo.IsAdded = false;
			
			SerializeHelper.Save<PurchaseInfo>(this.purchaseInfo, "purchased.xml", true);
			DialogBuilder dialog = new DialogBuilder();
			dialog.SetMessage(LocalizedTextManager.GetLocalizedText("PURCHASE_FILE_EXISTS"));
			
			dialog.SetPositiveButton("OK", () => {
				ProvisionAddRetry();
			});
			AbstractManager<DialogManager>.GetInstance().ShowDialog(dialog, false);
		}
		else
		{
			ProvisionAddRetry();
		}
	}

	private void ConsumeFinish(bool success)
	{

	}

	/// <summary>
	/// Also the base class's retry hook, so a network retry reposts the same purchaseInfo receipt.
	/// </summary>
	protected override void Retry()
	{
		AddStonePost post = new AddStonePost();
		post.SetPurchaseInfo(this.purchaseInfo);
		post.OnReceivedResponseEvent = OnReceivedPostResult;
		dontCheckMasterVersion = true;
		WWWPost(post, post);
	}

	protected override void Cancel()
	{
		var localStr = AbstractManager<LocalizedTextManager>.GetInstance();
		DialogBuilder dialog = new DialogBuilder();
		dialog.SetMessage(localStr.GetText("PURCHASE_REQUEST_CANCEL"));
		dialog.SetPositiveButton(localStr.GetText("OK_TEXT"));
		AbstractManager<DialogManager>.GetInstance().ShowDialog(dialog, false);
		if(OnFinishedPurcahseEvent != null) OnFinishedPurcahseEvent.Invoke(false);
	}

	/// <summary>
	/// Passing itself as OnRetryEvent makes a retry build a fresh client and post.
	/// </summary>
	private void ProvisionAddRetry()
	{
		ConnectionClient client = new ConnectionClient();
		client.OnSuccessEvent = ProvisionAddSuccess;
		client.OnCancelEvent = ProvisionAddCancel;
		client.OnRetryEvent = ProvisionAddRetry;
		
		ProvisionAddStonePost post = new ProvisionAddStonePost();
		post.SetProductId(requestProduct.ProductId);
		post.OnReceivedResponseEvent = client.OnReceivedPostResult;
		client.WWWPost(post, post, true, 1f);
	}

	private void ProvisionAddSuccess(WWWReceivedBaseModel r)
	{
		ProvisionAddStoneReceived model = r as ProvisionAddStoneReceived;
		// For example, token "abc", UID 42 and game time 1000 give "abc;42;1000".
		string payload = string.Format("{0};{1};{2}", model.PayToken, AbstractManager<PlayerManager>.GetInstance().UserData.UID, AbstractManager<PlayerManager>.GetInstance().PlayerModel.GameTimeFromUnixTime);
		requestProductToken = model.PayToken;
		AbstractManager<PurchaseManager>.GetInstance().SetDeveloperPayload(payload);
		// A recovered purchase already has a receipt, so it gets the new token and is posted; only
		// with no pending purchase is a new store purchase started.
		if(purchaseInfo != null)
		{
			purchaseInfo.Token = requestProductToken;
			OnFinishedPurchase(PurchaseManager.PurchaseResult.Success, this.purchaseInfo);
		}
		else
		{
			AbstractManager<PurchaseManager>.GetInstance().Purchase(requestProduct.ProductId);
		}
	}

	private void ProvisionAddCancel()
	{
		var localStr = AbstractManager<LocalizedTextManager>.GetInstance();
		DialogBuilder dialog = new DialogBuilder();
		dialog.SetMessage(localStr.GetText("PURCHASE_CANCEL_FINISHED"));
		dialog.SetPositiveButton(localStr.GetText("OK_TEXT"));
		AbstractManager<DialogManager>.GetInstance().ShowDialog(dialog, false);
		if(OnFinishedPurcahseEvent != null) OnFinishedPurcahseEvent.Invoke(false);
	}


	/// <summary>
	/// Product ids are checked in a fixed order and the first substring that matches sets the
	/// tracking point and price. For example, an id containing "stone07" gives PurchaseTier3 and
	/// 960. An id that matches none of them sends nothing.
	/// </summary>
	private void SendLtv(PurchaseInfo p)
	{
		AdManager.eTrackingPoint trackingPoint = AdManager.eTrackingPoint.None;
		int price = 0;
		if(p.ProductID.Contains("stone01"))
		{
			trackingPoint = AdManager.eTrackingPoint.PurchaseTier1;
			price = 120;
		
		}
		else if(p.ProductID.Contains("stone02"))
		{
			trackingPoint = AdManager.eTrackingPoint.PurchaseTier2;
			price = 480;
		
		}
		else if(p.ProductID.Contains("stone07"))
		{
			trackingPoint = AdManager.eTrackingPoint.PurchaseTier3;
			price = 960;
		
		}
		else if(p.ProductID.Contains("stone04"))
		{
			trackingPoint = AdManager.eTrackingPoint.PurchaseTier4;
			price = 1400;
		
		}
		else if(p.ProductID.Contains("stone06"))
		{
			trackingPoint = AdManager.eTrackingPoint.PurchaseTier5;
			price = 3000;
		
		}
		else if(p.ProductID.Contains("stone05"))
		{
			trackingPoint = AdManager.eTrackingPoint.PurchaseTier6;
			price = 5000;
		
		}
		else if(p.ProductID.Contains("stone08"))
		{
			trackingPoint = AdManager.eTrackingPoint.PurchaseTier7;
			price = 9800;
		
		}
		
		if(trackingPoint != AdManager.eTrackingPoint.None)
		{
			AbstractManager<AdManager>.GetInstance().Ltv((int)trackingPoint);
			AbstractManager<AdManager>.GetInstance().PurchaseLtv((int)trackingPoint, price, p.OrderID);
		}
	}

	private void OnFinishedPurchase(PurchaseManager.PurchaseResult result, PurchaseInfo info)
	{
		switch(result)
		{
		case PurchaseManager.PurchaseResult.Success:
			// The token is set and the record saved before posting, so a receipt the store
			// accepted survives in purchased.xml if the post never completes.
			info.Token = requestProductToken;
			SerializeHelper.Save<PurchaseInfo>(info, "purchased.xml", true);
			// Retry reads this field, so it must be assigned first.
			this.purchaseInfo = info;
			Retry();
			SendLtv(info);
			break;
		default:
			DialogBuilder dialog = new DialogBuilder();
			LocalizedTextManager localsStr = AbstractManager<LocalizedTextManager>.GetInstance();
			// A result with no case here leaves the dialog without a message.
			switch(result)
			{
				case PurchaseManager.PurchaseResult.Failed:
					dialog.SetMessage(localsStr.GetText("PURCHASE_REQUEST_FAILED"));
					break;
				case PurchaseManager.PurchaseResult.Cancel:
					dialog.SetMessage(localsStr.GetText("PURCHASE_CANCEL_FINISHED"));
					break;
				case PurchaseManager.PurchaseResult.RestoreFailed:
					dialog.SetMessage(localsStr.GetText("PURCHASE_CHECK_RESTORE_FAILED"));
					break;
			}
			dialog.SetPositiveButton(localsStr.GetText("OK_TEXT"), () =>
			                          {
										if (null != OnFinishedPurcahseEvent)
										{					
											OnFinishedPurcahseEvent(false);
										}
			                          });
			AbstractManager<DialogManager>.GetInstance().ShowDialog(dialog, false);
			break;
		}
	}

	protected override void Success(WWWReceivedBaseModel received)
	{
		AddStoneReceived r = received as AddStoneReceived;
		DialogBuilder dialog = new DialogBuilder();

		LocalizedTextManager localsStr = AbstractManager<LocalizedTextManager>.GetInstance();
		dialog.SetPositiveButton(localsStr.GetText("OK_TEXT"), () =>
		                         {
									if (null != OnFinishedPurcahseEvent)
									{
										OnFinishedPurcahseEvent(true);
									}
		                         });
		dialog.SetMessage(localsStr.GetText("PURCHASE_ADD_STONE_SUCCESS"));
		AbstractManager<AdManager>.GetInstance().Ltv((int)AdManager.eTrackingPoint.Purchase);

		PlayerManager manager = AbstractManager<PlayerManager>.GetInstance();
		// The server's StoneNum replaces the jewel count outright rather than being added to it.
		manager.PlayerModel.Jewel = r.StoneNum;
		this.purchaseInfo.IsAdded = true;

		// A record already consumed is finished once credited, so the file goes. Otherwise the
		// file is saved with IsAdded set before the consume starts, so an interrupted consume
		// resumes through RequestConsume.
		if(this.purchaseInfo.Consumed)
		{
			FileManager.Delete("purchased.xml");
		}
		else
		{
			SerializeHelper.Save<PurchaseInfo>(this.purchaseInfo, "purchased.xml", true);
			AbstractManager<PurchaseManager>.GetInstance().Consume(this.purchaseInfo.ProductID,
				(result) => {
					ConsumeFinish(result);
				}
			);
		}
		this.purchaseInfo = null;
		this.requestProduct = null;

		AbstractManager<DialogManager>.GetInstance().ShowDialog(dialog, false);
	}

	/// <summary>
	/// No animation, so the show and hide complete at once.
	/// </summary>
	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);
		ShowFinish();
	}

	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent, hashTag);
		HideFinish();
	}

}
