/*
 * Keeps a list of string-keyed colors on a component, edited in the Unity inspector through the
 * serialized private list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


#region 
/// <summary>
/// keyとColorのpairを設定できるコンポーネント
/// </summary>
public class KeyColorPair : MonoBehaviour
{
	[Serializable]
	public class KeyColor
	{
		public string key;
		public Color color;
	}
	
	[SerializeField] private List<KeyColor> colors;
}
#endregion
