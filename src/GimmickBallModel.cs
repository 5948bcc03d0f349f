/*
 * Holds the inspector settings for the pocket gimmick. Awake sets DefaultEndurance to -1 so the
 * base controller never treats the gimmick as breakable, then adds and enables a
 * GimmickBallController. CopyParams copies the shared fields, then the ball-specific ones, from
 * another GimmickBallModel.
 */
using UnityEngine;

public class GimmickBallModel : GimmickBaseModel
{

	public GameObject[] BallObjects;
	public GameObject ClearBallRootObject;
	public float RefreshTimer = 0.0f;
	public float CoolTime = 0.0f;
	public GameObject[] LifeObject;
	public bool IsBallReset = false;

	protected override void Awake()
	{
		base.Awake();
		DefaultEndurance = -1;
		var cont = gameObject.AddComponent<GimmickBallController>();
		cont.enabled = true;
	}

	public override void CopyParams(GimmickBaseModel source)
	{
		base.CopyParams(source);
		GimmickBallModel model = source as GimmickBallModel;
		LifeObject = model.LifeObject;
		BallObjects = model.BallObjects;
		CoolTime = model.CoolTime;
		ClearBallRootObject = model.ClearBallRootObject;
		RefreshTimer = model.RefreshTimer;
		IsBallReset = model.IsBallReset;
	}
}
