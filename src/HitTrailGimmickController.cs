/*
 * Moves the model's MoveObject from one HitTrailPoint to another once the ball has hit the gimmick
 * enough times. The next point is taken either in order or at random among disabled points, and
 * the previous point is disabled. MoveTask then glides the object there over the model's Time, and
 * further hits are ignored while it moves. A GimmickAction on the same object can zero the hit
 * counter through its ActionEvent.
 */
using UnityEngine;
using System.Collections;

public class HitTrailGimmickController : GimmickBaseController {
	
	private HitTrailGimmickModel trailModel;

	private int activeIndex_obj;
	private int activeIndex;
	private int pointLength;
	private int hit;
	private bool isMove;

	protected override void Awake()
	{
		base.Awake ();
		trailModel = gimmickModel as HitTrailGimmickModel;
		pointLength = trailModel.Points.Length;

		// Iterating a Transform visits its children, so each child of MoveObject starts at the
		// first point.
		foreach( Transform t in trailModel.MoveObject ){
			t.position = trailModel.Points[0].gameObject.transform.position;
			trailModel.Points[ 0 ].IsEnable = true;
		}

		GimmickAction gAction = this.gameObject.GetComponent<GimmickAction>();
		if( gAction != null ){
			gAction.ActionEvent = ResetCount;
		}
	}

	protected override void Start()
	{
		base.Start();
	}

	protected override void OnCollisionBall( BallController ballController )
	{
		int prevIndex;

		if( isMove ){ return;};

		base.OnCollisionBall (ballController);
		prevIndex = 0;
		HitTrailPoint point = trailModel.Points[ activeIndex ];
				
		prevIndex = activeIndex;
		hit ++;
		// HitCount draws a new random value on each read, so the threshold is re-rolled every hit.
		// For example, with MIN 1 and MAX 3, a counter of 2 passes when the roll is 1 or 2 and
		// waits when it is 3.
		if( hit < point.HitCount ){
			return;
		}
		hit = 0;

		if( trailModel.IsRandomPoint ){
			do{
				activeIndex = Random.Range( 0, pointLength );
				if( trailModel.Points[ activeIndex ].IsEnable == false ){
					trailModel.Points[ activeIndex ].IsEnable = true;
				}else{
					activeIndex = prevIndex;
				}
			}while( prevIndex == activeIndex );
		}else{
			// Sequential mode wraps around: with 4 points, index 3 advances to 0.
			activeIndex = ++activeIndex % pointLength;
		}

		trailModel.Points[ prevIndex ].IsEnable = false;
		point = trailModel.Points[ activeIndex ];
		
		StartCoroutine( MoveTask( point ) );
		
	}

	private IEnumerator MoveTask( HitTrailPoint point )
	{
		isMove = true;
		float elapsedTime = 0;
		Vector3 from = trailModel.MoveObject.position;
		Vector3 to = point.gameObject.transform.position;
		
		while( elapsedTime < trailModel.Time ){
			float r = elapsedTime / trailModel.Time;
			trailModel.MoveObject.position = Vector3.Lerp( from , to , r );
			elapsedTime += Time.deltaTime;
			yield return 0;
		}
		
		trailModel.MoveObject.position = to;
		isMove = false;
		yield return 0;

	}

	private void ResetCount()
	{
		hit = 0;
	}
}
