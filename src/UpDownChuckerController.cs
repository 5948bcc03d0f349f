/*
 * Steps a chucker vertically over half a second, down if IsDown and otherwise up. Every MoveCount
 * hits it moves one step from its current position; after the last step, the next trigger moves it
 * back by the full MoveLength. While a move runs, hits are not counted, but they are still
 * forwarded to the ChuckerController.
 */
using UnityEngine;
using System.Collections;

public class UpDownChuckerController : GimmickBaseController
{
	const float moveSeconds = 0.5f;

    UpDownChuckerModel chucker;
    ChuckerController chuckerController;

    int HitBallCount;
    int nowPoint;

    Vector2 base_pos;           //初期座標

    bool isMove;

    Transform obj_transform;

    protected void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    protected void Start()
    {
        base.Start();
        chucker = gameObject.GetComponent<UpDownChuckerModel>();
        chuckerController = gameObject.GetComponent<ChuckerController>();
        chuckerController.ResetChuckerEffectPosition(chucker.gameObject);

        obj_transform = chucker.gameObject.transform;

        nowPoint = 0;
        // This lowers the model's own StayPointCount by one. With 3, the chucker takes two steps
        // of MoveLength / 2, and the third trigger brings it back by MoveLength.
        chucker.StayPointCount--;
        isMove = false;
    }

    protected override void OnCollisionBall(BallController ballController)
    {
        float getY = 0;

        if (isMove == false)
        {
            HitBallCount++;
            if (chucker.MoveCount <= HitBallCount)
            {
                nowPoint++;
                isMove = true;
                // Each move starts from the current local position, so steps accumulate.
                base_pos = obj_transform.localPosition;
                if (chucker.StayPointCount < nowPoint)
                {
                    nowPoint = 0;
                    StartCoroutine(MoveBack(chucker.MoveLength));
                }
                else
                {           
                    getY = chucker.MoveLength / chucker.StayPointCount;
                    StartCoroutine(Move(getY));
                }

                HitBallCount = 0;
            }
        }

        chuckerController.OnCollisionEvent(ballController.gameObject);
    }

    //GimmickBaseModelで設定したLengthだけ移動する
    IEnumerator Move(float length)
    {
        float move = 0;
        float time = 0;

        float y = 0;

        // The offset is recomputed from base_pos each frame. Lerp clamps at length once 0.5
        // seconds pass, which ends the loop with the position exact.
        while (move < length)
        {
            Vector2 pos = base_pos;

            y = Mathf.Lerp(0, length, time / moveSeconds);

            if (chucker.IsDown == true)
            {
                pos.y -= y;
            }
            else
            {
                pos.y += y;
            }

            obj_transform.localPosition = pos;

            time += Time.deltaTime;
            move = y;

            yield return 0;
        }
        // Clearing isMove lets hits count toward the next move again.
        isMove = false;
    }

    //元の場所へ戻る
    IEnumerator MoveBack(float length)
    {
        // Same as Move but in the opposite direction, covering the full MoveLength back to the
        // start.
        float move = 0;
        float time = 0;

        float y = 0;

        while (move < length)
        {
            Vector2 pos = base_pos;

            y = Mathf.Lerp(0, length, time / moveSeconds);

            if (chucker.IsDown == true)
            {
                pos.y += y;
            }
            else
            {
                pos.y -= y;
            }

            obj_transform.localPosition = pos;

            time += Time.deltaTime;
            move = y;
            yield return 0;
        }
        isMove = false;
    }
}
