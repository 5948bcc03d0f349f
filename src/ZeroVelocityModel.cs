/*
 * Attaches and enables the zero-velocity controller, setting DefaultEndurance to -1 before
 * base.Awake runs; CopyParams adds nothing to the base copy.
 */
using UnityEngine;

public class ZeroVelocityModel : GimmickBaseModel
{
	protected override void Awake ()
	{
		DefaultEndurance = -1;
		
		base.Awake ();
		
		ZeroVelocityController contorller = gameObject.AddComponent<ZeroVelocityController>();
		contorller.enabled = true;
	}
	
	public override void CopyParams ( GimmickBaseModel source )
	{
		base.CopyParams (source);
		ZeroVelocityModel parm = source as ZeroVelocityModel;
		
	}
}
