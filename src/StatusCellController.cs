/*
 * Fills one scroll-list cell from a status condition. It sets an icon by category, an up or down
 * arrow with localized text for good or bad conditions, and an infinity marker for one end
 * condition.
 */
using UnityEngine;

public class StatusCellController : UIScrollCellController
{
	/// <summary>
	/// ステータスのスプライト.
	/// </summary>
	[SerializeField]
	private tk2dBaseSprite statusSprite;

	/// <summary>
	/// 状態方向のスプライト.
	/// </summary>
	[SerializeField]
	private tk2dBaseSprite directionSprite;

	/// <summary>
	/// 説明文.
	/// </summary>
	[SerializeField]
	private tk2dTextMesh description;

	/// <summary>
	/// 無限.
	/// </summary>
	[SerializeField]
	private GameObject infinitySprite;

	/// <summary>
	/// バフ系のスプライト名.
	/// </summary>
	private readonly string[] BuffIconSpriteNames = new string[]
	{
		"du_buff_01",
		"du_buff_02",
		"du_buff_03",
	};

	/// <summary>
	/// 上方向の矢印.
	/// </summary>
	private const string UpperDirectionSpriteName = "du_buff_effect01";

	/// <summary>
	/// 下方向の矢印.
	/// </summary>
	private const string LowerDirectionSpriteName = "du_buff_effect02";

	/// <summary>
	/// 無限のスプライト.
	/// </summary>
	private const string InfinitySpriteName = "";

	/// <summary>
	/// ステータス変更.
	/// </summary>
	/// <param name="condition">Condition.</param>
	public void SetStatus( RuntimeStatusCondition condition )
	{
		var category = condition.Statistics.Category;
		
		// Returns before touching any sprite or text, so the cell keeps whatever it showed before.
		if( category == eStatusCategory.Inefficacy ){ return; }
		
		// Categories 1 to 3 pick the icon names at index category minus one. For example, category
		// 2 gives du_buff_02.
		statusSprite.spriteId = statusSprite.GetSpriteIdByName( BuffIconSpriteNames[ ( (int)category - 1 ) ] );

		string text = string.Empty;
		if( condition.Statistics.IsGood() )
		{
			directionSprite.gameObject.SetActive( true );
			directionSprite.spriteId = directionSprite.GetSpriteIdByName( UpperDirectionSpriteName );
			// The Tag is zero-padded to two digits, with _1 for good and _2 for bad. For example,
			// Tag 5 gives STATUS_CONDITION_05_1.
			text = LocalizedTextManager.GetLocalizedText( string.Format( "STATUS_CONDITION_{0:00}_1", (int)condition.Statistics.Tag ) );
			
		}
		else if( condition.Statistics.IsBad() )
		{
			directionSprite.gameObject.SetActive( true );
			directionSprite.spriteId = directionSprite.GetSpriteIdByName( LowerDirectionSpriteName );
			text = LocalizedTextManager.GetLocalizedText( string.Format( "STATUS_CONDITION_{0:00}_2", (int)condition.Statistics.Tag ) );
		}
		else
		{
			// A condition that is neither good nor bad hides the arrow and leaves the description
			// empty.
			directionSprite.gameObject.SetActive( false );
		}
		
		this.description.text = text;
		
		// 終了条件が戦闘中かつ、自分が消えるまでは無限
		if( condition.EndComponent.ID == 2 && condition.EndComponent.Arg == 3 )
		{
			this.infinitySprite.SetActive( true );
		}
		else
		{
			this.infinitySprite.SetActive( false );
		}
	}
}
