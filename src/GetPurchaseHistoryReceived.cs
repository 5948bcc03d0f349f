/*
 * Keeps the bought and free stone totals from the purchase history response.
 */
using System.Collections;
using System.Collections.Generic;
using Eclair;

/// <summary>
/// 決済履歴情報
/// </summary>
public class GetPurchaseHistoryReceived : WWWReceivedBaseModel
{
	private int buy_total;			// 購入ストーン数
	private int free_total;			// 無償提供ストーン数
	
	#region PublicMethod
	public int BuyTotal{ get{ return buy_total; } }
	public int FreeTotal{ get{ return free_total; } }
	/// <summary>
	/// Derived on each read, so 100 bought and 20 free give 120.
	/// </summary>
	public int Total{ get{ return buy_total + free_total; } }
	
	/// <summary>
	/// HTTP問い合わせレスポンスをモデルに変換する
	/// </summary>
	/// <param name="body">リクエストされたレスポンス</param>
	override protected void ConvertToModel( IDictionary body )
	{
		// 所持ストーン数
		buy_total = GetInteger ( body, "buy_total");
		free_total = GetInteger ( body, "free_total");
	}
	
	public override string ToString()
	{
		return string.Format("BuyTotal:{0}   FreeTotal:{1}", buy_total, free_total);
	}
	#endregion
}
