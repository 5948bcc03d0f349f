/*
 * Moves one object around the model's points in fixed order and loops back to the first. At each
 * point it waits that point's Delay, then lerps to the next point over the model's Time. Awake
 * places the object on point 0, and the coroutine started in Start loops for as long as it runs.
 */
using UnityEngine;
using System.Collections;

public class TrailGimmickController : GimmickBaseController
{
	private TrailGimmickModel trailModel;
	private int activeIndex;
	private int pointLength;
	
	protected override void Awake ()
	{
		base.Awake ();
		trailModel = gimmickModel as TrailGimmickModel;
		pointLength = trailModel.Points.Length;
		// Needs at least one point, since it reads index 0.
		trailModel.MoveObject.position = trailModel.Points [0].gameObject.transform.position;
	}

	protected override void Start ()
	{
		base.Start ();
		StartCoroutine (TrailTask());
	}
	
	private IEnumerator TrailTask ()
	{
		Transform moveTransform = trailModel.MoveObject.transform;
		
		while (true) {
			TrailPoint point = trailModel.Points [activeIndex];
			if (0 < point.Delay) {
				yield return new WaitForSeconds (point.Delay);
			}
			// Example: with 3 points the index goes 1, 2, 0, 1.
			activeIndex = ++activeIndex % pointLength;
			point = trailModel.Points [activeIndex];
			float elapsedTime = 0.0f;
			Vector3 from = trailModel.MoveObject.position;
			Vector3 to = point.gameObject.transform.position;
			// Frame steps rarely land exactly on Time, so the loop can end with r below 1; the
			// assignment after it snaps to the target.
			while (elapsedTime < trailModel.Time) {
				float r = elapsedTime / trailModel.Time;
				moveTransform.position = Vector3.Lerp (from, to, r);
				elapsedTime += Time.deltaTime;	
				yield return 0;	
			}
			trailModel.MoveObject.position = to;
			yield return 0;
		}
	}
	
	
}
