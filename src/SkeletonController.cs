/*
 * Relocates the gimmick after every BreakCount ball hits. The DamageTrailer gets the current point
 * as its source and a random other point as its target, then starts its simulation after a 0.2
 * second wait. Until the trailer reports that it has finished, further hits are counted down to
 * zero but trigger no move. The finish callback clears isMoving and resets the count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkeletonController : GimmickBaseController {
	
	private SkeletonModel skeletonModel;
	private DamageTrailer trailer;

	private List<int> searchPointIndices;

	private int pointIndex;
	private bool isMoving;
	private int remainingCount;

	protected override void Awake()
	{
		base.Awake ();

		skeletonModel = gimmickModel as SkeletonModel;
		searchPointIndices = new List<int> ();

		pointIndex = 0;
		trailer = GetComponent<DamageTrailer>();
		skeletonModel.MoveObject.transform.position = skeletonModel.Points[0].transform.position;

		remainingCount = skeletonModel.BreakCount;
	                                              
	}

	protected override void OnCollisionBall( BallController ballController )
	{
		if ( 0 < remainingCount ) {
			remainingCount --;
			if( remainingCount <= 0  && isMoving == false ){


				trailer.SourcePosition = skeletonModel.Points[pointIndex];

				searchPointIndices.Clear();

				for( int i = 0; i < skeletonModel.Points.Length; i ++ ){
					if( pointIndex == i ){ continue; }
					searchPointIndices.Add( i );
				}

				// Excluding the current index keeps the target different from the source. For
				// example, at point 1 of three, the candidates are 0 and 2.
				if( 0 < searchPointIndices.Count ){
					int index = UnityEngine.Random.Range( 0, searchPointIndices.Count );
					int saveIndex = searchPointIndices[index];
					trailer.TargetPosition = skeletonModel.Points[saveIndex];
					this.pointIndex = saveIndex;
					isMoving = true;
					StartCoroutine( WaitJumpTask() );
				}

			}
		}

		base.OnCollisionBall (ballController);
	}

	private IEnumerator WaitJumpTask()
	{
		yield return new WaitForSeconds( 0.2f );
		trailer.StartSimulate();
		trailer.OnFinishedSimulateEvent = () => {
				isMoving = false;
				remainingCount = skeletonModel.BreakCount;
			};
	}
	
	private void Update()
	{

	}
}
