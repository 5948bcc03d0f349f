/*
 * Copies VertexColor to the Uni2DSprite on the same object each time the value changes, in edit
 * mode as well. Without a sprite the component disables itself.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Uni2DColor : MonoBehaviour
{
	Color prevColor;
	Uni2DSprite sprite;
	
	public Color VertexColor = Color.white;
	
	void Start()
	{
		sprite = gameObject.GetComponent<Uni2DSprite>();
		if(sprite==null)enabled=false;
	}
	
	void Update()
	{
		// prevColor starts as (0,0,0,0), so the default white is pushed on the first Update.
		if(prevColor!=VertexColor)
		{
			sprite.VertexColor=VertexColor;
		}
		prevColor=VertexColor;
	}
}
