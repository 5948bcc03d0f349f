/*
 * Runs a ball-release gimmick driven by KusuDamaKaihoPoint children. When every point reports
 * IsHit, a ball contact clears all IsHit flags, plays the opening animation and fires BallCount
 * clear balls from RotationObject. The balls get small random offsets and launch delays. After
 * refreshTime, 1.25 seconds, every point's HideObject is shown again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KusuDamaController : GimmickBaseController
{

	List<KusuDamaKaihoPoint> pointList;
	KusuDamaModel kusudamaModel;
	AnimationPlayer animationPlayer;
	float refreshTime = 1.25f;

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
		kusudamaModel = gameObject.GetComponent<KusuDamaModel>();
		animationPlayer = gameObject.ReliableGetComponent<AnimationPlayer>();

		KusuDamaKaihoPoint[] kusudamaPoints = gameObject.GetComponentsInChildren<KusuDamaKaihoPoint>();
		pointList = new List<KusuDamaKaihoPoint>(kusudamaPoints);
	}

	// Update is called once per frame
	void Update()
	{

	}

	protected override void OnCollisionBall(BallController ballController)
	{
		base.OnCollisionBall(ballController);

		bool isHit = true;
		foreach (KusuDamaKaihoPoint p in pointList)
		{
			if (!p.IsHit)
			{
				isHit = false;
				break;
			}
		}

		if (isHit)
		{
			StartCoroutine(KusuDamaOpneTask());
			foreach (KusuDamaKaihoPoint p in pointList)
			{
				// Clearing the flags right away means further contacts during the opening do not
				// start it again until each point reports IsHit anew.
				p.IsHit = false;
			}
			StartCoroutine(KusuDamaRefreshTime());
		}
	}

	IEnumerator KusuDamaOpneTask()
	{
		animationPlayer.Play(1);

		yield return new WaitForSeconds(0.1f);
		for (int i = 0; i < kusudamaModel.BallCount; i++)
		{
			var obj = AbstractFactory<BallFactory>.GetInstance().GetBall(Constants.BallTypes.ClearBall);
			obj.transform.parent = kusudamaModel.transform;
			obj.transform.position = kusudamaModel.RotationObject.transform.position;
			obj.transform.position += new Vector3(
				UnityEngine.Random.Range(-kusudamaModel.Range_X, kusudamaModel.Range_X),
				UnityEngine.Random.Range(-kusudamaModel.Range_Y, kusudamaModel.Range_Y) - 0.05f, 0.39f);
			obj.SetActive(true);
			// The force is RotationObject's up vector times Power; Power 100 on a pivot pointing
			// straight up gives (0, 100).
			Vector2 dir = (Vector2)kusudamaModel.RotationObject.transform.up;
			Vector2 force = dir * kusudamaModel.Power;
			obj.rigidbody2D.gravityScale = 1.5f;
			obj.rigidbody2D.AddForce(force);
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.0f, 0.05f));
		}
	}

	IEnumerator KusuDamaRefreshTime()
	{
		yield return new WaitForSeconds(refreshTime);
		foreach (KusuDamaKaihoPoint p in pointList)
		{
			p.HideObject.SetActive(true);
		}
	}
}
