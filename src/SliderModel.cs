/*
 * Settings for the slider gimmick: the object to slide, the collider objects, distances and
 * durations, the hit threshold, auto-return and side checking. Awake sets DefaultEndurance to -1
 * and adds and enables the SliderController.
 */
using UnityEngine;

public class SliderModel : GimmickBaseModel
{
	/// <summary>
	/// 動かすオブジェクト
	/// </summary>
	public GameObject SlideObject;

	public GameObject ColliderObject;

	public GameObject GimmickCollider_Left;
	public GameObject GimmickCollider_Right;

	/// <summary>
	/// 動かす長さX
	/// </summary>
	public float Length_X;

	public float MoveSeconds;
	public float Return_Seconds;

	/// <summary>
	/// Hits needed before a slide; a value of 1 or less makes every accepted hit trigger one.
	/// </summary>
	public int HitCount = 1;

	public bool IsBack;

	/// <summary>
	/// Seconds spent at Length_X before returning, used only when IsBack is set.
	/// </summary>
	public float BackWaitTime;

	public bool IsCheckVector;

	protected override void Awake()
	{
		base.Awake();
		DefaultEndurance = -1;
		SliderController controller = base.gameObject.AddComponent<SliderController>();
		controller.enabled = true;
	}

	public override void CopyParams (GimmickBaseModel source)
	{
		base.CopyParams (source);
		SliderModel param = source as SliderModel;
		SlideObject = param.SlideObject;
		ColliderObject = param.ColliderObject;
		GimmickCollider_Left = param.GimmickCollider_Left;
		GimmickCollider_Right = param.GimmickCollider_Right;
		HitCount = param.HitCount;
		
		Length_X = param.Length_X;
		MoveSeconds = param.MoveSeconds;
		Return_Seconds = param.Return_Seconds;
		
		IsBack = param.IsBack;
		BackWaitTime = param.BackWaitTime;
		IsCheckVector = param.IsCheckVector;
	}

}
