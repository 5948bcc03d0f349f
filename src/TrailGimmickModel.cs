/*
 * Stores the ordered points, the moved Transform and the travel time for the looping trail, and
 * attaches its controller on Awake.
 */
using UnityEngine;

public class TrailGimmickModel : GimmickBaseModel
{
	[SerializeField] private TrailPoint[] points;
	public TrailPoint[] Points { get{ return points;} }
	[SerializeField] private Transform moveObject;
	public Transform MoveObject { get{ return moveObject;} }
	[SerializeField] private float time = 1.0f;
	public float Time { get{ return time;} }

	protected override void Awake ()
	{
		base.Awake ();
		gameObject.AddComponent<TrailGimmickController>();
	}
	
	public override void CopyParams ( GimmickBaseModel source )
	{
		base.CopyParams (source);
		TrailGimmickModel parm = source as TrailGimmickModel;
		time = parm.time;
		// Shares the source's array reference rather than copying its elements; moveObject is not
		// copied.
		points = parm.points;
	}
}
