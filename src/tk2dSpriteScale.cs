/*
 * Every frame, in edit mode too, copies scale to the required sprite, but only while that sprite
 * is enabled.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(tk2dBaseSprite))]
public class tk2dSpriteScale : MonoBehaviour
{
	tk2dBaseSprite sprite;
	
	public Vector3 scale=Vector3.one;
	
	void Awake()
	{
		sprite=gameObject.GetComponent<tk2dBaseSprite>();
	}
	
	void Update()
	{
		if(sprite!=null && sprite.enabled)
		{
			sprite.scale=scale;
		}
	}
}
