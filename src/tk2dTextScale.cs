/*
 * Every frame, in edit mode too, copies scale to the required text mesh while that mesh is
 * enabled.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(tk2dTextMesh))]
public class tk2dTextScale : MonoBehaviour
{
	tk2dTextMesh text;
	
	public Vector3 scale=Vector3.one;
	
	void Awake()
	{
		text=gameObject.GetComponent<tk2dTextMesh>();
	}
	
	void Update()
	{
		if(text!=null && text.enabled)
		{
			text.scale=scale;
		}
	}
}
