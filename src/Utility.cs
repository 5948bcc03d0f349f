/*
 * Holds shared static helpers: a debug-only assert, a defense-based damage formula built on a
 * decimal rounding helper, and a tolerance float comparison.
 */
using UnityEngine;
using System.Diagnostics;

/// <summary>
/// 静的クラスに記載したいものを全部記載するクラス
/// </summary>
public static class Utility
{
	/// <summary>
	/// With Conditional, calls and their argument evaluation are dropped unless _DEBUG is defined
	/// where the call is compiled.
	/// </summary>
	[Conditional("_DEBUG")]
	public static void Assert( bool comparison, string msg )
	{
		if ( !comparison )
		{
			UnityEngine.Debug.LogError( msg);
		}
	}
	
	
	private const int DefaultDigit = 3;

	/// <summary>
	/// ダメージ関連の計算メソッド
	/// </summary>
	/// <returns>The damage.</returns>
	/// <param name="damage">ダメージ値.</param>
	/// <param name="def">Def値.</param>
	/// <param name="defFactor">ダメージ増減率.</param>
	/// <param name="isPenetrate">貧通フラグ.</param>
	public static int CalculateDamage( int damage , int def , float defFactor , bool isPenetrate )
	{
		//-- 貫通貫通ならそのままのダメ0以下でもそのまま受け渡し。回復かもしれないため
		if( isPenetrate || damage < 0 )
		{
			return damage;
		}

		// Example: def 100 and defFactor 2 give (1000 - 200) * 0.001 = 0.8, so damage 50 becomes
		// 40; the cast truncates toward zero.
		defFactor = RoundUp( ( 1000f - ( def * defFactor ) ) * 0.001f , DefaultDigit );

		return (int)( damage * defFactor );
	}

	/// <summary>
	/// 指定した桁で四捨五入した値を返す
	/// </summary>
	/// <returns>The up.</returns>
	/// <param name="value">Value.</param>
	/// <param name="digit">Digit.</param>
	public static float RoundUp( float value, int digit = DefaultDigit )
	{
		float decimalDigit = Mathf.Pow( 10, digit );

		//-- 指定した位を四捨五入する
		float tmp = value * decimalDigit;
		// Rounds to the nearest step at the given digit: 1.23456 with digit 3 gives 1.235.
		// Mathf.Round sends exact halves to the even neighbor.
		float roundedValue = ( 0.0f < value ) ? Mathf.Round( tmp ) / decimalDigit : Mathf.Round( tmp ) / decimalDigit;

		return roundedValue;
	}
	
	public static bool FloatEqual(this float value, float equalValue)
	{
		if (equalValue - 0.001f < value && value < equalValue + 0.001f)
		{
			return true;
		}
		return false;
	}
}
