/*
 * Holds the cylinder's hide object, animation player, hit count and timings, and attaches its
 * controller on wake. CopyParams copies BreakEndurance and RefreshTime before the base copy.
 */
using UnityEngine;

public class RefreshBreakedCylinderModel : GimmickBaseModel {

	public GameObject		HideObject;
	public AnimationPlayer	RefleshAnimation;

	public int	BreakEndurance = 3;
	public float RefreshTime	= 4.0f;
	public float BreakTime		= 2.0f;

	protected override void Awake()
	{
		base.Awake();
		gameObject.AddComponent<RefreshBreakedCylinderController>();
	}

	public override void CopyParams(GimmickBaseModel source) {
		var copySource = source as RefreshBreakedCylinderModel;
		BreakEndurance = copySource.BreakEndurance;
		RefreshTime = copySource.RefreshTime;
		base.CopyParams(source);
	}
}
