/*
 * Gathers every Uni2DSprite under this object, including inactive ones, and gives each a
 * Uni2DColor it can drive. Collection happens in Reset, which runs on OnEnable or from the context
 * menu. LateUpdate sends SpriteColor to all gathered components only when the value differs from
 * the last one sent.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class Uni2DSpriteColors : MonoBehaviour
{
	/// <summary>
	/// This list is rebuilt on each Reset, so sprites added later are picked up only after the next
	/// Reset.
	/// </summary>
	List<Uni2DColor> spriteColors;
	public Color SpriteColor = Color.white;
	
	/// <summary>
	/// Starts as black, so a white SpriteColor is sent on the first LateUpdate, while a black one
	/// is not sent until it changes.
	/// </summary>
	Color prevSpriteColor=Color.black;
	Color prevTextColor=Color.black;
	bool colorPushed;

	void OnEnable()
	{
		Reset();
	}

	[ContextMenu("ResetChilds")]
	public void EditorReset()
	{
		Reset();
	}

	public void Reset()
	{
		spriteColors=new List<Uni2DColor>();
				var sprites=gameObject.GetComponentsInChildren<Uni2DSprite>(true);
		if(sprites==null)
		{
			UnityEngine.Object.Destroy(this);
			return;
		}
				foreach(var sprite in sprites)
		{
			var color=sprite.gameObject.ReliableGetComponent<Uni2DColor>();
			// After the first send, a new Reset applies the last sent color right away, so newly
			// gathered components match without waiting for a change.
			if(colorPushed)
				color.VertexColor=prevSpriteColor;
			spriteColors.Add(color);
		}
	}
	
	void LateUpdate()
	{
		
		if(prevSpriteColor!=SpriteColor)
		{
			foreach(var sprite in spriteColors)
			{
						sprite.VertexColor=SpriteColor;
			}
			prevSpriteColor=SpriteColor;
			colorPushed=true;
		}
	}
}
