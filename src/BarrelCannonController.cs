/*
 * Catches a ball and fires a new ball of the same type from RotationObject after ShootDelayTime.
 * Each hit appends the ball type to ballList and starts its own ShootDeleyTask. With equal delays
 * the tasks finish in hit order, and each takes the front entry, so the list works as a queue. The
 * new ball appears 0.7 units along RotationObject's up axis and is pushed with Power × 10.
 * RotationStartTask and RotationReturnTask swing RotationObject between 0 and Rotation degrees,
 * with a hold after each swing, and each one starts the other.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BarrelCannonController : GimmickBaseController {

	#region フィールド
    private BarrelCannonModel barrelCannon;
	/// <summary>
	/// Parent of the most recently caught ball. Fired balls are placed under it.
	/// </summary>
	private GameObject ballParent;
	private AnimationPlayer animationPlayer;
	Transform rotObj_transform;

	/// <summary>
	/// Ball types waiting to be fired, oldest first.
	/// </summary>
	private List<BallFactory.eBallTag> ballList = new List<BallFactory.eBallTag>();
	#endregion
	#region MonoBehaviour
	protected override void Awake(){
		base.Awake();
        barrelCannon = gimmickModel as BarrelCannonModel;
		animationPlayer = this.gameObject.ReliableGetComponent<AnimationPlayer>();
		rotObj_transform = barrelCannon.RotationObject.transform;
		collideAnimationID.Invalide ();
	}

	protected override void Start()
	{
		base.Start();
	}

	void OnEnable(){

	}
	#endregion

	#region メソッド
	protected override void OnCollisionBall(BallController ballController){
		ballList.Add(ballController.BallType);

		if(null != ballController.transform.parent)
		{
			// Kept from an earlier hit if the current ball has no parent.
			ballParent = ballController.transform.parent.gameObject;
		}
		StartCoroutine(ShootDeleyTask());

		base.OnCollisionBall(ballController);
	}

	IEnumerator ShootDeleyTask()
    {
        yield return new WaitForSeconds(barrelCannon.ShootDelayTime);
		animationPlayer.Play(0);
		// Takes the oldest queued type. It is removed only after the shot has been set up.
		BallFactory.eBallTag type = ballList[0];
		GameObject obj = BallFactory.GetInstance().GetBall((int)type);
		Transform ball_transform = obj.transform;
		if(null != ballParent)
		{
			ball_transform.parent = ballParent.transform;
		}
		ball_transform.position = rotObj_transform.position;
		// The Vector2 cast drops z, so the offset lies only in the x/y plane.
		Vector3 pos = (Vector2)rotObj_transform.up * 0.7f;
		ball_transform.position += pos;

		// After parenting, local z is forced to 0 so the ball sits in its parent's plane.
		pos = ball_transform.localPosition;
		pos.z = 0;
		ball_transform.localPosition = pos;

		obj.SetActive(true);
		Vector2 dir = rotObj_transform.up;
		// Example: Power 2 gives a force of magnitude 20, because up is a unit vector.
		Vector2 force = dir * barrelCannon.Power * 10f;
		obj.rigidbody2D.gravityScale = 2;
		obj.rigidbody2D.AddForce(force);

		ballList.RemoveAt(0);
	}

	
	IEnumerator RotationStartTask()
    {
        float time = 0f;
        while (time < barrelCannon.RotationSeconds)
        {
            // Example: Rotation 45, RotationSeconds 5, time 2.5 gives 22.5 degrees.
            float rot = Mathf.Lerp(0, barrelCannon.Rotation, time / barrelCannon.RotationSeconds);
            rotObj_transform.localRotation = Quaternion.Euler(0f, 0f, rot);
            time += Time.deltaTime;

            yield return null;
        }
        
        //位置調整
        rotObj_transform.localRotation = Quaternion.Euler(0f, 0f, barrelCannon.Rotation);

        //停止中
        yield return new WaitForSeconds(barrelCannon.RotationWaitTime);

        //もどる
        StartCoroutine(RotationReturnTask());
	}

	IEnumerator RotationReturnTask()
    {
        float time = 0f;
        while (time < barrelCannon.RotationSeconds)
        {
            // Swings back from Rotation to 0 over the same RotationSeconds.
            float rot = Mathf.Lerp(barrelCannon.Rotation, 0, time / barrelCannon.RotationSeconds);
            rotObj_transform.localRotation = Quaternion.Euler(0f, 0f, rot);
            time += Time.deltaTime;

            yield return null;
        }

        //位置調整
        rotObj_transform.localRotation = Quaternion.Euler(0f, 0f, 0);

        //停止中
        yield return new WaitForSeconds(barrelCannon.RotationWaitTime);
        
		//　待機モーションへ移行
		StartCoroutine(RotationStartTask());
	}
	#endregion

}
