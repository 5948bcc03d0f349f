/*
 * Moves a car gimmick between landing points. After CarEndurance ball hits it picks a random other
 * point, shows the explosion effect, and faces the car by the target point's direction. It then
 * spins the car while a DamageTrailer simulates the jump. isMoving blocks new jumps until the
 * trailer's finish callback clears it and restores the hit counter. pointIndex names the point the
 * car sits on or is heading to.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EDFCarController : GimmickBaseController
{
    EDFCarModel edfCarModel = null;

    // 車の緊急脱出用の「踏まれる点」のリストから.
    //　点を移動する時に次に行くインデックスを入れておく用リスト.
    List<int> searchPointIndices = new List<int>();

    // ジャンプした時に自滅する為に.
    DamageTrailer trailer = null;
    // 移動する.
    int pointIndex = 0;
    // 移動中か.
    bool isMoving = false;
    // 残り踏まれ数.
    int remainingCount;
    // 動く点.
    Transform moveTransform = null;


    protected override void Awake()
    {
        base.Awake();

        edfCarModel = gimmickModel as EDFCarModel;

        trailer = GetComponent<DamageTrailer>();

        moveTransform = edfCarModel.MoveParent.transform;

        // 初期位置に.
        moveTransform.position = edfCarModel.CarPoints[0].transform.position;

        remainingCount = edfCarModel.CarEndurance;

        // 爆発エフェクトを非表示に.
        edfCarModel.EffectParent.SetActive(false);
    }

    protected override void OnCollisionBall(BallController ballController)
    {
        if (0 < remainingCount)
        {
            --remainingCount;

            // While a jump runs, the counter is already zero, so further hits skip this block
            // until the finish callback restores it.
            if (remainingCount <= 0 && isMoving == false)
            {
                // The trailer flies from the point the car currently occupies to the one chosen
                // below.
                trailer.SourcePosition = edfCarModel.CarPoints[pointIndex].gameObject;

                // 周りを探す点のインデックスをクリア.
                searchPointIndices.Clear();
                for (int i = 0, count = edfCarModel.CarPoints.Length; i < count; ++i)
                {
                    if (i == pointIndex)
                        continue;   // 今自分が居る点はスルー.

                    searchPointIndices.Add(i);
                }

                // With a single landing point there is no other candidate; the car stays put and
                // the counter remains at zero.
                if (0 < searchPointIndices.Count)
                {
                    // ランダムに別の点へ.
                    int pIdx = Random.Range(0, searchPointIndices.Count);
                    int nextIdx = searchPointIndices[pIdx];

                    trailer.TargetPosition = edfCarModel.CarPoints[nextIdx].gameObject;

                    pointIndex = nextIdx;
                    isMoving = true;
                    // 爆発エフェクトを表示する.
                    edfCarModel.EffectParent.SetActive(true);

                    // 少し待ってからジャンプさせる.
                    StartCoroutine(WaitJumpTask());
                }
            }
        }

        // The base handling runs for every hit, whether or not a jump started.
        base.OnCollisionBall(ballController);
    }

    /// <summary>
    /// pointIndex already holds the target here. The car is faced by that point's direction, the
    /// roll starts at once, and the trailer simulation begins 0.2 seconds later.
    /// </summary>
    IEnumerator WaitJumpTask()
    {
        // 表示向きを戻して.
        if (edfCarModel.CarPoints[pointIndex].Direction == EDFCarPoint.eCarDirection.Right)
        {
            // A Right-facing point mirrors the car on x.
            edfCarModel.MoveParent.transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            edfCarModel.MoveParent.transform.localScale = new Vector3(1, 1, 1);
        }

        // 空中移動処理開始
        StartCoroutine(RollTask(trailer.Duration, edfCarModel.RollCount));
        yield return new WaitForSeconds(0.2f);
        trailer.StartSimulate();    // シミュレートを開始する.タイマーが入っているので、長さに反映されるのは半テンポ

        // 車が飛び終わったら
        trailer.OnFinishedSimulateEvent = () =>
        {
            // 移動終了.
            isMoving = false;

            // 残り踏み回数を戻して.
            remainingCount = edfCarModel.CarEndurance;
        };

    }

    // 空中移動処理.
    IEnumerator RollTask(float duration, int rollCount = 8)
    {
        // Turns rollCount full rotations on z over duration seconds; with duration 1 and 8 rolls,
        // the car is at 1440 degrees halfway. Mathf.Lerp clamps r, so an overshooting last frame
        // stays at 360 * rollCount.
        float time = duration;
        float elapsedTime = 0f;

        while (elapsedTime < time)
        {
            elapsedTime += Time.deltaTime;

            float r = elapsedTime / time;

            float z = Mathf.Lerp(0, 360f * rollCount, r);

            moveTransform.localRotation = Quaternion.Euler(0, 0, z);

            yield return 0;
        }
    }
}
