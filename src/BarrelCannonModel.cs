/*
 * Inspector settings for BarrelCannonController: the refire delay, the rotating barrel object, the
 * launch power and the swing angle and timing. Awake sets DefaultEndurance to -1, runs base.Awake,
 * then attaches and enables the controller.
 */
using UnityEngine;

public class BarrelCannonModel : GimmickBaseModel {

    public BarrelCannonModel() {
        
    }
	#region プロパティ
	public float ShootDelayTime;
	public GameObject RotationObject;
	public float Power = 2f;
	/// <summary>
	/// Swing target in degrees around z.
	/// </summary>
	public float Rotation = 45f;
	/// <summary>
	/// Hold in seconds after each swing.
	/// </summary>
	public float RotationWaitTime = 2f;
	/// <summary>
	/// Duration in seconds of each swing direction.
	/// </summary>
	public float RotationSeconds = 5f;
	#endregion

	#region MonoBehaviour
	protected override void Awake(){

		DefaultEndurance = -1;
        base.Awake();
		BarrelCannonController barrel = this.gameObject.AddComponent<BarrelCannonController>();
		barrel.enabled = true;
	}
	#endregion

	#region 公開メソッド
	public override void CopyParams (GimmickBaseModel source)
	{
		base.CopyParams (source);

		// The source must be a BarrelCannonModel. Otherwise sc is null and the next line throws.
		var sc = source as BarrelCannonModel;
		ShootDelayTime = sc.ShootDelayTime;
		Rotation = sc.Rotation;
		RotationWaitTime = sc.RotationWaitTime;
		RotationSeconds = sc.RotationSeconds;
		RotationObject = sc.RotationObject;

	}
	#endregion
}
