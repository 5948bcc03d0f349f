/*
 * Applies color to the tk2dBaseSprite in LateUpdate each time it changes, and again on each enable
 * after the first. If the object has no sprite of its own, Start uses the first one found by
 * GetComponentInChildren.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(tk2dBaseSprite))]
public class tk2dSpriteColor : MonoBehaviour
{
	Color prevColor;
	tk2dBaseSprite sprite;
	
	public Color color = Color.white;
	
	void Start()
	{
		sprite = GetComponent<tk2dBaseSprite>();
		if ( sprite == null )
		{
			sprite = GetComponentInChildren<tk2dBaseSprite>();
		}
	}
	
	/// <summary>
	/// Alpha keeps its current value; only RGB is replaced.
	/// </summary>
	public void SetSpriteColor (float r, float g, float b)
	{
		color.r = r;
		color.g = g;
		color.b = b;
	}
	
	void OnEnable ()
	{
		// On the first enable, OnEnable runs before Start, so sprite is still null; the first
		// color then comes from LateUpdate.
		if (sprite != null)
		{
			sprite.color = color;
		}
	}
	
	void LateUpdate()
	{
		if(prevColor!=color)
		{
			sprite.color=color;
		}
		prevColor=color;
	}
}
