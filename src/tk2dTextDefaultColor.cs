/*
 * On each enable, sets the text mesh's color to defaultColor and keeps the mesh reference for
 * later enables.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dTextMesh))]
public class tk2dTextDefaultColor : MonoBehaviour
{
	tk2dTextMesh sprite;
	
	[SerializeField] Color defaultColor=Color.white;
	
	void OnEnable ()
	{
		
		if ( sprite == null )
		{
			sprite = GetComponent<tk2dTextMesh>();
		}
		
		if (sprite != null)
		{
			sprite.color = defaultColor;
		}	
	}
}
