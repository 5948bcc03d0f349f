using UnityEngine;

/// <summary>
/// レートをリニアスライダー形式にして返してくれるヘルパー
/// </summary>
public class GammaHelper 
{
	/// <summary>
	/// レートに強度値を掛けた値を取得する
	/// </summary>
	/// <param name="rate">割合(0~1.0f)</param>
	/// <param name="status">パワーアップのステータス</param>
	/// <returns>強度値</returns>
	public static int GetGammaValue( float rate, PowerupStatus status )
	{
		// 最小値から最大値でガンマ補正する
		int gamma = Mathf.CeilToInt( 
			                        Mathf.Pow( rate, status.Gamma ) 
									* ( status.Max - status.Min )
									+ status.Min );

		return gamma;
	}

	/// <summary>
	/// レートに強度値を掛けた値を取得する
	/// </summary>
	/// <param name="rate">割合(0~1.0f)</param>
	/// <param name="gamma">ガンマ定数</param>
	/// <param name="max">最大値</param>
	/// <returns>強度値</returns>
	public static int GetGammaValue( float rate, float gamma, int max )
	{
		float ratio = Mathf.Pow( rate, gamma ) * max;
		// Rounds up to 3 decimals first, then truncates toward zero with the int cast.
		return (int)Utility.RoundUp( ratio, 3 );
	}
	
	/// <summary>
	/// レートを取得する
	/// </summary>
	/// <param name="level">レベル</param>
	/// <param name="maxLevel">最大値</param>
	/// <returns>割合</returns>
	public static float GetGammaRate( int level, int maxLevel )
	{
		// A single level always counts as full rate, which also avoids dividing by zero.
		if( maxLevel == 1 )
		{
			return 1.0f;
		}

		// Level 1 maps to 0 and maxLevel maps to 1. For example, level 3 of 5 gives 0.5.
		return Utility.RoundUp( (float)( level - 1 ) / (float)(maxLevel - 1), 3 );
	}

}; // class GammaHelper
