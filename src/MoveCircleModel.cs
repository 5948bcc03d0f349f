/*
 * Holds the ellipse settings: the object to move, the direction flag, an optional object to face,
 * the period of each axis in seconds, and the radius of each axis. Awake sets DefaultEndurance to
 * -1, runs base setup, then attaches MoveCircleController.
 */
using UnityEngine;

/*
	=============================
	円で移動	
	=============================
*/
public class MoveCircleModel : GimmickBaseModel
{
	// 回転用のオブジェクト
	public GameObject MoveObject;

	// 回転方向
	public bool IsRight;

	/// <summary>
	/// Optional; when it is null, the moved object's rotation is left alone.
	/// </summary>
	public GameObject DirectionObject;

	// 一周にかかる時間
	public float X_RotationTime = 1;
	public float Y_RotationTime = 1;

	public float Radius_X;
	public float Radius_Y;

	protected override void Awake()
	{
		DefaultEndurance = -1;	//欠片役にしない

		base.Awake();
		MoveCircleController mc = base.gameObject.AddComponent<MoveCircleController>();

		mc.enabled = true;
	}

	public override void CopyParams(GimmickBaseModel source)
	{
		base.CopyParams(source);

		MoveCircleModel copy = source as MoveCircleModel;

		this.MoveObject = copy.MoveObject;
		this.IsRight = copy.IsRight;
		this.DirectionObject = copy.DirectionObject;
		this.X_RotationTime = copy.X_RotationTime;
		this.Y_RotationTime = copy.Y_RotationTime;
		this.Radius_X = copy.Radius_X;
		this.Radius_Y = copy.Radius_Y;
	}
}
