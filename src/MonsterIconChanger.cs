/*
 * On each enable, builds the icon for monsterId into this object's sprite, and skips this when no
 * factory instance exists.
 */
using UnityEngine;

[RequireComponent( typeof( tk2dBaseSprite ) )]
public class MonsterIconChanger : MonoBehaviour
{
	private tk2dBaseSprite sprite;

	[SerializeField]
	private int monsterId = 1;

	private void OnEnable()
	{
		if( sprite == null )
		{
			sprite = this.GetComponent<tk2dBaseSprite>();
		}

		var factory = AbstractFactory<MonsterIconFactory>.GetInstance();
		if( factory != null )
		{
			factory.BuildIcon( monsterId, 0, sprite );
		}
	}
}
