/*
 * Turns the "banners" list of the response into Banner objects for the home screen. At most
 * MaxHomeBannerCount are kept, in the order the server sent them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GetCampaignBannerReceived : WWWReceivedBaseModel
{
	/// <summary>
	/// One banner entry; JumpTabIndex and JumpId come from the server's transition_type and
	/// transition_id keys.
	/// </summary>
	public class Banner
	{
		/// <summary>
		/// リアルバナーのリンク先指定に使います.
		/// </summary>
		public int JumpTabIndex;

		/// <summary>
		/// バナーのリンク先URL
		/// </summary>
		public string BannerUrl;

		/// <summary>
		/// ジャンプ先指定(街は医院ID、景色はカテゴリID、ガチャはガチャID)
		/// </summary>
		public int JumpId;

		/// <summary>
		/// ガチャ中の街
		/// </summary>
		public int CampaignTargetMastersId;

		/// <summary>
		/// キャンペーン中のストア
		/// </summary>
		public int StoreCampaignMastersId;
	}


	/// <summary>
	/// ホーム画面に表示できるバナー枚数は最大8枚.
	/// </summary>
	private const int MaxHomeBannerCount = 8;


	/// <summary>
	/// Created with the instance and only ever appended to, so it stays empty when parsing is
	/// skipped.
	/// </summary>
	private List<Banner> banners = new List<Banner>();


	public List<Banner> Banners {
		get {
			return banners;
		}
	}


	protected override void ConvertToModel(IDictionary body)
	{
		IList dBanners = GetList(body, "banners");
		// Each element must be an IDictionary, because the foreach casts every item to that type.
		foreach (IDictionary dBanner in dBanners)
		{ 
			// The limit is checked before each add, so with 10 entries in the body, entries 1 to 8
			// are kept and the loop stops at the ninth.
			if ( MaxHomeBannerCount <= banners.Count ) {
				break;
			}
			
			Banner banner = new Banner();
			banner.JumpTabIndex	= GetInteger(dBanner, "transition_type");
			banner.BannerUrl = GetString(dBanner, "url");
			banner.JumpId = GetInteger(dBanner, "transition_id");
			banner.CampaignTargetMastersId = GetInteger(dBanner, "campaign_target_masters_id");
			banner.StoreCampaignMastersId = GetInteger(dBanner, "store_campaign_masters_id");

			banners.Add(banner);
		}
	}
}
