/*
 * Holds this gimmick's settings, with DefaultEndurance set to -1. Awake adds a KusuDamaController
 * before base.Awake runs and enables it afterwards. CopyParams copies selected fields from another
 * model of the same type.
 */
using UnityEngine;

public class KusuDamaModel : GimmickBaseModel
{
	/// <summary>
	/// 生成するボールの数
	/// </summary>
	public int BallCount = 5;

	/// <summary>
	/// 吹き出す強さ
	/// </summary>
	public float Power = 1f;

	/// <summary>
	/// 範囲Ｘ
	/// </summary>
	public float Range_X;

	/// <summary>
	/// 範囲Ｙ
	/// </summary>
	public float Range_Y;

	public GameObject RotationObject;

	protected override void Awake()
	{
		DefaultEndurance = -1;	//欠片役にしない

		KusuDamaController kc = base.gameObject.AddComponent<KusuDamaController>();
		base.Awake();
		kc.enabled = true;
	}

	public override void CopyParams(GimmickBaseModel source)
	{
		base.CopyParams(source);

		// The cast yields null unless source is a KusuDamaModel, so callers must pass the same
		// model type.
		KusuDamaModel copy = source as KusuDamaModel;

		this.Power = copy.Power;
		this.BallCount = copy.BallCount;
		this.RotationObject = copy.RotationObject;
	}
}
