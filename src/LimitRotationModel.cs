/*
 * Holds the swing settings: the object to rotate, the angle in degrees, the forward and return
 * durations, and the hold after each. Awake sets DefaultEndurance to -1 before base setup and then
 * attaches and enables LimitRotationController.
 */
using UnityEngine;

/*
	行動パターン
	① RotationSeconds 秒かけて Rotation 度回転し、 WaitTime 秒間そのままの状態を維持
	② ReturnRotationSeconds 秒かけて元に戻り、 ReturnWaitTime 秒間そのままの状態を維持
	③ ① から繰り返し
 * */
public class LimitRotationModel : GimmickBaseModel
{
	public float WaitTime;
	public float ReturnWaitTime;
	public GameObject RotationObject;
	public float Rotation = 360;
	public float RotationSeconds = 1;
	public float ReturnRotationSeconds = 1;

	protected override void Awake()
	{
		DefaultEndurance = -1;	//欠片役にしない

		base.Awake();
		LimitRotationController lc = this.gameObject.AddComponent<LimitRotationController>();
		lc.enabled = true;
	}

	public override void CopyParams(GimmickBaseModel source)
	{
		base.CopyParams(source);

		// The cast yields null unless source is a LimitRotationModel, so the field reads need the
		// same model type.
		LimitRotationModel copy = source as LimitRotationModel;

		this.Rotation = copy.Rotation;
		this.RotationSeconds = copy.RotationSeconds;
		this.ReturnWaitTime = copy.ReturnWaitTime;
		this.WaitTime = copy.WaitTime;
		this.ReturnRotationSeconds = copy.ReturnRotationSeconds;
		this.RotationObject = copy.RotationObject;
	}
}
