/*
 * Drives the exp and magnification labels and popups of a training result screen. Each Play method
 * activates its popup object, sets its text and starts its AnimationPlayer. The
 * AnimatorStateChecker finish callbacks wired in Awake invoke the matching public Action, if set,
 * and then hide the popup again. The normal and super magnification popups exclude each other:
 * starting one stops and hides the other.
 */
using UnityEngine;
using System;

public class TrainingExpTextManager : MonoBehaviour {
	[SerializeField]
	private GameObject plusExp;
	[SerializeField]
	private GameObject plusMagnification;
	[SerializeField]
	private tk2dTextMesh plusMagnificationCount;
	[SerializeField]
	private GameObject plusMagnificationSuper;
	[SerializeField]
	private tk2dTextMesh plusMagnificationSuperCount;
	[SerializeField]
	private tk2dTextMesh totalExpText;
	[SerializeField]
	private tk2dTextMesh lastExpText;
	[SerializeField]
	private tk2dTextMesh totalMagnificationText;
	[SerializeField]
	private Animation totalMagnificationAnim;

	public bool IsPlayingPlusExpAnim {
		get {
			return plusExp.animation.isPlaying;
		}
	}

	/// <summary>
	/// True while either magnification popup's legacy Animation is playing.
	/// </summary>
	public bool IsPlayingPlusMagniAnim {
		get {
			return plusMagnification.animation.isPlaying || plusMagnificationSuper.animation.isPlaying;
		}
	}

	public Action OnFinishedPlusExpAnimEvent = null;
	public Action OnFinishedPlusMagniAnimEvent = null;
	public Action OnFinishedPlusMagniSuperAnimEvent = null;

	void Awake() {
		plusExp.GetComponent<AnimatorStateChecker>().OnFinishedEvent = OnFinishedPlusExp;
		plusMagnification.GetComponent<AnimatorStateChecker>().OnFinishedEvent = OnFinishedPlusMagnification;
		plusMagnificationSuper.GetComponent<AnimatorStateChecker>().OnFinishedEvent = OnFinishedPlusMagnificationSuper;
	}

	public void SetTotalExp( int exp ) {
		totalExpText.text = exp.ToString();
	}

	public void SetLastExpText( int exp ) {
		lastExpText.text = exp.ToString();
	}

	public void SetTotalMagnification( float magnification ) {
		// Shows one decimal place, so 1.5 stays 1.5 and 2 shows as 2.0.
		totalMagnificationText.text = magnification.ToString( "0.0" );
	}

	public void PlayTotalMagnificationAnim() {
		totalMagnificationAnim.Play();
	}

	public void PlayPlusExp( int exp ) {
		if( !plusExp.activeSelf ) {
			plusExp.SetActive( true );
		}

		plusExp.GetComponentInChildren<tk2dTextMesh>().text = "+" + exp.ToString();
		plusExp.GetComponent<AnimationPlayer>().Play(0);
	}

	public void PlayPlusMagnification( float magnification ) {
		if( !plusMagnification.activeSelf ) {
			plusMagnification.SetActive( true );
		}
		
		// The super popup is stopped and hidden before this one plays, so only one magnification
		// popup is visible at a time.
		plusMagnificationSuper.animation.Stop();
		plusMagnificationSuper.SetActive( false );
		plusMagnificationCount.text = magnification.ToString("0.0");
		plusMagnification.GetComponent<AnimationPlayer>().Play(0);
	}

	public void PlayPlusMagnificationSuper( float magnification ) {
		if( !plusMagnificationSuper.activeSelf ) {
			plusMagnificationSuper.SetActive( true );
		}
		
		plusMagnification.animation.Stop();
		plusMagnification.SetActive( false );
		plusMagnificationSuperCount.text = magnification.ToString("0.0");
		plusMagnificationSuper.GetComponent<AnimationPlayer>().Play(0);
	}

	void OnFinishedPlusExp() {
		// The listener runs before the popup is deactivated, so if it starts this popup again the
		// object is hidden straight afterwards.
		if( OnFinishedPlusExpAnimEvent != null) {
			OnFinishedPlusExpAnimEvent();
		}

		plusExp.SetActive( false );
	}

	void OnFinishedPlusMagnification() {
		if (OnFinishedPlusMagniAnimEvent != null) {
			OnFinishedPlusMagniAnimEvent();
		}
		
		plusMagnification.SetActive( false );
	}

	void OnFinishedPlusMagnificationSuper() {
		if (OnFinishedPlusMagniSuperAnimEvent != null) {
			OnFinishedPlusMagniSuperAnimEvent();
		}
		
		plusMagnificationSuper.SetActive( false );
	}
}
