/*
 * Holds the cylinder's hide object, animation player, start phase and timings, and attaches its
 * controller on wake. CopyParams copies the start phase and both timings before the base copy.
 */
using UnityEngine;

public class UnBreakableCylinderModel : GimmickBaseModel {
	public GameObject		HideObject;
	public AnimationPlayer	RefleshAnimation;

	public bool IsOpenStart		= true;
	public float RefreshTime	= 4.0f;
	public float BreakTime		= 2.0f;

	protected override void Awake()
	{
		base.Awake();
		gameObject.AddComponent<UnBreakableCylinderController>();
	}

	public override void CopyParams(GimmickBaseModel source) {
		var copySource = source as UnBreakableCylinderModel;
		IsOpenStart = copySource.IsOpenStart;
		RefreshTime = copySource.RefreshTime;
		BreakTime = copySource.BreakTime;
		base.CopyParams(source);
	}
}
