using UnityEngine;

/// <summary>
/// 実時間の管理. Gives the frame time that Time.timeScale does not scale, so fades and touches keep moving
/// while the game is paused (an open dialog sets the scale to 0).
/// </summary>
public static class RealTimeManager
{
	/// <summary>
	/// 前フレームからの実経過時間(秒).
	/// </summary>
	public static float DeltaTime
	{
		get { return Time.unscaledDeltaTime; }
	}
}
