/*
 * Holds the MirrerPoint object used by MirrorController. Awake runs base setup, sets
 * DefaultEndurance to -1 and attaches the controller.
 */
using UnityEngine;

/*
 鏡
 * */
public class MirrorModel : GimmickBaseModel
{	
	/// <summary>
	/// 反射させる座標
	/// </summary>
	public GameObject MirrerPoint;

	protected override void Awake()
	{
		base.Awake();
		DefaultEndurance = -1;	//欠片役にしない

		MirrorController bc = this.gameObject.AddComponent<MirrorController>();
		bc.enabled = true;
	}

	public override void CopyParams(GimmickBaseModel source)
	{
		base.CopyParams(source);

		MirrorModel copy = source as MirrorModel;

		this.MirrerPoint = copy.MirrerPoint;
	}
}
