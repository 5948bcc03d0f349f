/*
 * Settings for the ball-ejecting gimmick. Awake adds its controller, and CopyParams copies the
 * count and power but not VomitPosition.
 */
using UnityEngine;

public class ScallopsModel : GimmickBaseModel {

	public GameObject VomitPosition;
	public int KeepBallCount = 4;
	public float Power = 1.0f;

	protected override void Awake ()
	{
		base.Awake ();
		gameObject.AddComponent<ScallopsController>();
	}

	public override void CopyParams (GimmickBaseModel source)
	{
		base.CopyParams (source);
		var m = source as ScallopsModel;
		KeepBallCount = m.KeepBallCount;
		Power = m.Power;
	}

}
