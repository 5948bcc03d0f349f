/*
 * Each LateUpdate copies mainColor into every non-null Uni2DColor in the list; each of those
 * pushes the color to its own sprite.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Uni2DSpriteColorContainer : MonoBehaviour
{
	[SerializeField] Uni2DColor[] colorObjects;
	
	[SerializeField] Color mainColor = Color.white;
	
	void LateUpdate()
	{
		if(colorObjects==null)return;
		
		foreach(var o in colorObjects)
		{
			if(o==null)continue;
			
			o.VertexColor=mainColor;
		}
	}
}
