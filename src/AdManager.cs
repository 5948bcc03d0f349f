/*
 * Collects the enabled ad clients in Awake and fans each tracking call out to all of them, in the
 * order they were registered. Callers pass eTrackingPoint values as ints. Each client decides
 * which points it acts on.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Ad管理クラス
/// 全書き込みで使用するプロパティ値にアクセスするクラス。
/// すべてのインスタンスを破棄しないシングルトンクラス。
/// </summary>
public class AdManager : AbstractManager<AdManager>
{
	/// <summary>
	/// Used by AdAppTizer.CPI as the conversion argument on Android.
	/// </summary>
	public const string URLSchemeAndroid = "app.example://animon";
	public const string URLSchemeName = "app.example.animon";

	private List<AdClient> adClientList = new List<AdClient>();

	/// <summary>
	/// None is -1, so FirstLogin is 0 and later values count up to Scout at 21. These ints index
	/// AdAdjust.EventTokens and are cast back to this enum by the clients.
	/// </summary>
	public enum eTrackingPoint
	{
		None = -1,
		FirstLogin,
		Tutorial,
		Login,
		Purchase,
		CreateUser,
		PurchaseTier1,
		PurchaseTier2,
		PurchaseTier3,
		PurchaseTier4,
		PurchaseTier5,
		PurchaseTier6,
		PurchaseTier7,
		RankTo5,
		RankTo10,
		RankTo15,
		RankTo20,
		SingleRareGacha,
		MultiRareGacha,
		Training,
		Evolution,
		Coupling,
		Scout,
	}

	/// <summary>
	/// Registration order sets dispatch order: Google tracking first, then Adjust. Create returns
	/// an existing component if one is already there.
	/// </summary>
	void Awake()
	{
		if( AdGoogleTracking.Enable )
		{
			this.adClientList.Add( AdGoogleTracking.Create() );
		}
		if( AdAdjust.Enabled )
		{
			this.adClientList.Add( AdAdjust.Create() );
		}
	}

	/// <summary>
	/// 新規タグ設置順計測用（改修）
	/// </summary>
	public void CPI()
	{
		if (this.adClientList == null)
			return;

		foreach (var mAdClient in this.adClientList)
		{
			mAdClient.CPI();
		}
	}

	/// <summary>
	/// 新規タグ設置順計測用
	/// </summary>
	public void CPA( int _pointId )
	{
		if (this.adClientList == null)
			return;

		foreach (var mAdClient in this.adClientList)
		{
			mAdClient.CPA( _pointId );
		}
	}

	/// <summary>
	/// 起動時計測
	/// </summary>
	public void DAU()
	{
		if (this.adClientList == null)
			return;

		foreach (var mAdClient in this.adClientList)
		{
			mAdClient.DAU();
		}
	}

	/// <summary>
	/// データをリセット
	/// </summary>
	public void RESET()
	{
		if (this.adClientList == null)
			return;
		
		foreach (var mAdClient in this.adClientList)
		{
			mAdClient.RESET();
		}
	}

	/// <summary>
	/// トラッキングポイント計測
	/// </summary>
	public void Ltv(int _pointId)
	{
		if (this.adClientList == null)
			return;

		// For example, Ltv(2) (Login) makes AdGoogleTracking report its Login label on Android and
		// makes AdAdjust send its entry 2, because that entry's Key is false.
		foreach (var mAdClient in this.adClientList)
		{
			mAdClient.Ltv(_pointId);
		}
	}

	/// <summary>
	/// 購入ポイントトラッキング。金額も紐づけて送ります。
	/// </summary>
	public void PurchaseLtv(int _pointId, int price, string transactionId)
	{
		if (this.adClientList == null)
			return;

		// Each client filters by itself. AdAdjust only sends revenue for entries whose Key is
		// true, such as points 5 to 11.
		foreach (var mAdClient in this.adClientList)
		{
			mAdClient.PurchaseLtv(_pointId, price, transactionId);
		}
	}
}
