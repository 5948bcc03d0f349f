/*
 * Settings for the shooting gimmick. Awake sets DefaultEndurance to -1 and adds and enables the
 * ShootController, which fires from ShootObject.
 */
using UnityEngine;

/// <summary>
/// 発射ギミックモデル
/// </summary>
public class ShootModel : GimmickBaseModel
{
	/// <summary>
	/// 発射オブジェクト
	/// </summary>
	public GameObject ShootObject;

	protected override void Awake()
	{
		base.Awake();

		// ギミックは破壊不可
		DefaultEndurance = -1;

		ShootController controller = base.gameObject.AddComponent<ShootController>();
		controller.enabled = true;
	}

	public override void CopyParams (GimmickBaseModel source)
	{
		base.CopyParams (source);
		ShootModel param = source as ShootModel;
		this.ShootObject = param.ShootObject;
	}
}
