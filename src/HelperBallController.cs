using UnityEngine;


/// <summary>
/// ヘルパーボール制御クラス
/// </summary>
public class HelperBallController : BallController
{
	#region プロパティ
	/// <summary>
	/// Separate from the base ball's power; stored only here.
	/// </summary>
	int costPower = 1;
	public int CostPower {
		get{return costPower;}
	}
	#endregion

	/// <summary>
	/// コストを設定
	/// </summary>
	/// <param name="_cost">Cost.</param>
	public void SetCostPower(int _cost)
	{
		costPower = _cost;
	}
}
