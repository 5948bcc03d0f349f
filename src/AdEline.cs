/*
 * A client that only attaches itself to the shared ad GameObject. All of its overrides are empty,
 * and its RESET skips the base call, which is empty anyway. AdManager.Awake does not register it.
 */
using UnityEngine;
using UnityEngine.UI;


// ライン広告の通信管理クラス
public class AdEline : AdClient
{
	/// <summary>
	/// A const, so unlike the other clients' flags it cannot be changed at runtime.
	/// </summary>
	public const bool Enable = true;
	private const string CSID = "YOUR_ELINE_CSID";

	// 自身のインスタンス
	private static AdEline instance = null;
	/// <summary>
	/// Unlike AdAdjust.Create, this runs no initialisation after adding the component.
	/// </summary>
	public static AdEline Create()
	{
		if (instance == null)
		{
			var adInstance = AdClient.GetAdInstance();
			instance = adInstance.AddComponent<AdEline>();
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
	}
}
