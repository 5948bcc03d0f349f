/*
 * Transform helpers: one sets the identity local transform, and the others overwrite one local
 * position axis while keeping the other two.
 */
using UnityEngine;

public static class TransformExtension
{
	public static void Reset (this Transform transform)
	{
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;
	}
	
	public static void SetX (this Transform transform,float x)
	{
		// localPosition returns a Vector3 struct by value, so the copy is edited and then assigned
		// back; setting pos.x on the property directly would not compile.
		Vector3 pos = transform.localPosition;
		pos.x = x;
		transform.localPosition = pos;
	}	
	
	public static void SetY (this Transform transform,float y)
	{
		Vector3 pos = transform.localPosition;
		pos.y = y;
		transform.localPosition = pos;
	}
	
	public static void SetZ (this Transform transform,float z)
	{
		Vector3 pos = transform.localPosition;
		pos.z = z;
		transform.localPosition = pos;
	}
}
