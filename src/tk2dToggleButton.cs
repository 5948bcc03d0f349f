/*
 * Recolors a group of sprites and text meshes when Enable is set: enabled gives white, disabled
 * gives the spriteColor and textColor tints.
 */
using UnityEngine;

[ExecuteInEditMode]
public class tk2dToggleButton : MonoBehaviour
{
	[SerializeField]tk2dButtonPhysics2D mainButton;
	
	[SerializeField]tk2dBaseSprite[] baseSprites;
	
	[SerializeField]tk2dTextMesh[] texts;
	
	[SerializeField]bool enable = false;
	
	[SerializeField]Color spriteColor = Color.white;
	[SerializeField]Color textColor = Color.white;
	
	public tk2dButtonPhysics2D Button
	{
		get{return mainButton;}
	}
	
	/// <summary>
	/// Only this setter recolors; changing the serialized enable field in the inspector does not
	/// call UpdateSprites.
	/// </summary>
	public bool Enable
	{
		get { return enable;}
		set
		{
			enable = value;
			UpdateSprites();
		}
	}
	
	void UpdateSprites ()
	{
		if ( baseSprites != null )
		{
			foreach (tk2dBaseSprite sprite in baseSprites)
			{
				if ( enable )
				{
					sprite.color = Color.white;
				}
				else
				{
					sprite.color = spriteColor;
				}
			}
		}
		
		// texts has no null check, unlike baseSprites, so it must be assigned before Enable is
		// set.
		foreach(tk2dTextMesh text in texts)
		{
			if ( enable )
			{
				text.color = Color.white;
			}
			else
			{
				text.color = textColor;
			}
		}
	}
}
