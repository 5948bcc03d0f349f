/*
 * Settings for BallScalingController: the target size and an optional timed return to normal size.
 * Awake sets DefaultEndurance to -1, attaches the controller, runs base.Awake and enables it.
 * CopyParams copies all four settings.
 */
using UnityEngine;

public class BallScalingModel : GimmickBaseModel {

	#region プロパティ
	/// <summary>
	/// Sprite x scale. It also multiplies the collider radius.
	/// </summary>
	public float Size_X;
	public float Size_Y;
	#endregion

    /// <summary>
    /// When false, BackTime is ignored and the size resets only on deactivation.
    /// </summary>
    public bool IsBackTime;
    public float BackTime;

	#region MonoBehaviour
	protected override void Awake(){
		DefaultEndurance = -1;
		BallScalingController ballScaling = this.gameObject.AddComponent<BallScalingController>();
        base.Awake();
        ballScaling.enabled = true;
	}
	#endregion

	#region 公開メソッド
	public override void CopyParams (GimmickBaseModel source)
	{
		base.CopyParams (source);
		// The source must be a BallScalingModel. Otherwise sc is null and the next line throws.
		var sc = source as BallScalingModel;
		Size_X = sc.Size_X;
		Size_Y = sc.Size_Y;
        IsBackTime = sc.IsBackTime;
        BackTime = sc.BackTime;
	}
	#endregion
}
