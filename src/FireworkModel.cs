/*
 * Configures a firework and attaches FireworkController on wake. DefaultEndurance is set to -1
 * before base.Awake runs, and the controller is enabled afterwards.
 */
using UnityEngine;

public class FireworkModel : GimmickBaseModel {

	public int[]	BallCount;	// 球の数
	public float[]	ExplosionDelayTime;// 一段目と二段目で噴き出す時間
	public GameObject	FireworkObject;
	public float	Length = 1f;
	public float	MoveTime = 1f;
	public float	Power = 3f;	// 球を発射する力
	public float	RefreshTime = 1f;
	public float	BallGravity = 1f;	// 球の重力
	public int		Life = 1;


	protected override void Awake() {
		DefaultEndurance = -1;
		var controller = gameObject.AddComponent<FireworkController>();
		base.Awake();
		controller.enabled = true;
	}

	/// <summary>
	/// The arrays and FireworkObject are assigned by reference, so the copy shares them with the
	/// source, and changing an array element in one shows in the other.
	/// </summary>
	public override void CopyParams(GimmickBaseModel source)
	{
		base.CopyParams(source);

		FireworkModel copySource = source as FireworkModel;
		Power = 			copySource.Power;
		BallCount = 		copySource.BallCount;
		FireworkObject =	copySource.FireworkObject;
		RefreshTime = copySource.RefreshTime;
		Life = 				copySource.Life;
		MoveTime =	copySource.MoveTime;
		Length =	copySource.Length;
		BallGravity =	copySource.BallGravity;
		ExplosionDelayTime =	copySource.ExplosionDelayTime;
	}
}
