/*
 * Inspector settings for the cyclic wind: the base object, blow and wait durations, and push
 * strength. Awake sets DefaultEndurance to -1 before base.Awake, then adds and enables
 * WindController.
 */
using UnityEngine;

public class WindModel : GimmickBaseModel
{
	public GameObject WindBase;
	public float WindTime = 1.0f;
	public float WaitTime = 1.0f;
	public float Power = 1.0f;
	
	protected override void Awake ()
	{
		DefaultEndurance = -1;
		
		base.Awake ();
		
		WindController contorller = gameObject.AddComponent<WindController>();
		contorller.enabled = true;
	}
	
	public override void CopyParams ( GimmickBaseModel source )
	{
		base.CopyParams (source);
		WindModel parm = source as WindModel;
		WindTime = parm.WindTime;
		WaitTime = parm.WaitTime;
		Power = parm.Power;
		WindBase = parm.WindBase;
	}
}
