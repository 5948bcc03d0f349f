/*
 * Coroutine that shows the result screen and counts experience up from zero. It hides the screen
 * once its animator state checker reports that it has finished.
 */
using UnityEngine;
using System.Collections;

public class StageResultController : MonoBehaviour
{
	public GameObject ResultScreenObject;
	public GameObject ResultExpTextObject;

	private DamageCounter resultExpCounter;

	public IEnumerator StartResult( int exp )
	{
		ResultScreenObject.SetActive( true );

		bool isWait = true;
		AnimatorStateChecker stateChecker = ResultScreenObject.GetComponent<AnimatorStateChecker>();
		stateChecker.OnFinishedEvent += () =>
		{
			isWait = false;
		};

		if( resultExpCounter == null )
		{
			resultExpCounter = ResultExpTextObject.GetComponent<DamageCounter>();
		}
		resultExpCounter.gameObject.SetActive( true );
		resultExpCounter.CounterStart( 0, exp );

		// Yields one frame at a time until the finished event clears the flag.
		while( isWait )
		{
			yield return 0;
		}

		ResultScreenObject.SetActive( false );
	}
}
