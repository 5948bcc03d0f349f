/*
 * Same catch-and-refire cannon as BarrelCannonController, plus a swing that starts on every
 * OnEnable. Awake reads an optional seek offset from SeekTimeScript. OnEnable uses it to choose
 * the start or return phase, then zeroes it, so only the first enable is offset. Each rotation
 * task either resumes interpolation at its seek time or, when the seek is past the swing, shortens
 * the hold. The tasks then chain into each other with seek 0, giving full-length cycles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BarrelCannonController2 : GimmickBaseController {

	#region フィールド
    private BarrelCannonModel2 barrelCannon;
	private GameObject ballParent;
	private AnimationPlayer animationPlayer;
    /// <summary>
    /// Seek offset into the swing cycle, in seconds. Used only by the first OnEnable.
    /// </summary>
    private float mSeekTime;

	Transform rotObj_transform;

	private List<BallFactory.eBallTag> ballList = new List<BallFactory.eBallTag>();
	#endregion
	#region MonoBehaviour
	protected override void Awake(){
		base.Awake();
        barrelCannon = gimmickModel as BarrelCannonModel2;
		rotObj_transform = barrelCannon.RotationObject.transform;
		animationPlayer = this.gameObject.ReliableGetComponent<AnimationPlayer>();
		collideAnimationID.Invalide ();
        var seeksc = this.gameObject.GetComponent<SeekTimeScript>();
        if (null != seeksc)
        {
            // Only the first seek entry is used.
            mSeekTime = seeksc.SeekTime[0];
        }
        else
        {
            mSeekTime = 0;
        }
	}

	protected override void Start()
	{
		base.Start();
	}

	void OnEnable(){
        // One half-cycle is RotationSeconds + RotationWaitTime. Example: 5 + 2 = 7, so a seek of 8
        // starts the return task 1 second in, at 45 × (1 - 0.2) = 36 degrees when Rotation is 45.
        if (mSeekTime < barrelCannon.RotationSeconds + barrelCannon.RotationWaitTime)
        {
            StartCoroutine(RotationStartTask(mSeekTime));
        }
        else
        {
            mSeekTime -= barrelCannon.RotationSeconds + barrelCannon.RotationWaitTime;
            StartCoroutine(RotationReturnTask(mSeekTime));
        }

        // Zeroed so later enables restart the cycle from the beginning.
        mSeekTime = 0;
    }
	#endregion

	#region メソッド
	protected override void OnCollisionBall(BallController ballController){
		ballList.Add(ballController.BallType);

		if(null != ballController.transform.parent && null != ballController.transform.parent.gameObject)
		{
			ballParent = ballController.transform.parent.gameObject;
		}

		StartCoroutine(ShootDeleyTask());

		base.OnCollisionBall(ballController);
	}

	IEnumerator ShootDeleyTask()
    {
        yield return new WaitForSeconds(barrelCannon.ShootDelayTime);
		animationPlayer.Play(0);
		// Oldest queued ball type. It is removed after this shot is set up, keeping the queue in
		// hit order.
		BallFactory.eBallTag type = ballList[0];
		GameObject obj = BallFactory.GetInstance().GetBall((int)type);
		Transform ball_transform = obj.transform;
		if(null != ballParent)
		{
			ball_transform.parent = ballParent.transform;
		}
		ball_transform.position = rotObj_transform.position;
		// Offset of 0.7 units along the barrel's up axis, in the x/y plane only.
		Vector3 pos = (Vector2)rotObj_transform.up * 0.7f;
		ball_transform.position += pos;

		// Forces local z to 0 under the new parent.
		pos = ball_transform.localPosition;
		pos.z = 0;
		ball_transform.localPosition = pos;

		obj.SetActive(true);
		Vector2 dir = rotObj_transform.up;
		// Example: Power 2 gives a force of magnitude 20 along the barrel's up axis.
		Vector2 force = dir * barrelCannon.Power * 10f;
		obj.rigidbody2D.gravityScale = 2;
		obj.rigidbody2D.AddForce(force);

		ballList.RemoveAt(0);
	}

	
	IEnumerator RotationStartTask(float seekTime)
    {
        float time = 0f;
        float waitTime = barrelCannon.RotationWaitTime;
        // A seek inside the swing resumes interpolation at that time. A later seek skips the swing
        // and cuts the hold short.
        if (seekTime < barrelCannon.RotationSeconds)
        {
            time = seekTime;
            while (time < barrelCannon.RotationSeconds)
            {
                float rot = Mathf.Lerp(0, barrelCannon.Rotation, time / barrelCannon.RotationSeconds);
                rotObj_transform.localRotation = Quaternion.Euler(0f, 0f, rot);
                time += Time.deltaTime;

                yield return null;
            }
        }
        else
        {
            // Example: RotationSeconds 5, RotationWaitTime 2, seek 6 leaves a hold of 2 - 1 = 1
            // second.
            time = seekTime - barrelCannon.RotationSeconds;
            waitTime -= time;
        }

        //位置調整
        rotObj_transform.localRotation = Quaternion.Euler(0f, 0f, barrelCannon.Rotation);

        //停止中
        yield return new WaitForSeconds(waitTime);

        //もどる
        StartCoroutine(RotationReturnTask(0));
	}

	IEnumerator RotationReturnTask(float seekTime)
    {
        float time = 0f;
        float waitTime = barrelCannon.RotationWaitTime;
        // Mirrors RotationStartTask: it resumes the swing back to 0 at the seek time, or shortens
        // the hold when the seek is past the swing.
        if (seekTime < barrelCannon.RotationSeconds)
        {
            time = seekTime;
            while (time < barrelCannon.RotationSeconds)
            {
                float rot = Mathf.Lerp(barrelCannon.Rotation, 0, time / barrelCannon.RotationSeconds);
                rotObj_transform.localRotation = Quaternion.Euler(0f, 0f, rot);
                time += Time.deltaTime;

                yield return null;
            }
        }
        else
        {
            time = seekTime - barrelCannon.RotationSeconds;
            waitTime -= time;
        }

        //位置調整
        rotObj_transform.localRotation = Quaternion.Euler(0f, 0f, 0);

        //停止中
        yield return new WaitForSeconds(waitTime);
        
		//　待機モーションへ移行
		StartCoroutine(RotationStartTask(0));
	}
	#endregion

}
