/*
 * Holds the settings for the stretch gimmick: per-axis enable flags, maximum scale factors, grow
 * and shrink durations and holds, and the object to stretch. Awake sets DefaultEndurance to -1
 * before the base setup and adds the controller.
 */
using UnityEngine;

public class ScalingModel : GimmickBaseModel {

	public bool IsScaling_X;
	public bool IsScaling_Y;
	public float MaxSize_X = 3.0f;
	public float WaitTime_X = 2.0f;
	public float ChangeSeconds_X = 5.0f;
	public float MaxSize_Y;
	public float WaitTime_Y;
	public float ReturnWaitTime_X;
	public float ReturnWaitTime_Y;
	public float ChangeSeconds_Y;
	public float ReturnChangeSeconds_X = 5.0f;
	public float ReturnChangeSeconds_Y;
	public GameObject ScalingObject;

	protected override void Awake (){
		DefaultEndurance = -1;
		base.Awake ();
		var c = gameObject.AddComponent<ScalingContller>();
		c.enabled = true;
	}

	/// <summary>
	/// Copies every setting from a source that must be a ScalingModel. With any other type, m is
	/// null and the first read throws.
	/// </summary>
	public override void CopyParams (GimmickBaseModel source)
	{
		base.CopyParams (source);
		var m = source as ScalingModel;
		MaxSize_X = m.MaxSize_X;
		WaitTime_X = m.WaitTime_X;
		ChangeSeconds_X = m.ChangeSeconds_X;
		ReturnWaitTime_X = m.ReturnWaitTime_X;
		ReturnChangeSeconds_X = m.ReturnChangeSeconds_X;
		MaxSize_Y = m.MaxSize_Y;
		WaitTime_Y = m.WaitTime_Y;
		ChangeSeconds_Y = m.ChangeSeconds_Y;
		ScalingObject = m.ScalingObject;
		ReturnChangeSeconds_Y = m.ReturnChangeSeconds_Y;
		ReturnWaitTime_Y = m.ReturnWaitTime_Y;
		IsScaling_X = m.IsScaling_X;
		IsScaling_Y = m.IsScaling_Y;
	}

}
