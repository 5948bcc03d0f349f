/*
 * Inspector settings for the targeted wind: the base and target objects, blow and wait durations,
 * and push strength. Awake sets DefaultEndurance to -1 before base.Awake, then adds and enables
 * WindController2.
 */
using UnityEngine;

public class WindModel2 : GimmickBaseModel
{
	public GameObject WindBase;
	public GameObject TargetPoint;
	public float WindTime = 1.0f;
	public float WaitTime = 1.0f;
	public float Power = 1.0f;
	
	protected override void Awake ()
	{
		DefaultEndurance = -1;
		
		base.Awake ();
		
		WindController2 contorller = gameObject.AddComponent<WindController2>();
		contorller.enabled = true;
	}
	
	public override void CopyParams ( GimmickBaseModel source )
	{
		base.CopyParams (source);
		WindModel2 parm = source as WindModel2;
		WindTime = parm.WindTime;
		WaitTime = parm.WaitTime;
		Power = parm.Power;
		WindBase = parm.WindBase;
		TargetPoint = parm.TargetPoint;
	}
}
