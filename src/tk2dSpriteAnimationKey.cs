/*
 * Looks up a sprite ID by name on the required tk2dBaseSprite and assigns it, which changes the
 * sprite shown.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(tk2dBaseSprite))]
public class tk2dSpriteAnimationKey : MonoBehaviour
{
	tk2dBaseSprite sprite;
	
	void Awake()
	{
		sprite = gameObject.GetComponent<tk2dBaseSprite>();
	}
		
	public void SetSpriteId(string spriteName)
	{
		sprite.spriteId = sprite.GetSpriteIdByName(spriteName);
	}
}
