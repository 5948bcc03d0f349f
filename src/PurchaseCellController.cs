/*
 * Shows one magic stone product in the purchase list: the name, the price through a localized
 * format string, and a sale mark and background chosen by the sale flag. Show moves the cell off
 * screen and makes it fully transparent before playing the in animation; Hide plays the out
 * animation. Each time the cell is enabled, the button's hit-test camera is set to the nearest
 * camera among the object and its parents.
 */
using UnityEngine;

/// <summary>
/// 魔法石購入一覧画面でのセルのコントローラ。
/// 購入処理などは行わず、そのセルの表示に関することを操作する。
/// </summary>
public class PurchaseCellController : UIScrollCellController
{
	private const string SaleSpriteName = "h_monster_board_name_yellow"; 			// セールスプライト時のスプライト名
	private const string UnsaleSpriteName = "h_monster_board_name_emerald"; 			// セールでないスプライト時のスプライト名

	[SerializeField]
	private tk2dTextMesh stoneText;	// 魔法石の数を表示するテキスト用のゲームオブジェクト

	[SerializeField]
	private tk2dTextMesh priceText;	// 購入価格を表価するテキスト用のゲームオブジェクト

	[SerializeField]
	private tk2dBaseSprite baseSprite;	// セルの背景のベーススプライト

	[SerializeField]
	private GameObject saleMark;	// セール中の印

	private AnimatorPlayer animatorPlayer; // アニメーター

	private tk2dSpriteAndTextColor colorScript;	// 色変更アニメーション用のスクリプト

	private GetStoneListReceived.Product stoneListProduct;	// そのボタンが表示している商品

	/// <summary>
	/// このセルが示している商材情報の取得。
	/// </summary>
	/// <value>The product.</value>
	public GetStoneListReceived.Product Product 
	{
		get
		{
			return stoneListProduct;
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	protected override void Awake()
	{
		base.Awake ();
		
		// アニメーションの前準備
		animatorPlayer = GetComponent<AnimatorPlayer>();
		animatorPlayer.SetHashes(animatorPlayer.TagNames);

		colorScript = gameObject.GetComponent<tk2dSpriteAndTextColor>();
	}

	// 親のカメラをボタンの判定用カメラにする
	private void OnEnable()
	{
		// GetComponentInParent checks this object first, then its ancestors.
		var parentCamera = gameObject.GetComponentInParent<Camera>();
		button.viewCamera = parentCamera;
	}

	/// <summary>
	/// 商材情報を元に、表示を変える
	/// </summary>
	/// <param name="p">ストーン一覧で受け取った魔法石の商品情報。</param>
	public void SetProduct(GetStoneListReceived.Product p)
	{
		stoneListProduct = p;

		// These locals share names with the fields, so the fields are written through this.
		var stoneText = AbstractManager<LocalizedTextManager>.GetInstance().GetText("PURCHASE_ITEM_COUNT");
		var priceText = AbstractManager<LocalizedTextManager>.GetInstance().GetText("PURCHASE_ITEM_PRICE");
		this.stoneText.text = string.Format(p.Name);	// 商品名をそのまま表示する
		// The price is the argument of the localized format string, so that text needs a {0} slot.
		this.priceText.text = string.Format(priceText, p.Price);
		if(p.SaleFlag)
		{
			// セールフラグがたっていたらセール中のマークを表示する。
			saleMark.SetActive(true);
			baseSprite.spriteId = baseSprite.GetSpriteIdByName(SaleSpriteName);
		}
		else
		{
			saleMark.SetActive(false);
			baseSprite.spriteId = baseSprite.GetSpriteIdByName(UnsaleSpriteName);
		}
	}

	/// <summary>
	/// セルのイン
	/// </summary>
	public override void Show()
	{
		base.Show();

		// アニメーションする前に画面外に出す
		gameObject.transform.SetX(ApplicationManager.ScreenWidthPerMeter);
		
		// 色を透明に
		colorScript.SpriteColor.a = 0;
		// Sprite and text both start at zero alpha, so the cell is invisible until the color
		// animation raises them.
		colorScript.TextColor.a = 0;
		
		// アニメーションの再生
		animatorPlayer.Play(0);
	}

	/// <summary>
	/// セルのアウト
	/// </summary>
	public override void Hide()
	{
		base.Hide ();
		
		// アニメーションの再生
		animatorPlayer.Play(1);
	}
}
