/*
 * Inspector settings for the timed object maker: pool size, launch force, spread, shot delay and
 * display time. Awake adds the controller before the base setup, then enables it.
 */
using UnityEngine;

public class TimeObjectMakerModel : GimmickBaseModel {

	public GameObject BaseObject;
	public GameObject MakeObject;

	public int ObjectCount;
	public float Power = 1.0f;

	public float Range_X;
	public float Range_Y;
	public float Bevel;

	public float ShotWaitTime = 0.01f;
	/// <summary>
	/// Seconds each launched object stays shown before it returns to the pool.
	/// </summary>
	public float ShowTime;

	override protected void Awake()
	{
		TimeObjectMakerController c = gameObject.AddComponent<TimeObjectMakerController>();

		base.Awake();
		c.enabled = true;
	}
	//-----
	public override void CopyParams(GimmickBaseModel source)
	{
		base.CopyParams(source);

		TimeObjectMakerModel scr = source as TimeObjectMakerModel;
		Power = scr.Power;
		ObjectCount = scr.ObjectCount;
		Bevel = scr.Bevel;
		BaseObject = scr.BaseObject;
		MakeObject = scr.MakeObject;
		ShotWaitTime = scr.ShotWaitTime;
		ShowTime = scr.ShowTime;
	}

}
