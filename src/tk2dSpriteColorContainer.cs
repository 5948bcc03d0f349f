/*
 * Each LateUpdate, writes mainColor into every non-null tk2dSpriteColor listed; each of those
 * passes it to its sprite in its own LateUpdate.
 */
using UnityEngine;

[ExecuteInEditMode]
public class tk2dSpriteColorContainer : MonoBehaviour
{
	[SerializeField] tk2dSpriteColor[] colorObjects;
	
	[SerializeField] Color mainColor = Color.white;
	
	void LateUpdate()
	{
		if(colorObjects==null)return;
		
		foreach(var obj in colorObjects)
		{
			if(obj==null)continue;
			
			obj.color=mainColor;
		}
	}
	
	/// <summary>
	/// Takes effect at the next LateUpdate; because both components use LateUpdate, the sprite may
	/// update one frame later.
	/// </summary>
	public void SetColor(Color _c)
	{
		mainColor = _c;
	}
}
