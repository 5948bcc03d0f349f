/*
 * Inspector settings for the hit-triggered object maker: pool size, hits needed, launch force,
 * spread, delays and display time. Awake adds the controller before running the base setup, then
 * enables it.
 */
using UnityEngine;

public class HitObjectMakerModel : GimmickBaseModel {

	public GameObject BaseObject;
	public GameObject MakeObject;
	public int ObjectCount;
	public int Life;
	public float Power = 1.0f;
	public float CoolTime;
	public float Range_X;
	public float Range_Y;
	public float Bevel;
	/// <summary>
	/// Upper bound of the random delay between shots; 0 or less fires a round in one frame.
	/// </summary>
	public float ShotWaitTime = 0.01f;
	public float ShowTime;

	override protected void Awake()
	{
		HitObjectMakerController c = gameObject.AddComponent<HitObjectMakerController>();
		base.Awake();
		c.enabled = true;
	}
	//-----
	public override void CopyParams(GimmickBaseModel source)
	{
		base.CopyParams(source);

		HitObjectMakerModel scr = source as HitObjectMakerModel;
		Life = scr.Life;
		Power = scr.Power;
		ObjectCount = scr.ObjectCount;
		Bevel = scr.Bevel;
		BaseObject = scr.BaseObject;
		MakeObject = scr.MakeObject;
		ShotWaitTime = scr.ShotWaitTime;
		CoolTime = scr.CoolTime;
		ShowTime = scr.ShowTime;
	}

}
