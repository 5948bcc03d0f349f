using UnityEngine;

/// <summary>
/// Swaps the tribe sprite on the attached sprite.
/// </summary>
[RequireComponent( typeof( tk2dBaseSprite ) )]
public class MonsterTribeController : MonoBehaviour
{
	/// <summary>
	/// モンスターアイコン.
	/// </summary>
	private tk2dBaseSprite sprite;
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		sprite = base.gameObject.GetComponent<tk2dBaseSprite>();
	}

	/// <summary>
	/// 属性スプライトを変更する.
	/// </summary>
	/// <param name="spriteName">Sprite name.</param>
	public void SetTribeSprite( string spriteName )
	{
		// Calls made before Awake has run are ignored.
		if( sprite == null ){ return; }
		
		sprite.spriteId = sprite.GetSpriteIdByName( spriteName );
	}

	/// <summary>
	/// 属性スプライトを変更する.
	/// </summary>
	/// <param name="tribe">Monster tribe.</param>
	public void SetTribeSprite( int tribe )
	{
		if( sprite == null ){ return; }
		
		sprite.spriteId = sprite.GetSpriteIdByName( MonsterTribe.GetSpriteByName( tribe ) );
	}
}
