/*
 * Drives a door's Animator only through named bool parameters and triggers. Each public method
 * sets the flag combination for one stage of the bonus door: open, fail, half-close, shake, retry,
 * end or re-challenge. Reset clears every bool but leaves the two triggers alone. The Animator is
 * cached in Awake, so the methods depend on that having run.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class BonusDoorController : MonoBehaviour
{
	private const string IsMove = "IsMove";
	private const string IsOpen = "IsOpen";
	private const string IsClose = "IsClose";
	/// <summary>
	/// The constant's name differs from the Animator parameter string it sets, so match it to the
	/// controller by the string value.
	/// </summary>
	private const string IsShake = "IsGatya";
	private const string IsRetry = "IsRetry";
	private const string IsEnd = "IsEnd";
	private const string IsRepush = "IsRepush";
	private const string IsRetry2 = "IsRetry2";
	private const string IsReClose = "IsReClose";
	private const string ToOpen = "ToOpen";

	Animator animator;

	void Awake ()
	{
		animator = GetComponent<Animator>();
	}

	/// <summary>
	/// Only the bools are cleared; the Restart and ToOpen triggers are untouched.
	/// </summary>
	public void Reset () {
		animator.SetBool(IsMove, false);
		animator.SetBool(IsOpen, false);
		animator.SetBool(IsClose, false);
		animator.SetBool(IsShake, false);
		animator.SetBool(IsRetry, false);
		animator.SetBool(IsEnd, false);
		animator.SetBool(IsRepush, false);
		animator.SetBool(IsRetry2, false);
		animator.SetBool(IsReClose, false);
	}


	public void BonusStart () {
		animator.SetBool(IsOpen, true);
		animator.SetBool(IsMove, true);
		animator.SetBool(IsClose, false);
	}


	//見た目は半開
	public void BonusFailed () {
		animator.SetBool(IsMove, false);
		animator.SetBool(IsOpen, false);
		animator.SetBool(IsClose, true);
	}

	public void Restart () {
		// This trigger name is passed as a literal, not through one of the constants above.
		animator.SetTrigger("Restart");
	}

	//見た目は半開
	public void StartClosing () {
		animator.SetBool(IsMove, false);
		animator.SetBool(IsOpen, false);
		animator.SetBool(IsRetry, false);
		animator.SetBool(IsRetry2, false);
		animator.SetBool(IsClose, true);
	}


	public void StartShake () {
		animator.SetBool(IsClose, false);
		animator.SetBool(IsShake, true);
	}

	public void ReOpen () {
		animator.SetBool(IsClose, false);
		animator.SetBool(IsShake, false);
		animator.SetBool(IsRetry, true);
	}

	public void BonusEnd () {
		animator.SetBool(IsShake, false);
		animator.SetBool(IsEnd, true);
		animator.SetBool(IsRepush, false);
	}

	/// <summary>
	/// Differs from BonusEnd only in raising IsRepush, so the Animator can tell a real end from a
	/// dummy one.
	/// </summary>
	public void DummyClose () {
		animator.SetBool(IsShake, false);
		animator.SetBool(IsEnd, true);
		animator.SetBool(IsRepush, true);
	}

	public void ReChallengeBonus () {
		animator.SetBool(IsRepush, true);
		animator.SetBool(IsEnd, false);
	}

	/// <summary>
	/// Also clears IsClose and IsEnd so the door can leave the closed and end states set by earlier
	/// stages.
	/// </summary>
	public void ReChallengeSuccess () {
		animator.SetBool(IsRepush, false);
		animator.SetBool(IsRetry2, true);
		animator.SetBool(IsEnd, false);
		animator.SetBool(IsClose, false);
	}

	public void ReChallengeFailed () {
		animator.SetBool(IsRepush, false);
		animator.SetBool(IsReClose, true);
	}

	public void Open() {
		animator.SetTrigger(ToOpen);
	}
}
