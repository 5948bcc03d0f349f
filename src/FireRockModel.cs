/*
 * Holds the hide object, the refresh delay and the hit count, and attaches FireRockController on
 * wake. CopyParams copies the delay and the count after the base copy.
 */
using UnityEngine;

public class FireRockModel : GimmickBaseModel
{
	public GameObject HideObject;

	public float RefleshTime = 1.0f;
	public int BreakedCount = 10;

	protected override void Awake()
	{
		base.Awake();

		gameObject.AddComponent<FireRockController>();
	}

	public override void CopyParams(GimmickBaseModel source)
	{
		base.CopyParams(source);

		FireRockModel copySource = source as FireRockModel;
		RefleshTime = copySource.RefleshTime;
		BreakedCount = copySource.BreakedCount;
	}
}
