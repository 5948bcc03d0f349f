/*
 * Holds the settings for each axis: distance, outward and return durations, and the hold after
 * each, plus the object to move. Awake sets DefaultEndurance to -1 before base setup and then
 * attaches MoveGimmickContller. CopyParams copies every field from another MoveGimmickModel.
 */
using UnityEngine;

/*
	定期的に左右に移動させ続ける

	行動パターン
	① MoveSeconds_X 秒かけて MoveLength_X 移動し、 WaitTime_X 秒間そのままの状態を維持
	② ReturnMoveSeconds_X 秒かけて元の位置に戻り、 ReturnWaitTime_X 秒間そのままの状態を維持
	③ ① から繰り返し

	上下の動きも同様
 * */
public class MoveGimmickModel : GimmickBaseModel
{
	public float MoveLength_X;
	public float MoveLength_Y;
	public float WaitTime_X;
	public float WaitTime_Y;
	public float ReturnWaitTime_X;
	public float ReturnWaitTime_Y;
	/// <summary>
	/// A zero duration skips that phase's movement loop and jumps straight to its end position.
	/// </summary>
	public float MoveSeconds_X;
	public float MoveSeconds_Y;
	public float ReturnMoveSeconds_X;
	public float ReturnMoveSeconds_Y;
	public GameObject MoveObject;

	protected override void Awake()
	{
		DefaultEndurance = -1;	//欠片役にしない

		base.Awake();
		MoveGimmickContller mc = base.gameObject.AddComponent<MoveGimmickContller>();
		mc.enabled = true;
	}

	public override void CopyParams(GimmickBaseModel source)
	{
		base.CopyParams(source);

		// The cast yields null unless source is a MoveGimmickModel, so the field reads need the
		// same model type.
		MoveGimmickModel copy = source as MoveGimmickModel;

		this.MoveLength_X = copy.MoveLength_X;
		this.WaitTime_X = copy.WaitTime_X;
		this.MoveSeconds_X = copy.MoveSeconds_X;
		this.ReturnWaitTime_X = copy.ReturnWaitTime_X;
		this.ReturnMoveSeconds_X = copy.ReturnMoveSeconds_X;
		this.MoveLength_Y = copy.MoveLength_Y;
		this.WaitTime_Y = copy.WaitTime_Y;
		this.MoveSeconds_Y = copy.MoveSeconds_Y;
		this.MoveObject = copy.MoveObject;
		this.ReturnMoveSeconds_Y = copy.ReturnMoveSeconds_Y;
		this.ReturnWaitTime_Y = copy.ReturnWaitTime_Y;
	}

}
