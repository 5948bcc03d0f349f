using UnityEngine;

/// <summary>
/// Ui page icon controller.
/// </summary>
[RequireComponent( typeof(tk2dBaseSprite) )]
public class UIPageIconController : MonoBehaviour
{
	public const float IconSize = 0.3f;

	private const string OffSpriteName = "h_slidelamp00";
	private const string OnSpriteName = "h_slidelamp01";


	/// <summary>
	/// アイコン用スプライトコンポーネント
	/// </summary>
	private tk2dBaseSprite iconSprite;


	// スプライト名からスプライトIDを決定するためのキャッシュ用ID
	private int offSpriteId = 0;
	private int onSpriteId = 0;


	/// <summary>
	/// 起動時
	/// </summary>
	private void Awake()
	{
		this.iconSprite = this.gameObject.GetComponent<tk2dBaseSprite>();
		// Sprite IDs are looked up once by name so that On and Off avoid string lookups.
		this.offSpriteId = this.iconSprite.GetSpriteIdByName( OffSpriteName );
		this.onSpriteId = this.iconSprite.GetSpriteIdByName( OnSpriteName );
	}


	/// <summary>
	/// Sets the sprite for on.
	/// </summary>
	public void On()
	{
		this.iconSprite.SetSprite( this.onSpriteId );
	}


	/// <summary>
	/// Sets the sprite for off.
	/// </summary>
	public void Off()
	{
		this.iconSprite.SetSprite( this.offSpriteId );
	}
}
