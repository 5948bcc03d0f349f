using UnityEngine;
using UnityEngine.UI;


// Googleコンバージョントラッキングの通信管理クラス
public class AdGoogleTracking : AdClient
{
	public static bool Enable = true;

	private const string FirstLogin 	= "ZVLqCOCTn1gQzaqsywM";	// 初回
	private const string EndTutorial	= "q5UfCLKSn1gQzaqsywM";	// チュートリ
	private const string Login			= "kTllCO2Rn1gQzaqsywM";	// ログイン
	private const string Purchase		= "WK3VCOXKn1gQzaqsywM";	// 購入
	private const string ConversionID = "YOUR_GOOGLE_CONVERSION_ID";

	// 自身のインスタンス
	private static AdGoogleTracking instance;
	public static AdGoogleTracking Create()
	{
		if (instance == null)
		{
			var adInstance = AdClient.GetAdInstance();
			instance = adInstance.AddComponent<AdGoogleTracking>();
		}
		return instance;
	}

	//--------------------------------------------------------------------------
	// 新規設置時用関数（任意）
	//--------------------------------------------------------------------------
	public override void CPI()
	{
	}

	//--------------------------------------------------------------------------
	// 新規設置時用関数（任意）
	//--------------------------------------------------------------------------
	public override void CPA( int _pointId )
	{
	}

	//--------------------------------------------------------------------------
	// 起動時用関数（任意）
	//--------------------------------------------------------------------------
	public override void DAU()
	{
	}

	//--------------------------------------------------------------------------
	// データリセット用関数
	//--------------------------------------------------------------------------
	public override void RESET()
	{
		base.RESET();
	}


	//--------------------------------------------------------------------------
	// トラッキングしたいイベントポイントに設定
	//--------------------------------------------------------------------------
	public override void Ltv(int _pointId)
	{
#if UNITY_ANDROID

		switch ((AdManager.eTrackingPoint)_pointId)
		{
		case AdManager.eTrackingPoint.FirstLogin:
			Report( FirstLogin );
			break;
		case AdManager.eTrackingPoint.Tutorial:
			Report( EndTutorial );
			break;
		case AdManager.eTrackingPoint.Login:
			Report( Login );
			break;
		case AdManager.eTrackingPoint.Purchase:
			Report( Purchase );
			break;
		}
#endif
	}

#if UNITY_ANDROID
	// アンドロイド
	private void Report( string conversionLabel )
	{
		string pakageName ="jp.intense.";

		AndroidJavaObject reporter = new AndroidJavaObject( pakageName + "TrackingReporter");
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		reporter.Call("setConversionId" , ConversionID);
		reporter.Call("setMainActivity" , activity);
		reporter.Call("report" , conversionLabel , "0");
	}
#endif
}
