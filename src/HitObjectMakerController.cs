/*
 * Fires a pool of pre-made objects from a base point after the gimmick has been hit a set number
 * of times. Start builds the pool, and each counted ball hit lowers the life. When the life
 * reaches zero, ShotTask launches each inactive pooled object with a random offset, tilt and push,
 * and Timer hides each one again after ShowTime. isOpen blocks hits from the start of a round
 * until its cool-down ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class HitObjectMakerController : GimmickBaseController {

	private HitObjectMakerModel objectMakerModel;
	private AnimationPlayer animationPlayer;

	private int mLife;
	private bool isOpen;

	private List<GameObject> makeObjList;
	private Transform base_tansform;
//-------------
	protected override void Awake()
	{
		base.Awake();
	}
//-------------
	protected override void Start () 
	{
		base.Start();

		objectMakerModel = gameObject.GetComponent<HitObjectMakerModel>();

		animationPlayer = gameObject.ReliableGetComponent<AnimationPlayer>();

		mLife = objectMakerModel.Life;

		base_tansform = objectMakerModel.BaseObject.transform;

		makeObjList = new List<GameObject>();
		for (int i = 0; i < objectMakerModel.ObjectCount; ++i) 
		{
			GameObject obj = Instantiate(objectMakerModel.MakeObject) as GameObject; 
			obj.transform.position = base_tansform.position;
			obj.SetActive(false);

			makeObjList.Add(obj);
		}
	}
//-------------
	void OnEnable()
	{
		// On the first enable this runs before Start, so animationPlayer is still null and only
		// isOpen is reset.
		if(animationPlayer != null)	animationPlayer.RePlay( 1 );
		isOpen = false;
	}
//--------------
	void Update () 
	{
	}
//------
	protected override void OnCollisionBall(BallController ballController)
	{
		// Hits during a firing round and its cool-down are ignored and do not count toward Life.
		if(isOpen)	return;

		base.OnCollisionBall(ballController);

		mLife--;
		// Example: with Life 3, the third counted hit fires a round and resets the counter to 3.
		if(mLife <= 0)
		{
			mLife = objectMakerModel.Life;
			StartCoroutine(ShotTask());
		}
		else
		{
		}

	}
//------
	IEnumerator ShotTask()
	{
		float bevel = 0.0f;	// 角度;

		isOpen = true;

		if(animationPlayer != null)			animationPlayer.RePlay( 0 );

		for(int i = 0; i < makeObjList.Count; ++i)
		{
			GameObject obj = makeObjList[i];
			Transform obj_transform = obj.transform;

			// Objects still shown from an earlier round are skipped, so a round can fire fewer
			// than ObjectCount objects.
			if(obj.activeSelf)	continue;

			obj_transform.position = base_tansform.position;
			obj_transform.position += new Vector3(Random.Range(-objectMakerModel.Range_X, objectMakerModel.Range_X), Random.Range(-objectMakerModel.Range_Y, objectMakerModel.Range_Y), 0);

			obj.SetActive(true);

			//------
			bevel = Random.Range(-objectMakerModel.Bevel, objectMakerModel.Bevel);
			Quaternion q = Quaternion.Euler(0, 0, bevel);
			// Tilting first makes transform.up the launch direction; the rotation is reset to
			// identity after the force is added.
			obj.rigidbody2D.transform.rotation = q * base_tansform.localRotation;

			Vector2 dir = (Vector2)(obj.rigidbody2D.transform.up);
			Vector2 force = dir * objectMakerModel.Power;
			obj.rigidbody2D.AddForce(force);
			//------

			obj_transform.localRotation = Quaternion.identity;
			obj_transform.parent = null;

			StartCoroutine(Timer(obj));

			// With a ShotWaitTime of 0 or less, the whole round fires within one frame.
			if(0.0f < objectMakerModel.ShotWaitTime)
				yield return new WaitForSeconds(Random.Range(0.0f, objectMakerModel.ShotWaitTime));
			}

			// Cool-down: isOpen stays true until this wait ends, so new hits are ignored.
			yield return new WaitForSeconds(objectMakerModel.CoolTime);

			if(animationPlayer != null)			animationPlayer.Play( 1 );
			isOpen = false;
	}
//-------------
	IEnumerator Timer(GameObject obj)
	{
		if(0.0f < objectMakerModel.ShowTime)
		{
			yield return new WaitForSeconds(objectMakerModel.ShowTime);
		}

		obj.SetActive(false);

		yield return 0;
	}

}
