using UnityEngine;

// 数値計算ヘルパー
//-------------------------------------
public static class MathHelper
{
	// value が origin ± equation の範囲内にあるか(上端は含まない)
	public static bool IsInRange( float value, float origin, float equation )
	{
		// A negative half-width is treated as positive. A half-width of zero never matches,
		// because the range is half-open.
		equation = Mathf.Abs( equation );
		float lower = origin - equation;
		float upper = origin + equation;

		if( lower <= value && value < upper )
		{ return true; }
		return false;
	}

} // class MathHelper
