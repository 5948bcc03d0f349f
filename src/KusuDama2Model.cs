/*
 * Holds the KusuDama2 settings. Awake marks the gimmick unbreakable with DefaultEndurance -1 and
 * adds the controller before running the base Awake. CopyParams copies Power, BallCount,
 * RotationObject and CoolTime but not Range_X or Range_Y.
 */
using UnityEngine;

public class KusuDama2Model : GimmickBaseModel
{

	public float Range_X = 0.0f;
	public float Range_Y = 0.0f;
	public float Power = 1.0f;
	public GameObject RotationObject;
	public float CoolTime = 0.0f;
	public int BallCount = 5;

	protected override void Awake()
	{
		DefaultEndurance = -1;
		KusuDama2Controller cont = gameObject.AddComponent<KusuDama2Controller>();
		base.Awake();
		cont.enabled = true;
	}

	public override void CopyParams(GimmickBaseModel source)
	{
		base.CopyParams(source);
		KusuDama2Model model = source as KusuDama2Model;
		Power = model.Power;
		BallCount = model.BallCount;
		RotationObject = model.RotationObject;
		CoolTime = model.CoolTime;
	}
}
