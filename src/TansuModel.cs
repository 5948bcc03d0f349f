/*
 * Settings for the ball-ejecting gimmick: spawn spread, launch angle and power, hits to open, ball
 * count, launch origin and spacing. Awake sets DefaultEndurance to -1 and adds the TansuController
 * before the base Awake runs, then enables it.
 */
using UnityEngine;

public class TansuModel : GimmickBaseModel
{
	/// <summary>
	/// 生成位置変動可能
	/// </summary>
	public float Range_X;
	public float Range_Y;
	
	/// <summary>
	/// ボールの発射の角度
	/// </summary>
	public float Bevel;
	
	/// <summary>
	/// 発射パワー
	/// </summary>
	public float Power = 1.0f;
	
	public int Life = 1;
	
	/// <summary>
	/// 排出数
	/// </summary>
	public int BallCount = 5;
	
	public GameObject RotationObject;
	
	/// <summary>
	/// 発射時間
	/// </summary>
	public float ShotWaitTime = 0.02f;

	protected override void Awake()
	{
		DefaultEndurance = -1;
		TansuController tansuController = base.gameObject.AddComponent<TansuController>();
		base.Awake();
		tansuController.enabled = true;
	}
	
	public override void CopyParams (GimmickBaseModel source)
	{
		base.CopyParams (source);
		TansuModel param = source as TansuModel;
		
		// Range_X and Range_Y are not copied, so the target keeps its own spread.
		Life = param.Life;
		Power = param.Power;
		BallCount = param.BallCount;
		Bevel = param.Bevel;
		
		RotationObject = param.RotationObject;
		ShotWaitTime = param.ShotWaitTime;
	}

}
