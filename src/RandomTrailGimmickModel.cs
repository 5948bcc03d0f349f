/*
 * Holds the inspector settings for the random trail gimmick: the points, the objects moved between
 * them, the travel time and the back and random-object flags. On Awake it attaches the
 * RandomTrailGimmickController that reads them.
 */
using UnityEngine;

public class RandomTrailGimmickModel : GimmickBaseModel
{
	[SerializeField] private RandomTrailPoint[] points;
	public RandomTrailPoint[] Points { get{ return points;} }
	[SerializeField] private Transform[] moveObject;
	public Transform[] MoveObject { get{ return moveObject;} }
	[SerializeField] private float time = 1.0f;
	public float Time { get{ return time;} }
	public bool IsRandomObject;
	public bool IsBack;

	protected override void Awake ()
	{
		base.Awake ();
		gameObject.AddComponent<RandomTrailGimmickController>();
	}
	
	public override void CopyParams ( GimmickBaseModel source )
	{
		base.CopyParams (source);
		// The source must be a RandomTrailGimmickModel, since the as cast yields null for any
		// other type.
		RandomTrailGimmickModel parm = source as RandomTrailGimmickModel;
		time = parm.time;
		points = parm.points;
		IsBack = parm.IsBack;
		IsRandomObject = parm.IsRandomObject;
	}
}
