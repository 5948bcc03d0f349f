/*
 * Holds the two multipliers for the velocity gimmick; 1.0 for both leaves a touching body
 * unchanged. Awake adds and enables the controller, and CopyParams copies both factors.
 */
using UnityEngine;

public class ChangeVelocityModel : GimmickBaseModel
{
    public float VelocityScale = 1.0f;
    public float GravityScale = 1.0f;

	protected override void Awake()
	{
		//耐久値の設定
		DefaultEndurance = -1;
		base.Awake();
		//GimmickBaseClass継承クラスをapply
		var ctrl = gameObject.AddComponent<ChangeVelocityController>();
		ctrl.enabled = true; //import ctr
	}

	public override void CopyParams (GimmickBaseModel source)
	{
		base.CopyParams (source);
		ChangeVelocityModel s = (source as ChangeVelocityModel);
		//override
		this.VelocityScale = s.VelocityScale;
		this.GravityScale = s.GravityScale;
	}
}
