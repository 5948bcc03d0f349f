/*
 * Holds the hit counter and the object to hide, and attaches BreakedCylinderController on wake.
 * CopyParams takes breakEndurance from the source before the base copy.
 */
using UnityEngine;

public class BreakedCylinderModel : GimmickBaseModel {

	public GameObject	hideObject;

	public int			breakEndurance = 3;

	protected override void Awake()
	{
		base.Awake();

		gameObject.AddComponent<BreakedCylinderController>();
	}

	public override void CopyParams(GimmickBaseModel source) {
		breakEndurance = (source as BreakedCylinderModel).breakEndurance;
		base.CopyParams(source);
	}
}
