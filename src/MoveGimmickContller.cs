/*
 * Moves MoveObject out from its starting local position and back, on x and y independently. Each
 * axis runs two coroutines that start each other in turn: the start task moves out by MoveLength
 * and then holds, and the return task moves back and then holds. A SeekTimeScript, when present,
 * gives each axis a start offset. isPauseOn freezes progress only during the moving phases.
 */
using UnityEngine;
using System.Collections;

/*
	定期的に左右に移動させ続ける
 * */
public class MoveGimmickContller : GimmickBaseController
{
	private MoveGimmickModel moveGimick;
	private Vector3 base_pos = Vector3.zero;
	private Transform moveTransform;

	protected override void Awake()
	{
		base.Awake();
		moveGimick = gimmickModel as MoveGimmickModel;
		moveTransform = moveGimick.MoveObject.transform;
	}

	protected override void Start()
	{
		base.Start();
		// Offsets are added to this starting position, so each axis travels between base_pos and
		// base_pos + MoveLength.
		base_pos = moveTransform.localPosition;

		SeekTimeScript seek = gameObject.GetComponent<SeekTimeScript>();
		if (seek != null)
		{
			float seekTime_X = seek.SeekTime[0];
			float seekTime_Y = seek.SeekTime[1];
			// For example, MoveSeconds_X 2, WaitTime_X 1 and seek 4 start the return task with
			// seek 1. Offsets beyond one full cycle are not wrapped.
			if (seekTime_X < (moveGimick.MoveSeconds_X + moveGimick.WaitTime_X))
			{
				StartCoroutine(Move_X_StartTask(seekTime_X));
			}
			else
			{
				seekTime_X -= (moveGimick.MoveSeconds_X + moveGimick.WaitTime_X);
				StartCoroutine(Move_X_ReturnTask(seekTime_X));
			}

			if (seekTime_Y < (moveGimick.MoveSeconds_Y + moveGimick.WaitTime_Y))
			{
				StartCoroutine(Move_Y_StartTask(seekTime_Y));
			}
			else
			{
				seekTime_Y -= (moveGimick.MoveSeconds_Y + moveGimick.WaitTime_Y);
				StartCoroutine(Move_Y_ReturnTask(seekTime_Y));
			}
		}
		else
		{
			StartCoroutine(Move_X_StartTask(0));
			StartCoroutine(Move_Y_StartTask(0));
		}
	}

	IEnumerator Move_X_StartTask(float seekTime)
	{
		float time = 0;
		float waitTime = moveGimick.WaitTime_X;

		if (seekTime < moveGimick.MoveSeconds_X)
		{
			// まだ移動中
			time = seekTime;
			while (time < moveGimick.MoveSeconds_X)
			{	
				if (isPauseOn == false)
				{
					float new_x = Mathf.Lerp(0.0f, moveGimick.MoveLength_X, time / moveGimick.MoveSeconds_X);
					moveTransform.SetX(new_x + base_pos.x);
					time += Time.deltaTime;
				}
				yield return 0;
			}
		}
		else
		{
			// 移動終了しているので待ち時間を調整する
			time = seekTime - moveGimick.MoveSeconds_X;
			// For example, MoveSeconds_X 2, WaitTime_X 1 and seek 2.5 skip the move and wait 0.5
			// s.
			waitTime -= time;
		}

		// Snaps to the far end, because the loop stops before Lerp reaches t = 1.
		moveGimick.MoveObject.transform.SetX(moveGimick.MoveLength_X + base_pos.x);

		// 指定時間停止させる
		yield return new WaitForSeconds(waitTime);

		// Starting the other phase as a new coroutine makes the cycle repeat for as long as this
		// component runs coroutines.
		StartCoroutine(Move_X_ReturnTask(0));
	}	

	/// <summary>
	/// 移動用のコルーチン
	/// </summary>
	IEnumerator Move_X_ReturnTask(float seekTime)
	{
		float time = 0;
		float waitTime = moveGimick.ReturnWaitTime_X;

		if (seekTime < moveGimick.ReturnMoveSeconds_X)
		{
			// まだ移動中
			time = seekTime;
			while (time < moveGimick.ReturnMoveSeconds_X)
			{
				if (isPauseOn == false)
				{
					float new_x = Mathf.Lerp(moveGimick.MoveLength_X, 0.0f, time / moveGimick.ReturnMoveSeconds_X);
					moveTransform.SetX(new_x + base_pos.x);
					time += Time.deltaTime;
				}
				yield return 0;
			}
		}
		else
		{
			// 移動終了しているので待ち時間を調整する
			time = seekTime - moveGimick.ReturnMoveSeconds_X;
			waitTime -= time;
		}

		// Snaps exactly back to the starting x before the return hold.
		moveTransform.SetX(0f + base_pos.x);

		// 指定時間停止させる
		yield return new WaitForSeconds(waitTime);

		// 逆向きの移動に戻す
		StartCoroutine(Move_X_StartTask(0));
	}


	/// <summary>
	/// Same as the x start task, using the _Y settings and timed separately.
	/// </summary>
	IEnumerator Move_Y_StartTask(float seekTime)
	{
		float time = 0;
		float waitTime = moveGimick.WaitTime_Y;

		if (seekTime < moveGimick.MoveSeconds_Y)
		{
			// まだ移動中
			time = seekTime;
			while (time < moveGimick.MoveSeconds_Y)
			{
				if (isPauseOn == false)
				{
					float new_y = Mathf.Lerp(0.0f, moveGimick.MoveLength_Y, time / moveGimick.MoveSeconds_Y);
					moveTransform.SetY(new_y + base_pos.y);
					time += Time.deltaTime;
				}

				yield return 0;
			}
		}
		else
		{
			// 移動終了しているので待ち時間を調整する
			time = seekTime - moveGimick.MoveSeconds_Y;
			waitTime -= time;
		}

		moveTransform.SetY(moveGimick.MoveLength_Y + base_pos.y);

		// 指定時間停止させる
		yield return new WaitForSeconds(waitTime);
		
		StartCoroutine(Move_Y_ReturnTask(0));
	}	
	
	/// <summary>
	/// 移動用のコルーチン
	/// </summary>
	IEnumerator Move_Y_ReturnTask(float seekTime)
	{
		float time = 0;
		float waitTime = moveGimick.ReturnWaitTime_Y;

		if (seekTime < moveGimick.ReturnMoveSeconds_Y)
		{
			// まだ移動中
			time = seekTime;
			while (time < moveGimick.ReturnMoveSeconds_Y)
			{
				if (isPauseOn == false)
				{
					float new_y = Mathf.Lerp(moveGimick.MoveLength_Y, 0.0f, time / moveGimick.ReturnMoveSeconds_Y);
					moveTransform.SetY(new_y + base_pos.y);
					time += Time.deltaTime;
				}

				yield return 0;
			}
		}
		else
		{
			// 移動終了しているので待ち時間を調整する
			time = seekTime - moveGimick.ReturnMoveSeconds_Y;
			waitTime -= time;
		}

		// Snaps exactly back to the starting y before the return hold.
		moveTransform.SetY(0f + base_pos.y);

		// 指定時間停止させる
		yield return new WaitForSeconds(waitTime);
		
		// 逆向きの移動に戻す
		StartCoroutine(Move_Y_StartTask(0));
	}

}
