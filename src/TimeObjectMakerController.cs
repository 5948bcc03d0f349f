/*
 * Fires pooled objects from a base point in a continuous loop that does not depend on hits. Start
 * builds the pool under the base transform and starts ShotTask. On each pass, ShotTask launches
 * each inactive object with a random offset, tilt and push, then waits a frame. Timer hides each
 * launched object after ShowTime, which returns it to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class TimeObjectMakerController : GimmickBaseController {

	private TimeObjectMakerModel objectMakerModel;
	private AnimationPlayer animationPlayer;

	private List<GameObject> makeObjList;
	private Transform base_transform;
//-------------
	protected override void Awake()
	{
		base.Awake();
	}
//-------------
	protected override void Start () 
	{
		base.Start();

		objectMakerModel = gameObject.GetComponent<TimeObjectMakerModel>();

		animationPlayer = gameObject.ReliableGetComponent<AnimationPlayer>();

		base_transform = objectMakerModel.BaseObject.transform;

		makeObjList = new List<GameObject>();
		for (int i = 0; i < objectMakerModel.ObjectCount; ++i) 
		{
			GameObject obj = Instantiate(objectMakerModel.MakeObject) as GameObject; 
			// Pooled objects stay children of the base transform, so they move with it.
			obj.transform.parent = base_transform;
			obj.transform.position = base_transform.position;
			obj.SetActive(false);

			makeObjList.Add(obj);
		}

		// Started once here; the loop inside has no exit condition.
		StartCoroutine(ShotTask());
	}
//-------------
	void OnEnable()
	{
		if(animationPlayer != null)	animationPlayer.RePlay( 1 );
	}
//--------------
	void Update () 
	{
	}
//------
	protected override void OnCollisionBall (BallController ballController)
	{
		base.OnCollisionBall(ballController);
	}
//------
	IEnumerator ShotTask()
	{
			float bevel = 0.0f;	// 角度;

			if(animationPlayer != null)			animationPlayer.RePlay( 0 );

			while(true)
			{

				for(int i = 0; i < makeObjList.Count; ++i)
				{
					GameObject obj = makeObjList[i];
					Transform obj_transform = obj.transform;

					// Only inactive objects are relaunched, so at most ObjectCount are out at
					// once.
					if(obj.activeSelf)	continue;

					obj_transform.position = base_transform.position;
					obj_transform.position += new Vector3(Random.Range(-objectMakerModel.Range_X, objectMakerModel.Range_X), Random.Range(-objectMakerModel.Range_Y, objectMakerModel.Range_Y), 0);

					obj.SetActive(true);

					bevel = Random.Range(-objectMakerModel.Bevel, objectMakerModel.Bevel);
					Quaternion q = Quaternion.Euler(0, 0, bevel);
					obj.rigidbody2D.transform.rotation = q * base_transform.localRotation;

					Vector2 dir = (Vector2)(obj.rigidbody2D.transform.up);
					Vector2 force = dir * objectMakerModel.Power;
					obj.rigidbody2D.AddForce(force);

					obj_transform.localRotation = Quaternion.identity;

					StartCoroutine(Timer(obj));

					if(0.0f < objectMakerModel.ShotWaitTime)
						yield return new WaitForSeconds(Random.Range(0.0f, objectMakerModel.ShotWaitTime));
				}

				// Waiting one frame stops the loop from spinning within a single frame when every
				// object is active or ShotWaitTime is 0.
				yield return 0;
		}
	}
//-------------
	IEnumerator Timer(GameObject obj)
	{
		// With a ShowTime of 0 or less, the object is hidden at once, in the same call that
		// launched it.
		if(0.0f < objectMakerModel.ShowTime)
		{
			yield return new WaitForSeconds(objectMakerModel.ShowTime);
		}

		obj.SetActive(false);

		yield return 0;
	}

}
