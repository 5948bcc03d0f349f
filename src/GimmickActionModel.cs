/*
 * Configuration for the action gimmick; its Awake attaches the GimmickActionController, which
 * reads ActionObject.
 */
using UnityEngine;

/// <summary>
/// Gimmick action model.
/// </summary>
public class GimmickActionModel : GimmickBaseModel {
	
	public GameObject ActionObject;
	
	protected override void Awake()
	{
		base.Awake();
		base.gameObject.AddComponent<GimmickActionController>();
	}
	
	public override void CopyParams (GimmickBaseModel source)
	{
		base.CopyParams (source);
		GimmickActionModel param = source as GimmickActionModel;
		// Only the reference is copied, so both models point at the same scene object.
		this.ActionObject = param.ActionObject; 
	}
}
