/*
 * Settings for the skeleton gimmick: the stop points, the object to move and the hits needed per
 * move. A DamageTrailer is required on the same object, and Awake adds the SkeletonController.
 */
using UnityEngine;

[RequireComponent(typeof(DamageTrailer))]
public class SkeletonModel : GimmickBaseModel {
	/// <summary>
	/// 止まる位置
	/// </summary>
	public GameObject[] Points;

	/// <summary>
	/// 動かすオブジェクト
	/// </summary>
	public GameObject MoveObject;

	public int BreakCount = 3;

	protected override void Awake ()
	{
		base.Awake ();
		base.gameObject.AddComponent<SkeletonController>();
	}

	public override void CopyParams (GimmickBaseModel source)
	{
		base.CopyParams (source);

		SkeletonModel model = source as SkeletonModel;
		this.Points = model.Points;
		this.BreakCount = model.BreakCount;
	}
}
