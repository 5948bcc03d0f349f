/*
 * Waits real seconds regardless of Time.timeScale, yielding each frame until realtimeSinceStartup
 * reaches the finish time.
 */
using UnityEngine;
using System.Collections;

public class WaitForSecondsIgnoreTimeScale : YieldInstruction
{
	public IEnumerator WaitForSeconds( float pauseTime )
	{
		float finishTime = Time.realtimeSinceStartup + pauseTime;
		
		while ( Time.realtimeSinceStartup < finishTime )
		{
			yield return 0;
		}
	}
}
