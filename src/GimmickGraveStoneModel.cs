/*
 * Adds a GimmickGraveStoneController in Awake after the shared setup and keeps the reference in a
 * private field.
 */
using UnityEngine;

public class GimmickGraveStoneModel : GimmickBaseModel
{
	private GimmickGraveStoneController graveStoneController;

	protected override void Awake()
	{
		base.Awake();
		graveStoneController = gameObject.AddComponent<GimmickGraveStoneController>();
	}
}
