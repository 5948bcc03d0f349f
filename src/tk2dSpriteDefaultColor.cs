/*
 * Sets the sprite's color to defaultColor on Awake and on every enable, so colors changed at
 * runtime are lost when the object is disabled and enabled again.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dBaseSprite))]
public class tk2dSpriteDefaultColor : MonoBehaviour
{
	tk2dBaseSprite sprite;
	
	[SerializeField] Color defaultColor=Color.white;
	
	void Awake()
	{
		SetColor();
	}
	
	void OnEnable ()
	{
		SetColor();
	}
	
	void SetColor()
	{
		
		// The reference is fetched once and reused on later enables.
		if ( sprite == null )
		{
			sprite = GetComponent<tk2dBaseSprite>();
		}
		
		if (sprite != null)
		{
			sprite.color = defaultColor;
		}	
	}
}
