/*
 * One pooled charge effect. SetSourceAndTarget aims its trailer, and Show activates it and stores
 * a callback. An animator trigger event runs that callback, and when the animation finishes the
 * object releases itself to the effect factory one frame later.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(DamageTrailer))]
[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(AnimatorStateChecker))]
public class PowerChargerController : MonoBehaviour {

	private System.Action OnFinishEvent;

	private AnimatorStateChecker stateChecker;
	private DamageTrailer trailer;
	// Use this for initialization
	void Awake () 
	{
		stateChecker = GetComponent<AnimatorStateChecker>();
		trailer = GetComponent<DamageTrailer>();
		stateChecker.OnFinishedEvent = OnFinishedAnimation;
		stateChecker.OnTriggerEvent = OnTriggerAttack;
	}
	
	public void SetSourceAndTarget(GameObject src , GameObject target)
	{
		trailer.SourcePosition = src;
		trailer.TargetPosition = target;
	}
	
	public void Show(System.Action finishedEvent)
	{
		gameObject.SetActive(true);
		OnFinishEvent = finishedEvent;
	}

	private void OnTriggerAttack(string tag)
	{
		// The stored callback fires on the animation trigger, not when the animation finishes. A
		// null callback is skipped.
		if(OnFinishEvent != null)
		{
			OnFinishEvent();
		}
	}

	private void OnFinishedAnimation()
	{
		StartCoroutine(WaitTask());
	}

	private System.Collections.IEnumerator WaitTask()
	{
		yield return 0;
		AbstractFactory<EffectFactory>.GetInstance().ReleaseConvertPower(gameObject);			
	}
}
