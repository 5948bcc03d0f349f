/*
 * Holds the ON and OFF objects for the fever-driven switch, adds that switch's controller on
 * Awake, and copies both references from another model of this type.
 */
using UnityEngine;

public class GimmickPlayerTeamFTimeOnOffModel : GimmickBaseModel {

	public GameObject ONObject;
	public GameObject OFFObject;

	protected override void Awake()
	{
		base.Awake();
		gameObject.AddComponent<GimmickPlayerTeamFTimeOnOffController>();
	}

	public override void CopyParams(GimmickBaseModel source)
	{
		base.CopyParams(source);

		GimmickPlayerTeamFTimeOnOffModel s = source as GimmickPlayerTeamFTimeOnOffModel;
		ONObject = s.ONObject;
		OFFObject = s.OFFObject;
	}
}
