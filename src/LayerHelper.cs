/*
 * Checks whether GameObjects share a layer by turning each layer number into a one-bit mask.
 */
using UnityEngine;

// レイヤーを扱うヘルパー
// 以前使用の表記の意味合いとしては１６進値の扱い
public class LayerHelper 
{
	// 比較のみ
	//---------------------------
	public static bool Equal( GameObject obj1, GameObject obj2 )
	{
		// Example: layers 8 and 8 give 256 & 256, which is nonzero.
		if( 0 < ( 1 << obj1.layer & 1 << obj2.layer ) )
		{ return true; }
		return false;
	}
	public static bool Equal( GameObject obj1, int mask )
	{
		// This is true when the object's layer bit is set in mask.
		if( 0 < ( 1 << obj1.layer & mask ) )
		{ return true; }
		return false;
	}

} // class LayerHelper
