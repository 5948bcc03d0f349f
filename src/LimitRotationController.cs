/*
 * Swings RotationObject about its local z axis from its starting rotation to Rotation degrees and
 * back. Two coroutines start each other in turn: RotationStartTask turns forward and then holds
 * for WaitTime, and RotationReturnTask turns back and then holds for ReturnWaitTime. A
 * SeekTimeScript, when present, lets the cycle begin partway through.
 */
using UnityEngine;
using System.Collections;

/*
	定期的に回転させて戻しては回転させて戻しては..と繰り返す
 * */
public class LimitRotationController : GimmickBaseController
{
	private LimitRotationModel model;
	private Quaternion base_Quaternion;
	private Transform base_transform;

	protected override void Awake()
	{
		base.Awake();
		model = gimmickModel as LimitRotationModel;

		collideAnimationID.Invalide();
	}

	protected override void Start()
	{
		base.Start();
		base_transform = model.RotationObject.transform;
		// Every angle is applied on top of the rotation captured here, so the starting pose is the
		// zero point.
		base_Quaternion = base_transform.localRotation;

		SeekTimeScript seek = gameObject.GetComponent<SeekTimeScript>();
		if (seek != null)
		{
			float seekTime = seek.SeekTime[0];
			// An offset inside the forward turn plus its hold starts there; otherwise the
			// remainder goes to the return phase. For example, RotationSeconds 1, WaitTime 2 and
			// seek 4 start the return task with seek 1. Offsets beyond one full cycle are not
			// wrapped further.
			if (seekTime < (model.RotationSeconds + model.WaitTime))
			{
				StartCoroutine(RotationStartTask(seekTime));
			}
			else
			{
				seekTime -= (model.RotationSeconds + model.WaitTime);
				StartCoroutine(RotationReturnTask(seekTime));
			}
		}
		else
		{
			StartCoroutine(RotationStartTask(0));
		}
	}

	/// <summary>
	/// 回転用のコルーチン
	/// </summary>
	IEnumerator RotationStartTask(float seekTime)
	{
		float time = 0;
		float wait = model.WaitTime;

		if (seekTime < model.RotationSeconds)
		{
			// まだ回転中
			time = seekTime;
			while (time < model.RotationSeconds)
			{
				float rot = Mathf.Lerp(0.0f, model.Rotation, time / model.RotationSeconds);
				Quaternion q = base_Quaternion * Quaternion.Euler(0f, 0f, rot);
				base_transform.localRotation = q;
				time += Time.deltaTime;

				yield return 0;
			}
		}
		else
		{
			// 回転終了しているので待ち時間を調整する
			time = seekTime - model.RotationSeconds;
			wait -= time;
		}

		// Snaps to the exact end angle, because the loop stops before Lerp reaches t = 1.
		Quaternion q1 = base_Quaternion * Quaternion.Euler(0f, 0f, model.Rotation);
		base_transform.localRotation = q1;

		// 指定時間停止させる
		yield return new WaitForSeconds(wait);

		// 逆向きに回転
		StartCoroutine(RotationReturnTask(0));
	}	

	/// <summary>
	/// 回転用のコルーチン
	/// </summary>
	IEnumerator RotationReturnTask(float seekTime)
	{
		float time = 0;
		float wait = model.ReturnWaitTime;

		if (seekTime < model.ReturnRotationSeconds)
		{
			// まだ回転中
			time = seekTime;
			while (time < model.ReturnRotationSeconds)
			{
				// 逆向きに回転させるのでRotationは逆向き
				float rot = Mathf.Lerp(model.Rotation, 0.0f, time / model.ReturnRotationSeconds);
				Quaternion q = base_Quaternion * Quaternion.Euler(0f, 0f, rot);
				base_transform.localRotation = q;
				time += Time.deltaTime;

				yield return 0;
			}
		}
		else
		{
			// 回転終了しているので待ち時間を調整する
			time = seekTime - model.ReturnRotationSeconds;
			wait -= time;
		}

		// Snaps exactly back to the captured starting rotation before the return hold.
		Quaternion q1 = base_Quaternion * Quaternion.Euler(0f, 0f, 0f);
		base_transform.localRotation = q1;

		// 指定時間停止させる
		yield return new WaitForSeconds(wait);

		// 正向きの回転に戻す
		StartCoroutine(RotationStartTask(0));
	}
}
