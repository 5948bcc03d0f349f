using UnityEngine;

/// <summary>
/// アスペクト比を扱うユーティリティクラス
/// </summary>
public class AspectHelper 
{
	/// <summary>
	/// デフォルトアスペクト比
	/// </summary>
	private static float defaultAspect	= 1.0f;

	/// <summary>
	/// デフォルトX解像度に対する倍率
	/// </summary>
	private static float defaultXScale	= 1.0f;

	/// <summary>
	/// デフォルトY解像度に対する倍率
	/// </summary>
	private static float defaultYScale	= 1.0f;

	/// <summary>
	/// 基準解像度( Canvas Scaler )に対するアスペクト比の取得
	/// </summary>
	/// <param name="width">Scaler参照解像度Width</param>
	/// <param name="height">Scaler参照解像度Height</param>
	/// <returns>アスペクト比</returns>
	public static float CalcAspectRate( int width, int height )
	{
		// If both native dimensions are integers, this division truncates before the float
		// conversion.
		float baseAsp = ApplicationManager.NativeScreenWidth / ApplicationManager.NativeScreenHeight;
		float currAsp = (float)width / (float)height;

		// Scales by whichever axis is the tighter fit. A screen narrower than the base ratio is
		// limited by its width.
		if( currAsp < baseAsp )
		{ return width / ApplicationManager.NativeScreenWidth; }

		return height / ApplicationManager.NativeScreenHeight;
	}

	/// <summary>
	/// 現在のスクリーンサイズを参照したデフォルトアスペクト比の取得
	/// </summary>
	/// <returns>アスペクト比</returns>
	public static float DefaultAspect()
	{
		// Caches the result in defaultAspect, but every call recomputes it from the current Screen
		// size.
		defaultAspect = CalcAspectRate( Screen.width, Screen.height );
		return defaultAspect;
	}

	/// <summary>
	/// デフォルトXスケールの取得
	/// </summary>
	/// <returns>Xスケール</returns>
	public static float XScale()
	{
		// Native size over current size, so a screen twice as wide as native gives 0.5.
		defaultXScale = ApplicationManager.NativeScreenWidth / Screen.width;
		return defaultXScale;
	}

	/// <summary>
	/// デフォルトYスケールの取得
	/// </summary>
	/// <returns>Yスケール</returns>
	public static float YScale()
	{
		defaultYScale = ApplicationManager.NativeScreenHeight / Screen.height;
		return defaultYScale;
	}
};
