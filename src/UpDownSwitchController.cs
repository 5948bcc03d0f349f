/*
 * Steps an object along the model's points when two linked objects fire their action events. Each
 * action from UpObject or DownObject spends one life. When life reaches zero, the point index
 * moves by UpCount or DownCount, wraps or clamps, and a coroutine lerps the object there. Life is
 * restored only when that move finishes, so actions during the move are ignored. Ball collisions
 * reach the base only while life is above zero.
 */
using UnityEngine;
using System.Collections;

public class UpDownSwitchController : GimmickBaseController 
{
	UpDownSwitchModel model;
	
	private int life = 0;
	private int pointIndex = 0;
	private Transform moveTransform;
	
	protected override void Awake ()
	{
		base.Awake ();
		
		model = gimmickModel as UpDownSwitchModel;
		
		moveTransform = model.MoveObject.transform;
		moveTransform.position = model.Points [0].gameObject.transform.position;

		model.Points [0].IsEnable = true;

		if (model.UpObject != null) {
			GimmickAction action = model.UpObject.GetComponent<GimmickAction> ();
			if (action != null) {
				// Replaces any handler already assigned to the action, rather than adding to it.
				action.ActionEvent = CountUp;
			}
		}
		if (model.DownObject != null) {
			GimmickAction action = model.DownObject.GetComponent<GimmickAction> ();
			if (action != null) {
				action.ActionEvent = CountDown;
			}
		}
		
		// With Life at 0 or below, both counters return at once and the object never moves.
		life = model.Life;
	}

	protected override void Start ()
	{
		base.Start ();
		
	}
	
	protected override void OnCollisionBall (BallController ballController)
	{
		if (life <= 0) {
			return;
		}
		base.OnCollisionBall (ballController);
	}

	private IEnumerator MoveTask ()
	{
		float elapsedTime = 0.0f;
		Vector3 from = moveTransform.position;
		Vector3 to = model.Points [pointIndex].gameObject.transform.position;
		while (elapsedTime < model.MoveTime) {
			float r = elapsedTime / model.MoveTime;
			moveTransform.position = Vector3.Lerp (from, to, r);
			elapsedTime += Time.deltaTime;	
			yield return 0;	
		}
		moveTransform.position = to;
		// Refilling life here, after the move, is what blocks new steps while the object is
		// travelling.
		life = model.Life;
		yield return 0;
	}
	
	
	private void CountUp ()
	{
		if (life <= 0) {
			return;
		}
		life--;
		if (life <= 0) {
			// Example: with 4 points and UpCount 1, index 3 becomes 4, which wraps to 0 with
			// IsLoop or clamps to 3 without it.
			pointIndex += model.UpCount;
			if( model.IsLoop == true ) {
				if( model.Points.Length <= pointIndex ) {
					// One subtraction wraps a step of up to one array length; for example, 5 on 4
					// points gives 1.
					pointIndex = pointIndex - model.Points.Length;
				}
			} else {
				if( model.Points.Length <= pointIndex ) {
					pointIndex = model.Points.Length - 1;
				}
			}

			StartCoroutine (MoveTask());
		}
	}
	
	private void CountDown ()
	{
		if (life <= 0) {
			return;
		}
		life--;
		if(life <= 0) {
			pointIndex -= model.DownCount;
			if( model.IsLoop == true ) {
				if( pointIndex < 0 ) {
					// Example: with 4 points, index -1 wraps to 3.
					pointIndex = pointIndex + model.Points.Length;
				}
			} else {
				if (pointIndex < 0) {
					pointIndex = 0;
				}
			}
			StartCoroutine( MoveTask() );
		}
	}
}
