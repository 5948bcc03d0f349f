/*
 * Runs a ball-release gimmick. When every child KusuDama2KaihoPoint has turned off its HideObject
 * and the points still accept hits, a ball contact plays the opening animation. It then fires
 * BallCount clear balls from RotationObject along its up direction. All points then ignore hits
 * until CoolTime has passed; after that they are re-enabled and their HideObjects shown again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KusuDama2Controller : GimmickBaseController
{

	List<KusuDama2KaihoPoint> pointList;
	KusuDama2Model kusudamaModel;
	AnimationPlayer animationPlayer;
	float refreshTime = 1.25f;

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
		kusudamaModel = gameObject.GetComponent<KusuDama2Model>();
		animationPlayer = gameObject.ReliableGetComponent<AnimationPlayer>();

		KusuDama2KaihoPoint[] kusudamaPoints = gameObject.GetComponentsInChildren<KusuDama2KaihoPoint>();
		pointList = new List<KusuDama2KaihoPoint>(kusudamaPoints);
	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// The base handling runs first, so endurance and IsDestoryBall apply before the points are
	/// checked.
	/// </summary>
	protected override void OnCollisionBall(BallController ballController)
	{
		base.OnCollisionBall(ballController);

		bool isHit = true;
		foreach (KusuDama2KaihoPoint p in pointList)
		{
			if (p.HideObject.activeSelf)
			{
				isHit = false;
				break;
			}
		}

		if (isHit)
		{
			// Checking only the first point is enough because every point is enabled and disabled
			// together in this class.
			if (!pointList[0].Collide_Enable)
			{
				return;
			}

			StartCoroutine(KusuDamaOpneTask());
			foreach (KusuDama2KaihoPoint p in pointList)
			{
				p.Collide_Enable = false;
			}
			StartCoroutine(KusuDamaRefreshTime());
		}
	}

	private IEnumerator KusuDamaOpneTask()
	{
		animationPlayer.Play(1);

		yield return new WaitForSeconds(0.1f);
		Transform kudamaTransform = kusudamaModel.transform;
		Transform rotTransform = kusudamaModel.RotationObject.transform;

		for (int i = 0; i < kusudamaModel.BallCount; i++)
		{
			var obj = AbstractFactory<BallFactory>.GetInstance().GetBall(Constants.BallTypes.ClearBall);
			Transform ball_transform = obj.transform;

			ball_transform.parent = kudamaTransform;
			ball_transform.position = rotTransform.position;
			// Each ball starts at a random offset within ±Range_X and ±Range_Y of the pivot,
			// shifted 0.05 down and 0.39 along z; with Range_X 0.2 the x offset falls between -0.2
			// and 0.2.
			ball_transform.position += new Vector3(
				UnityEngine.Random.Range(-kusudamaModel.Range_X, kusudamaModel.Range_X),
				UnityEngine.Random.Range(-kusudamaModel.Range_Y, kusudamaModel.Range_Y) - 0.05f, 0.39f);

			obj.SetActive(true);
			Vector2 dir = (Vector2)rotTransform.up;
			Vector2 force = dir * kusudamaModel.Power;
			obj.rigidbody2D.gravityScale = 1.5f;
			obj.rigidbody2D.AddForce(force);
			// Spaces the launches by a random 0 to 0.05 seconds.
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.0f, 0.05f));
		}
	}

	private IEnumerator KusuDamaRefreshTime()
	{
		yield return new WaitForSeconds(kusudamaModel.CoolTime);
		foreach (KusuDama2KaihoPoint p in pointList)
		{
			p.Collide_Enable = true;
			p.HideObject.SetActive(true);
		}
	}
}
