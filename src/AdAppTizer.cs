using UnityEngine;
using System.Runtime.InteropServices;
using UnityEngine.UI;


public class AdAppTizer : AdClient
{
	public static bool Enable = false;
	private const string WakeUpID = "YOUR_APPTIZER_WAKEUP_ID";
	private const int PurchaseID = 471;
	private static AdAppTizer instance;
	private AndroidJavaObject adManager = null;
	private AndroidJavaObject ltvManager = null;

	[DllImport ("__Internal")]
	private static extern void sendConversionWithStartPage(string url);
	[DllImport ("__Internal")]
	private static extern void apptizerLtvInit();
	[DllImport ("__Internal")]
	private static extern void sendLtv(int cvpointId);
	[DllImport ("__Internal")]
	private static extern void track(string xtrack);

	public static AdAppTizer Create()
	{
		if (instance == null)
		{
			var adInstance = AdClient.GetAdInstance();
			instance = adInstance.AddComponent<AdAppTizer>();
			instance.Init();
		}
		return instance;
	}

	private void Init()
	{
#if UNITY_ANDROID
		using (var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (var activityObj = unityClass.GetStatic<AndroidJavaObject>("currentActivity"))
		using (var contextObj = activityObj.Call<AndroidJavaObject>("getApplicationContext"))
		{
			adManager = new AndroidJavaObject("jp.APPTIZER.android.AdManager", contextObj);
			ltvManager = new AndroidJavaObject("jp.APPTIZER.android.LtvManager", adManager);
			adManager.Call("track", WakeUpID);
		}
#endif
	}

	public override void RESET()
	{
		base.RESET();
	}

	public override void CPI()
	{
#if UNITY_ANDROID
		adManager.Call("sendConversion", AdManager.URLSchemeAndroid);
#endif
	}

	public override void CPA( int _pointId )
	{
	}

	public override void Ltv( int _pointId )
	{
		switch ((AdManager.eTrackingPoint)_pointId)
		{
		case AdManager.eTrackingPoint.Login:
			break;
		case AdManager.eTrackingPoint.Purchase:
			Report(PurchaseID);
			break;
		}
		base.Ltv( _pointId );
	}

	private void Report( int _trackingId )
	{
		if (ltvManager != null)
		{
			ltvManager.Call("sendLtvConversion", _trackingId);
		}
	}

	// 起動時用関数（任意）
	public override void DAU()
	{
	}
}
