using UnityEngine;
using System.Collections;

/// <summary>
/// Drives RandomTrailGimmickModel: waits each point's random delay, picks a free target point, then
/// lerps the chosen object there over Time seconds.
/// </summary>
public class RandomTrailGimmickController : GimmickBaseController
{
	private RandomTrailGimmickModel trailModel;
	private int activeIndex_obj;
	private int activeIndex;
	private int pointLength;
	private int objLength;
	private float seekTime;
	
	protected override void Awake ()
	{
		base.Awake ();
		trailModel = gimmickModel as RandomTrailGimmickModel;
		pointLength = trailModel.Points.Length;
		// Both lengths are cached here, so arrays swapped on the model after Awake are not picked
		// up.
		objLength = trailModel.MoveObject.Length;

		foreach(Transform item in trailModel.MoveObject) {
			// Every moving object starts stacked on point 0.
			item.position = trailModel.Points [0].gameObject.transform.position;
		}
	}

	protected override void Start ()
	{
		base.Start ();

		SeekTimeScript seek = gameObject.GetComponent<SeekTimeScript>();
		if (seek != null) {
			// Only the first seek value is used; it shortens the first wait once and is then
			// cleared.
			seekTime = seek.SeekTime[0];
		}

		StartCoroutine (TrailTask());
	}
	
	private IEnumerator TrailTask ()
	{
		int index = 0;
		while (true) {
			RandomTrailPoint point = trailModel.Points [activeIndex];
			// Example: Delay 1.5 and seekTime 2.0 give -0.5, so the wait is skipped.
			float time = point.Delay - seekTime;
			seekTime = 0f;
			if (0 < time) {
				yield return new WaitForSeconds (time);
			}
			index = activeIndex;
			if( trailModel.IsBack == true) {
				// In back mode the trail alternates: from point 0 go to a random point 1..N-1,
				// then return to 0.
				// With no free point among 1..N-1 (fewer than two points, or all claimed), it stays at 0.
				if( activeIndex == 0 && HasFreePoint (1) ) {
					while( true ) {
						// Random.Range with ints excludes the upper bound, so this never picks 0.
						activeIndex = Random.Range (1, pointLength);
						if( trailModel.Points [activeIndex].IsEnable == false ) {
							trailModel.Points [activeIndex].IsEnable = true;
							break;
						}
					}

					if( trailModel.IsRandomObject == true ) {
						activeIndex_obj = Random.Range (0, objLength);
					} else {
						// Cycles objects in order; example with 3 objects: 0 → 1 → 2 → 0.
						activeIndex_obj = ++activeIndex_obj % objLength;
					}
				} else {
					// Releases the point just visited so a later pick can choose it again.
					trailModel.Points [activeIndex].IsEnable = false;
					activeIndex = 0;
				}
			} else {

				// IsEnable marks points currently claimed; the loop retries until it finds an
				// unclaimed one and claims it.
				while(true) {
					activeIndex = Random.Range (0, pointLength);
					if( trailModel.Points [activeIndex].IsEnable == false ) {
						trailModel.Points [activeIndex].IsEnable = true;
						break;
					}
				}

				// If the draw lands on the point just left and another point is free, a second
				// claimed point is drawn; the first draw stays flagged.
				if( index == activeIndex && HasFreePoint (0) ) {
					while(true) {
						activeIndex = Random.Range (0, pointLength);
						if( trailModel.Points [activeIndex].IsEnable == false ) {
							trailModel.Points [activeIndex].IsEnable = true;
							break;
						}
					}
				} 
				// The previous point is released only after the new one is claimed, so it cannot
				// be picked twice in a row by the first draw.
				trailModel.Points [index].IsEnable = false;

				if( trailModel.IsRandomObject == true ) {
					activeIndex_obj = Random.Range (0, objLength);
				} else {
					activeIndex_obj = ++activeIndex_obj % objLength;
				}
			}

			point = trailModel.Points [activeIndex];
			float elapsedTime = 0.0f;
			// Starts from the object's current position, which may differ from the previous target
			// when several objects share the trail.
			Vector3 from = trailModel.MoveObject[activeIndex_obj].position;
			Vector3 to = point.gameObject.transform.position;
			while (elapsedTime < trailModel.Time) {
				float r = elapsedTime / trailModel.Time;
				trailModel.MoveObject[activeIndex_obj].position = Vector3.Lerp (from, to, r);
				elapsedTime += Time.deltaTime;	
				yield return 0;	
			}
			// Snaps to the exact target because the last lerp step stops short of r = 1.
			trailModel.MoveObject[activeIndex_obj].position = to;
			yield return 0;
		}
	}

	private bool HasFreePoint (int first)
	{
		for (int i = first; i < pointLength; i++) {
			if (trailModel.Points [i].IsEnable == false) {
				return true;
			}
		}
		return false;
	}
	
	
}
