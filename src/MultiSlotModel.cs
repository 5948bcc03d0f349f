/*
 * Settings for the multi-slot gimmick: the target gimmick objects, the reel objects and the
 * cooldown. Awake adds and enables the MultiSlotController, which uses them.
 */
using UnityEngine;

public class MultiSlotModel : GimmickBaseModel {

	public GameObject[] GimmickObjects;

	public GameObject[] SlotItems;

	public float CoolTime;

	protected override void Awake()
	{
		base.Awake();

		MultiSlotController controller = gameObject.AddComponent<MultiSlotController>();
		controller.enabled = true;
	}

	public override void CopyParams (GimmickBaseModel source)
	{
		base.CopyParams (source);
		MultiSlotModel param = source as MultiSlotModel;
		// The arrays are shared by reference with the source.
		GimmickObjects = param.GimmickObjects;
		SlotItems = param.SlotItems;
		CoolTime = param.CoolTime;
	}
}
