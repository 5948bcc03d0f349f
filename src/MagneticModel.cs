/*
 * Holds the magnet settings: MagneticBase, whose position sets force distance and whose children
 * carry the effects, plus the active and idle durations and the strength. Awake sets
 * DefaultEndurance to -1, runs base setup, then attaches MagneticController.
 */
using UnityEngine;

/*
 磁石
 *  
 * 行動パターン
① MagneticTime 秒間範囲内のボールに力を加え続ける
② 力ゼロで WaitTime 秒待機
③ ① から繰り返し
 * */
public class MagneticModel : GimmickBaseModel
{

	public GameObject MagneticBase;
	public float MagneticTime = 1;
	public float WaitTime = 1;
	public float Power = 1;

	protected override void Awake()
	{
		DefaultEndurance = -1;	//欠片役にしない
		
		base.Awake();

		MagneticController bc = this.gameObject.AddComponent<MagneticController>();
		bc.enabled = true;
	}

	public override void CopyParams(GimmickBaseModel source)
	{
		base.CopyParams(source);

		MagneticModel copy = source as MagneticModel;

		this.MagneticTime = copy.MagneticTime;
		this.WaitTime = copy.WaitTime;
		this.Power = copy.Power;
		this.MagneticBase = copy.MagneticBase;
	}

}
