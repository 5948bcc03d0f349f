/*
 * Abstract base for ad and tracking clients. Every subclass attaches itself as a component to one
 * shared GameObject named "ad", which is created on first use. Subclasses must implement CPI, CPA
 * and DAU. RESET, Ltv and PurchaseLtv default to doing nothing, so a client overrides only the
 * points it reports.
 */
using UnityEngine;


public abstract class AdClient : MonoBehaviour
{
	/// <summary>
	/// Static, so it is shared by every subclass rather than held once per client type.
	/// </summary>
	private static GameObject adInstance;

	//------------------------------------------------------------------------------
	// returns the instance.
	//------------------------------------------------------------------------------
	public static GameObject GetAdInstance()
	{
		// Unity's == also treats a destroyed object as null, so a new "ad" object is made after
		// the old one is gone.
		if (adInstance == null)
		{
			adInstance = new GameObject("ad");
		}
		return adInstance;
	}

	//------------------------------------------------------------------------------
	// destroys the instance
	//------------------------------------------------------------------------------
	public static void Destroy()
	{
		// Destroying the GameObject also removes every client component attached to it.
		if (adInstance != null)
			Destroy(adInstance);

		// Cleared straight away because Unity destroys objects at the end of the frame. Without
		// this, a GetAdInstance call in the same frame would return the dying object.
		adInstance = null;
	}

	//--------------------------------------------------------------------------
	// 新規設置時用関数（任意）
	//--------------------------------------------------------------------------
	public abstract void CPI();

	//--------------------------------------------------------------------------
	// 新規設置時用関数（任意）
	//--------------------------------------------------------------------------
	public abstract void CPA( int _pointId );

	//--------------------------------------------------------------------------
	// 起動時用関数（任意）
	//--------------------------------------------------------------------------
	public abstract void DAU();

	//--------------------------------------------------------------------------
	// データリセット用関数
	//--------------------------------------------------------------------------
	public virtual void RESET()
	{
	}

	//--------------------------------------------------------------------------
	// トラッキングしたいイベントポイントに設定
	//--------------------------------------------------------------------------
	public virtual void Ltv(int _pointId)
	{
	}
	//--------------------------------------------------------------------------
	// 購入ポイント用
	//--------------------------------------------------------------------------
	public virtual void PurchaseLtv(int _pointId, int price, string transactionId)
	{
	}
}
