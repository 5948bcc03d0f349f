/*
 * Holds the hide object, the refresh delay and the hit count, and attaches MeteorController on
 * wake. CopyParams copies the delay and the count after the base copy.
 */
using UnityEngine;

public class MeteorModel : GimmickBaseModel
{
	public GameObject HideObject;

	public float RefleshTime = 1.0f;
	public int BreakedCount = 10;

	protected override void Awake()
	{
		base.Awake();

		gameObject.AddComponent<MeteorController>();
	}

	public override void CopyParams(GimmickBaseModel source)
	{
		base.CopyParams(source);

		MeteorModel copySource = source as MeteorModel;
		RefleshTime = copySource.RefleshTime;
		BreakedCount = copySource.BreakedCount;
	}
}
