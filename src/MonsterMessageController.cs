/*
 * A message bubble that plays a sound tagged in its text, sizes its base to the text length, and
 * plays show and hide animations. It tracks completion through the animator state checker's finish
 * callback, and each show or hide call assigns over that callback.
 */
using System;
using System.Collections;
using UnityEngine;

public class MonsterMessageController : MonoBehaviour
{
	[SerializeField]
	protected tk2dTextMesh message;

	[SerializeField]
	protected tk2dSlicedSprite messageBase;

	[SerializeField]
	protected int FontSize = 40;

	protected AnimationPlayer animationPlayer;

	protected AnimatorStateChecker stateChecker;

	private bool isRunningAnimationStopTask;

	private Action onFinishedAnimationEvent;

	public bool IsRunningAnimationStopTask
	{
		get
		{
			return this.isRunningAnimationStopTask;
		}
	}

	private void Awake()
	{
		this.animationPlayer = base.gameObject.GetComponent<AnimationPlayer>();
		this.stateChecker = base.gameObject.GetComponent<AnimatorStateChecker>();
	}

	public void SetMessage(string text)
	{
		string shownText = string.Copy(text);
		// The voice tag is taken out of shownText by reference; a numeric value is played as a
		// sound effect ID, and anything else is ignored.
		string metaCommand = MetaCommandHelper.GetMetaCommand(ref shownText, "voice", "tag", true, string.Empty);
		int seID;
		if (int.TryParse(metaCommand, out seID))
		{
			AbstractManager<SoundManager>.GetInstance().PlaySE(seID);
		}
		this.message.text = shownText;
		float charCount = (float)shownText.Length;
		// Width is one font size per character plus two more as padding, e.g. 5 characters at 40
		// give 280; the height is unchanged.
		this.messageBase.dimensions = new Vector2(charCount * (float)this.FontSize + (float)(this.FontSize * 2), this.messageBase.dimensions.y);
		this.stateChecker.OnFinishedEvent = new Action(this.OnFinishedShowEvent);
		this.animationPlayer.RePlay(0);
	}

	private void OnFinishedShowEvent()
	{
		this.isRunningAnimationStopTask = false;
	}

	public void HideAnimation(Action finisedEvent)
	{
		this.onFinishedAnimationEvent = finisedEvent;
		this.stateChecker.OnFinishedEvent = new Action(this.OnFinishedHideEvent);
		this.animationPlayer.RePlay(1);
	}

	private void OnFinishedHideEvent()
	{
		this.isRunningAnimationStopTask = false;
		if (this.onFinishedAnimationEvent != null)
		{
			this.onFinishedAnimationEvent();
		}
		// Cleared after invoking, so a later finish does not run the same callback again.
		this.onFinishedAnimationEvent = null;
	}

	public void StartAnimationStopTask(float seconds)
	{
		this.isRunningAnimationStopTask = true;
	}

	/// <summary>
	/// Coroutine form: waits the given seconds, clears the flag and stops the animation player.
	/// </summary>
	private IEnumerator AnimationStopTask(float seconds)
	{
		this.isRunningAnimationStopTask = true;
		yield return new WaitForSeconds(seconds);
		this.isRunningAnimationStopTask = false;
		this.animationPlayer.Stop();
		yield break;
	}

	public void Stop()
	{
		this.animationPlayer.Stop();
	}
}
