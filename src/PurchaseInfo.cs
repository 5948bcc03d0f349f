/// <summary>
/// 購入情報: one store purchase, as the store reported it, and how far the game has got with it.
/// Saved as XML (encrypted) to purchased.xml until the stones are credited and the item consumed.
/// </summary>
public class PurchaseInfo
{
	/// <summary>
	/// 商品ID
	/// </summary>
	public string ProductID { get; set; }

	/// <summary>
	/// 注文ID
	/// </summary>
	public string OrderID { get; set; }

	/// <summary>
	/// The server's pay token for this purchase (provision_add_stone).
	/// </summary>
	public string Token { get; set; }

	/// <summary>
	/// The store's signed purchase data.
	/// </summary>
	public string Receipt { get; set; }

	/// <summary>
	/// The store's signature of Receipt.
	/// </summary>
	public string Signature { get; set; }

	/// <summary>
	/// The server has credited the stones.
	/// </summary>
	public bool IsAdded { get; set; }

	/// <summary>
	/// The store item has been consumed.
	/// </summary>
	public bool Consumed { get; set; }
}
