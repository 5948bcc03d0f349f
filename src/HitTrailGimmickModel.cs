/*
 * Inspector settings for the hit-trail gimmick: travel time, the stop points and the object to
 * move. Awake adds the HitTrailGimmickController, which reads these settings.
 */
using UnityEngine;

public class HitTrailGimmickModel : GimmickBaseModel {
	
	[SerializeField]
	private float time = 1;

	public float Time{
		get{ return time;}
	}

	[SerializeField]
	private HitTrailPoint[] points;
	
	public HitTrailPoint[] Points{
		get{ return points; }
	}

	[SerializeField]
	private Transform moveObject;
	
	public Transform MoveObject{
		get{ return moveObject; }
	}

	public bool IsRandomPoint;

	protected override void Awake()
	{
		base.Awake();

		base.gameObject.AddComponent<HitTrailGimmickController>();
	}
	
	public override void CopyParams (GimmickBaseModel source)
	{
		base.CopyParams (source);
		HitTrailGimmickModel param = source as HitTrailGimmickModel;
		
		// moveObject is not copied, so the target keeps its own object to move while sharing the
		// source's points array.
		this.time = param.time;
		this.points = param.points;
		IsRandomPoint = param.IsRandomPoint;
	}
}
