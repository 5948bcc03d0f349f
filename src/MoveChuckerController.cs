/*
 * Slides a chucker's move object along x between 0 and MoveLength in a repeating cycle.
 * MoveStartTask moves out over MoveSeconds and waits WaitTime, then starts MoveReturnTask.
 * MoveReturnTask moves back and waits, then starts MoveStartTask again. A SeekTimeScript on the
 * object can start the cycle partway through. Both movement loops hold still while isPauseOn is
 * set.
 */
using UnityEngine;
using System.Collections;

public class MoveChuckerController : GimmickBaseController
{
    MoveChuckerModel moveChucker;

    ChuckerController chuckerController;


	private void Awake()
	{
	}

	// Use this for initialization
	protected void Start()
    {
        moveChucker = gameObject.GetComponent<MoveChuckerModel>();
        chuckerController = gameObject.GetComponent<ChuckerController>();
        chuckerController.ResetChuckerEffectPosition(moveChucker.MoveObject);

        var seekTime = gameObject.GetComponent<SeekTimeScript>();
        if(seekTime != null)
        {
            // Only the first seek value is used. A seek inside the outward half (move plus wait)
            // starts there; otherwise that half's length is subtracted. E.g. MoveSeconds 5,
            // WaitTime 2 and seek 9 start the return half 2 seconds in.
            var time = seekTime.SeekTime[0];
            if(time < moveChucker.MoveSeconds + moveChucker.WaitTime)
            {//go
                StartCoroutine(MoveStartTask(time));
            }
            else
            {//back
                time -= (moveChucker.MoveSeconds + moveChucker.WaitTime);
                StartCoroutine(MoveReturnTask(time));
            }
            return;
        }
        StartCoroutine(MoveStartTask(0f));
    }

    IEnumerator MoveStartTask(float seekTime)
    {
        float time = 0f;
        float wait = moveChucker.WaitTime;
        Transform moveTransform = moveChucker.MoveObject.transform;
        // A seek past the move phase jumps to the end position and shortens the wait; seek 6 with
        // MoveSeconds 5 and WaitTime 2 waits 1 second.
        if(seekTime < moveChucker.MoveSeconds)
        {
            time = seekTime;
            while(time < moveChucker.MoveSeconds)
            {
                while (isPauseOn)
                {
                    yield return null;
                }

                // x is set absolutely from elapsed time each frame, so the object's starting x is
                // ignored. Pausing stops time from advancing, so motion resumes where it left off.
                float x = Mathf.Lerp(0f, moveChucker.MoveLength, time / moveChucker.MoveSeconds);
                moveTransform.SetX(x);

                time += Time.deltaTime;
                yield return 0;
            }
        }
        else
        {
            time = seekTime - moveChucker.MoveSeconds;
            wait -= time;
        }

        // Snaps to the exact end because the loop exits before time / MoveSeconds reaches 1.
        moveTransform.SetX(moveChucker.MoveLength);

        yield return new WaitForSeconds(wait);

        StartCoroutine(MoveReturnTask(0f));
    }

    IEnumerator MoveReturnTask(float seekTime)
    {
        float time = 0f;
        float wait = moveChucker.WaitTime;
        Transform moveTransform = moveChucker.MoveObject.transform;
        if(seekTime < moveChucker.MoveSeconds)
        {
            time = seekTime;
            while(time < moveChucker.MoveSeconds)
            {
                while (isPauseOn)
                {
                    yield return null;
                }

                float x = Mathf.Lerp(moveChucker.MoveLength, 0f, time / moveChucker.MoveSeconds);
                moveTransform.SetX(x);

                time += Time.deltaTime;
                yield return 0;
            }
        }
        else
        {
            time = seekTime - moveChucker.MoveSeconds;
            wait -= time;
        }

        moveTransform.SetX(0f);

        yield return new WaitForSeconds(wait);

        // Each half starts the other as a new coroutine, so the cycle keeps repeating.
        StartCoroutine(MoveStartTask(0));
    }
}
