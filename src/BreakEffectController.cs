/*
 * Hands a finished break effect back to its owner. On every enable it rehooks the animator-state
 * finish callback, and when the animation ends it passes its own GameObject to ReleaseEvent, if a
 * handler is set.
 */
using UnityEngine;

[RequireComponent(typeof(AnimatorStateChecker))]
public class BreakEffectController : MonoBehaviour
{
	private GameObject instance;
	private AnimatorStateChecker stateChecker;

	public System.Action<GameObject> ReleaseEvent;
	// Use this for initialization

	void OnEnable()
	{
		if(stateChecker == null)
		{
			stateChecker = gameObject.GetComponent<AnimatorStateChecker>();
		}

		stateChecker.OnFinishedEvent = OnFinishEffect;
	}

	private void OnFinishEffect()
	{
		if(ReleaseEvent != null)
		{
			ReleaseEvent(gameObject);
		}
	}
}
