/*
 * Finds the first scene object of the derived type and caches it, searching again only while the
 * cache is null.
 */
using UnityEngine;

public abstract class AbstractFactory<FactoryType> : MonoBehaviour where FactoryType : MonoBehaviour
{
	static FactoryType instance;
	
	public static FactoryType GetInstance()
	{
		if (instance == null)
		{
			instance = FindObjectOfType(typeof(FactoryType)) as FactoryType;
		}

		return instance;
	}
}
