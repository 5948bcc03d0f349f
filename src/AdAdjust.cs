/*
 * Adds an Adjust SDK client to the shared ad GameObject, starts the SDK once and turns tracking
 * point ids into Adjust events. EventTokens is indexed by the point id. Each entry's Key decides
 * which call may send it: Ltv sends entries whose Key is false as plain events, and PurchaseLtv
 * sends entries whose Key is true as events carrying revenue. Attribution updates from the SDK are
 * only logged.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


// アドジャストの通信管理クラス
public class AdAdjust : AdClient
{
	/// <summary>
	/// Indexed by point id. The 22 entries line up with the 22 non-None values of
	/// AdManager.eTrackingPoint. For example, point 5 (PurchaseTier1) has Key true, so only
	/// PurchaseLtv sends it, and point 12 (RankTo5) has Key false, so only Ltv sends it.
	/// </summary>
	private static readonly KeyValuePair<bool, string>[] EventTokens = {
		new KeyValuePair<bool, string>( false, string.Empty ),
		new KeyValuePair<bool, string>( false, "fqv6gj" ),
		new KeyValuePair<bool, string>( false, string.Empty ),
		new KeyValuePair<bool, string>( false, string.Empty ),
		new KeyValuePair<bool, string>( false, string.Empty ),
		new KeyValuePair<bool, string>( true, "z14133" ),
		new KeyValuePair<bool, string>( true, "bwnwuc" ),
		new KeyValuePair<bool, string>( true, "31b093" ),
		new KeyValuePair<bool, string>( true, "6d77pn" ),
		new KeyValuePair<bool, string>( true, "7s0vx5" ),
		new KeyValuePair<bool, string>( true, "j8dd8y" ),
		new KeyValuePair<bool, string>( true, "a7ti4e" ),
		new KeyValuePair<bool, string>( false, "weagj8" ),
		new KeyValuePair<bool, string>( false, "n9c4us" ),
		new KeyValuePair<bool, string>( false, "thlymw" ),
		new KeyValuePair<bool, string>( false, "nqz6dp" ),
		new KeyValuePair<bool, string>( false, "x26fbz" ),
		new KeyValuePair<bool, string>( false, "91dlkk" ),
		new KeyValuePair<bool, string>( false, "iuz1sa" ),
		new KeyValuePair<bool, string>( false, "jw0n02" ),
		new KeyValuePair<bool, string>( false, "xl2axv" ),
		new KeyValuePair<bool, string>( false, "g26qr0" ),
	};

	/// <summary>
	/// AdManager.Awake reads this to decide whether to create and register this client.
	/// </summary>
	public static bool Enabled = true;

	// 自身のインスタンス
	private static AdAdjust instance = null;
	/// <summary>
	/// Creates the component lazily. Init runs only on the call that creates it, so the SDK is
	/// started once per component. Unity's == treats a destroyed component as null, so after
	/// AdClient.Destroy a new component is added and Init runs again.
	/// </summary>
	public static AdAdjust Create()
	{
		if (instance == null)
		{
			var adInstance = AdClient.GetAdInstance();
			instance = adInstance.AddComponent<AdAdjust>();
			instance.Init();
		}
		return instance;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
		// The config is built for the Production environment with verbose logging, and it starts
		// the SDK automatically.
		var adjustConfig = new com.adjust.sdk.AdjustConfig("YOUR_ADJUST_APP_TOKEN", com.adjust.sdk.AdjustEnvironment.Production);

		adjustConfig.setStartAutomatically(true);

		// Change the log level.
		adjustConfig.setLogLevel(com.adjust.sdk.AdjustLogLevel.Verbose);

		// Set attribution changed delegate.
		adjustConfig.setAttributionChangedDelegate(attributionChangedDelegate, "Adjust");

		// start takes the finished config, so every setter must be called before this line.
		com.adjust.sdk.Adjust.start(adjustConfig);
	}

	// 計測用ホストから送られてくるデータを受け取る情報
	private void attributionChangedDelegate(com.adjust.sdk.AdjustAttribution attribution)
	{
		Debug.Log("Attribution changed");

		if (attribution.trackerName != null)
		{
			Debug.Log("trackerName " + attribution.trackerName);
		}

		if (attribution.trackerToken != null)
		{
			Debug.Log("trackerToken " + attribution.trackerToken);
		}

		if (attribution.network != null)
		{
			Debug.Log("network " + attribution.network);
		}

		if (attribution.campaign != null)
		{
			Debug.Log("campaign " + attribution.campaign);
		}

		if (attribution.adgroup != null)
		{
			Debug.Log("adgroup " + attribution.adgroup);
		}

		if (attribution.creative != null)
		{
			Debug.Log("creative " + attribution.creative);
		}
	}





	// 新規設置時用関数（任意）
	public override void CPI()
	{
	}

	// 新規設置時用関数（任意）
	public override void CPA( int _pointId )
	{
	}

	// 起動時用関数（任意）
	public override void DAU()
	{
	}

	/// <summary>
	/// Adds no work beyond the base method, which is empty.
	/// </summary>
	public override void RESET()
	{
		base.RESET();
	}

	// トラッキングしたいイベントポイントに設定
	public override void Ltv( int _pointId )
	{
		base.Ltv( _pointId );

		// The range check drops None (-1) and any id of 22 or more. The Key test leaves purchase
		// entries to PurchaseLtv.
		if( 0 <= _pointId && _pointId < EventTokens.Length && !EventTokens[ _pointId ].Key )
		{
			var adjustEvent = new com.adjust.sdk.AdjustEvent( EventTokens[ _pointId ].Value );
			com.adjust.sdk.Adjust.trackEvent( adjustEvent );
		}
	}

	public override void PurchaseLtv( int _pointId, int price, string transactionId )
	{
		base.PurchaseLtv( _pointId, price, transactionId );

		if( 0 <= _pointId && _pointId < EventTokens.Length && EventTokens[ _pointId ].Key )
		{
			var adjustEvent = new com.adjust.sdk.AdjustEvent( EventTokens[ _pointId ].Value );
			// The integer price is sent as is, in JPY, with no unit conversion.
			adjustEvent.setRevenue( price, "JPY" );
			com.adjust.sdk.Adjust.trackEvent( adjustEvent );
		}
	}
	
}
