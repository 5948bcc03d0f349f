/*
 * Adds GameObject helpers for searching components from an object up to its root, for reparenting
 * with a reset local transform, for getting a component or adding it when missing, and for
 * changing the active state or layer of children.
 */
using System.Collections;
using UnityEngine;

static class GameObjectExtension
{
	/// <summary>
	/// Checks the object itself first, then each ancestor, and returns the nearest match or null.
	/// </summary>
	public static T GetComponentInParent<T>(this GameObject obj) where T : Component
	{
		for(var went=obj;went!=null;went=went.transform.parent.gameObject)
		{
			var t = went.GetComponent<T>();
			if(t!=null)return t;
			
			// The loop's step reads transform.parent.gameObject, so this break at the root must
			// come before that step runs.
			if(went.transform.parent==null)break;
		}
		
		return null;
	}
	
	/// <summary>
	/// Collects every T on the object and on each ancestor, ordered from the object itself up to
	/// the root.
	/// </summary>
	public static T[] GetComponentsInParent<T>(this GameObject obj) where T : Component
	{
		var went=obj;
		var tList=new ArrayList();
		
		for(;went!=null;went=went.transform.parent.gameObject)
		{
			var components=went.GetComponents<T>();
			if(components!=null)
			{
				foreach(T c in components)
				{
				    tList.Add(c);
				}		
			}
			
			if(went.transform.parent==null)break;
		}

		// ToArray with an element type builds a typed array, so the cast to T[] succeeds.
		return tList.ToArray(typeof(T)) as T[];
	}
	
	/// <summary>
	/// Resets local position, rotation and scale, so the child takes on the parent's placement
	/// exactly.
	/// </summary>
	public static void AdoptedChild(this GameObject obj,GameObject parent)
	{
		obj.transform.parent=parent.transform;
		obj.transform.localPosition=new Vector3(0f,0f,0f);
		obj.transform.localRotation=Quaternion.identity;
		obj.transform.localScale=Vector3.one;
	}
	
	/// <summary>
	/// Keeps the child's current local rotation and scale and resets only its position.
	/// </summary>
	public static void AdoptedChildAndResetPosition(this GameObject obj,GameObject parent)
	{
		obj.transform.parent=parent.transform;
		obj.transform.localPosition=new Vector3(0f,0f,0f);
	}
	
	/// <summary>
	/// Never returns null for a component that can be added, so callers can use the result without
	/// a check.
	/// </summary>
	public static T ReliableGetComponent<T>(this GameObject obj) where T : Component
	{
		var t=obj.GetComponent<T>();
		if( t == null )
		{
			t=obj.AddComponent<T>();
		}
		return t;
	}
	
	/// <summary>
	/// Changes only direct children; grandchildren and the object itself keep their own active
	/// flags.
	/// </summary>
	public static void SetActiveAllChilds(this GameObject obj,bool state)
	{
	    var childrenCount=obj.transform.childCount;

	    for (var i=0; i < childrenCount; i++)
		{
			var childObj=obj.transform.GetChild(i).gameObject;
		    childObj.SetActive(state);
		}
	}
	
	/// <summary>
	/// Recursion carries the layer through the whole subtree, including the root object.
	/// </summary>
	public static void ChangeLayer(this GameObject obj, int layer)
	{
        obj.layer=layer;
		for (int i = 0; i < obj.transform.childCount; i++)
		{
			var childObj = obj.transform.GetChild(i).gameObject;
			childObj.layer = layer;
			ChangeLayer(childObj, layer);
		}
	}
}
