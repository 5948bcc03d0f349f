/*
 * Reset builds lists of tk2dSpriteColor and tk2dTextColor helpers, adding any that are missing.
 * With IsAllChild it takes every tk2dBaseSprite and tk2dTextMesh under the object, including
 * inactive ones; without it, only this object's own. LateUpdate sends SpriteColor and TextColor to
 * those helpers only when the values change. The three flags are read only in Reset, so changing
 * them needs OnEnable or the ResetChilds menu to take effect.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class tk2dSpriteAndTextColor : MonoBehaviour
{
	public bool IsSpriteChange;
	public bool IsTextChange;
	public bool IsAllChild;
	List<tk2dTextColor> textColors;
	List<tk2dSpriteColor> spriteColors;
	public Color SpriteColor = Color.white;
	public Color TextColor = Color.white;
	
	/// <summary>
	/// Both start as black, so white colors are sent on the first LateUpdate, while black ones are
	/// not sent until they change.
	/// </summary>
	Color prevSpriteColor=Color.black;
	Color prevTextColor=Color.black;

	void OnEnable()
	{
		Reset();
	}

	[ContextMenu ("ResetChilds")]
	public void EditorReset ()
	{
		Reset();
	}

	/// <summary>
	/// Leaves alpha unchanged; LateUpdate notices the new RGB and sends it.
	/// </summary>
	public void SetSpriteColor (float r, float g, float b)
	{
		SpriteColor.r = r;
		SpriteColor.g = g;
		SpriteColor.b = b;
	}

	public void Reset()
	{
		
		if(IsAllChild)
		{
			if(IsSpriteChange)
			{
				spriteColors=new List<tk2dSpriteColor>();
				// Searching for tk2dBaseSprite includes any derived sprite type on this object and
				// its descendants.
				var texts=gameObject.GetComponentsInChildren<tk2dBaseSprite>(true);
				if(texts==null)
				{
					UnityEngine.Object.Destroy(this);
					return;
				}
				foreach(var text in texts)
				{
					spriteColors.Add(text.gameObject.ReliableGetComponent<tk2dSpriteColor>());
				}
			}		
			if(IsTextChange)
			{
				textColors=new List<tk2dTextColor>();
				var texts=gameObject.GetComponentsInChildren<tk2dTextMesh>(true);
				if(texts==null)
				{
					UnityEngine.Object.Destroy(this);
					return;
				}
				foreach(var text in texts)
				{
					textColors.Add(text.gameObject.ReliableGetComponent<tk2dTextColor>());
				}
			}

		}
		else
		{
			if(IsTextChange)
			{
				textColors=new List<tk2dTextColor>();
				var text=gameObject.GetComponent<tk2dTextMesh>();
				if(text==null)
				{
					UnityEngine.Object.Destroy(this);
					return;
				}
				textColors.Add(text.gameObject.ReliableGetComponent<tk2dTextColor>());
			}		
			if(IsSpriteChange)
			{
				spriteColors=new List<tk2dSpriteColor>();
				var sprite=gameObject.GetComponent<tk2dBaseSprite>();
				if(sprite==null)
				{
					UnityEngine.Object.Destroy(this);
				}
				spriteColors.Add(gameObject.ReliableGetComponent<tk2dSpriteColor>());
			}
		}	

	}
	
	void LateUpdate()
	{
		
		// A list is null when its flag was off at the last Reset, and this check skips that list.
		if(IsSpriteChange && spriteColors!=null &&  prevSpriteColor!=SpriteColor)
		{
			foreach(var sprite in spriteColors)
			{
				sprite.color=SpriteColor;
			}
			prevSpriteColor=SpriteColor;
		}		
		
		if(IsTextChange && textColors!=null && prevTextColor!=TextColor)
		{
			foreach(var textMesh in textColors)
			{
				textMesh.MainColor=TextColor;
			}
			prevTextColor=TextColor;
		}
	}
}
