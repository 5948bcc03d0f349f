/*
 * Fetches campaign banners from other/get_campaign_banner.php. Response fills a
 * GetCampaignBannerReceived only on success and passes it to OnReceivedResponseEvent if set, so a
 * failed request yields an empty Banners list. The WWW is disposed last.
 */
using UnityEngine;

public class GetCampaignBannerPost : WWWPostBaseModel, IWWWOperator
{
	public override string ApiName { get { return "other/get_campaign_banner.php"; } }
	public string RequestURL { get { return ApiName; } }

	public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;

	public void Response(HttpTransaction transaction, WWW www)
	{
		GetCampaignBannerReceived res = new GetCampaignBannerReceived();
		if (transaction.State == HttpTransaction.STATE.Succeeded)
		{
			res.ConvertToModel(www.text);
		}

		if (OnReceivedResponseEvent != null)
		{
			OnReceivedResponseEvent(transaction, res);
		}

		www.Dispose();
	}

	public void Progress(float p) { }
}
