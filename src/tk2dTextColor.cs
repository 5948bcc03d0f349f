/*
 * Sends MainColor to the required text mesh in LateUpdate each time it changes. Both fields start
 * as (0,0,0,0), so nothing is sent until MainColor is set to another value.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(tk2dTextMesh))]
public class tk2dTextColor : MonoBehaviour
{
	public Color MainColor;
	Color prevColor;
	
	tk2dTextMesh textMesh;
	
	void Start()
	{
		textMesh=GetComponent<tk2dTextMesh>();
	}
	
	void LateUpdate()
	{
		if(prevColor!=MainColor)
		{
			textMesh.color=MainColor;
		}
		prevColor=MainColor;
	}
}
