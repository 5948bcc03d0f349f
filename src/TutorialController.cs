/*
 * Drives the in-game tutorial overlay: message boxes, arrows, masks and the present-box panel.
 * GetSequenceMessage turns a tutorial step into a list of localized texts, each paired with an
 * optional action that shows an arrow or mask as that text begins. ShowLowerText or ShowUpperText
 * opens the panel and plays its animation, then WaitTouchTask types each text out, waits for a tap
 * and finally hides the arrows and the panel. The isShow flag makes a second sequence wait until
 * the running one ends, and other code queries or toggles the masks through the public methods.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialController : MonoBehaviour
{
	[SerializeField] private GameObject rootObject;
	[SerializeField] private GameObject messageRoot;
	[SerializeField] private AnimationPlayer		animationPlayer;
	[SerializeField] private tk2dTextMesh			descriptionText;
	[SerializeField] private GameObject chuckerArrow;
	[SerializeField] private GameObject skillArrows;
	[SerializeField] private GameObject enemyTurnArrows;
	[SerializeField] private GameObject commonArrow;
	[SerializeField] private GameObject PresentBoxDescription;
	[SerializeField] private GameObject graveArrow;
	[SerializeField] private GameObject leftMask;
	[SerializeField] private GameObject rightMask;
	[SerializeField] private GameObject skillMask;
	[SerializeField] private GameObject attackerArrow;
	[SerializeField] private GameObject helperBall;
	[SerializeField] private GameObject helperMask;

	[SerializeField] private GameObject[] feverKeyArrows;

	/// <summary>
	/// True while a WaitTouchTask runs; OnDisable clears it so that a panel disabled mid-sequence
	/// does not leave later sequences waiting forever.
	/// </summary>
	private bool isShow = false;
	public bool IsShow
	{ get { return isShow; } }

	private void Awake()
	{
		// Hides every element at startup so the overlay stays invisible until a sequence is shown.
		Disable();
	}

	void OnDisable()
	{
		isShow = false;
	}

	/// <summary>
	/// Full reset: on top of DisableIgnoreMask it also hides the left, right and skill masks and
	/// the present-box description.
	/// </summary>
	private void Disable()
	{
		DisableIgnoreMask();
		rootObject.SetActive(false);
		leftMask.SetActive(false);
		rightMask.SetActive(false);
		skillMask.SetActive(false);
		PresentBoxDescription.SetActive(false);
		helperMask.SetActive(false);
		helperBall.SetActive(false);
	}

	/// <summary>
	/// Run at the end of every sequence; it hides the arrows and helper objects but leaves the
	/// left, right and skill masks and the present-box description as they are, so those persist
	/// into later steps until DisableMask or DisablePresentBox is called.
	/// </summary>
	private void DisableIgnoreMask()
	{
		messageRoot.SetActive(false);
		chuckerArrow.SetActive(false);
		skillArrows.SetActive(false);
		enemyTurnArrows.SetActive(false);
		commonArrow.SetActive(false);
		graveArrow.SetActive(false);
		attackerArrow.SetActive(false);
		helperMask.SetActive(false);
		helperBall.SetActive(false);
		foreach(var g in feverKeyArrows)
		{
			g.SetActive(false);
		}
	}
	
	/// <summary>
	/// Each AddText pairs a localized text key with an action that WaitTouchTask runs just before
	/// that text starts typing, and null means no action. For Phase5 the first text shows alone and
	/// the left mask appears as the second begins. Steps not listed return an empty sequence, which
	/// shows no text and just closes the panel after the delays.
	/// </summary>
	public SequenceMessageModelExMaster GetSequenceMessage(TutorialManager.eGameTutorialStep phase)
	{
		SequenceMessageModelExMaster msgs = new SequenceMessageModelExMaster();

		switch (phase)
		{
		case TutorialManager.eGameTutorialStep.Phase5:
			msgs.AddText(LocalizedTextManager.GetLocalizedText("TUTO_GAME_MSG_5_1"), null);
			msgs.AddText(LocalizedTextManager.GetLocalizedText("TUTO_GAME_MSG_5_2"), EnableLeftMask);
			break;

		case TutorialManager.eGameTutorialStep.PresentBox:
			msgs.AddText(LocalizedTextManager.GetLocalizedText("TUTO_GAME_MSG_7_1"), EnablePresentBox);
			msgs.AddText(LocalizedTextManager.GetLocalizedText("TUTO_GAME_MSG_7_2"), EnablePresentBox);
			msgs.AddText(LocalizedTextManager.GetLocalizedText("TUTO_GAME_MSG_7_3"), DisablePresentBox);
			break;

		case TutorialManager.eGameTutorialStep.EnemyTurn:
			msgs.AddText(LocalizedTextManager.GetLocalizedText("TUTO_GAME_MSG_7_4"), SetEnemyTurnArrowsEnable);
			break;

		case TutorialManager.eGameTutorialStep.Damaged:
			msgs.AddText(LocalizedTextManager.GetLocalizedText("TUTO_GAME_MSG_8_1"), null);
			msgs.AddText(LocalizedTextManager.GetLocalizedText("TUTO_GAME_MSG_8_2"), null);
			break;

			
		case TutorialManager.eGameTutorialStep.GraveStone:
			msgs.AddText(LocalizedTextManager.GetLocalizedText("TUTO_GAME_MSG_10_1"), null);
			msgs.AddText(LocalizedTextManager.GetLocalizedText("TUTO_GAME_MSG_10_2"), EnableGraveArrow);
			break;


		case TutorialManager.eGameTutorialStep.RightMask:
			// DisableMask runs here while the sequence is being built, not when its text appears,
			// so any mask is already gone before the message plays.
			DisableMask();
			msgs.AddText(LocalizedTextManager.GetLocalizedText("TUTO_LEFTMASK_AFTER"), EnableRightMask);
			break;

		case TutorialManager.eGameTutorialStep.BetweenTree:
			msgs.AddText(LocalizedTextManager.GetLocalizedText("TUTO_RIGHTMASK_AFTER_01"), DisableMask);
			msgs.AddText(LocalizedTextManager.GetLocalizedText("TUTO_RIGHTMASK_AFTER_02"), SetChuckerEnable);
			break;

			
			// skill.
		case TutorialManager.eGameTutorialStep.PreSkill:
			msgs.AddText(LocalizedTextManager.GetLocalizedText("TUTO_PRE_SKILL"), null);
			break;
			
		case TutorialManager.eGameTutorialStep.AfterSkill:
			msgs.AddText(LocalizedTextManager.GetLocalizedText("TUTO_AFTER_SKILL"), SetSkillArrowsEnable);
			break;
			
		case TutorialManager.eGameTutorialStep.ExecSkill:
			msgs.AddText(LocalizedTextManager.GetLocalizedText("TUTO_EXEC_SKILL_01"), null);
			break;			
			
		case TutorialManager.eGameTutorialStep.FeverChance:
			msgs.AddText(LocalizedTextManager.GetLocalizedText("TUTO_FEVER_CHANCE"), ShowFeverChangeKey);
			break;
			
		case TutorialManager.eGameTutorialStep.FeverSuccess:
			msgs.AddText(LocalizedTextManager.GetLocalizedText("TUTO_FEVER_SUCCESS"), null);
			break;
			
		case TutorialManager.eGameTutorialStep.FeverFailed:
			msgs.AddText(LocalizedTextManager.GetLocalizedText("TUTO_FEVER_FAILED"), null);
			break;
						
		case TutorialManager.eGameTutorialStep.AppendHelper:
			msgs.AddText(LocalizedTextManager.GetLocalizedText("TUTO_APPEND_HELPER"), null);
			break;
			
		case TutorialManager.eGameTutorialStep.HelperBall:
			msgs.AddText(LocalizedTextManager.GetLocalizedText("TUTO_ATTACK_HELPER"), ShowHelperBall);
			break;
			
		case TutorialManager.eGameTutorialStep.AppendHelperAfter:
			msgs.AddText(LocalizedTextManager.GetLocalizedText("TUTO_APPEND_HELPER_AFTER"), null);
			break;			
			
		case TutorialManager.eGameTutorialStep.Trade:
			msgs.AddText(LocalizedTextManager.GetLocalizedText("TUTO_TRADE"), null);
			break;
		
		case TutorialManager.eGameTutorialStep.TradeAfter:
			msgs.AddText(LocalizedTextManager.GetLocalizedText("TUTO_TRADE_AFTER_01"), null);
			msgs.AddText(LocalizedTextManager.GetLocalizedText("TUTO_TRADE_AFTER_02"), null);
			// The lambda shows the attacker arrow as this third text begins.
			msgs.AddText(LocalizedTextManager.GetLocalizedText("TUTO_EXEC_SKILL_02"), () => { attackerArrow.SetActive(true); });
			break;						
		}

		return msgs;
	}

	/// <summary>
	/// ShowLowerText and ShowUpperText differ only in the animation index passed to Play (0 and 1).
	/// Both are iterators and do nothing unless run with StartCoroutine or yielded from one.
	/// </summary>
	public IEnumerator ShowLowerText(SequenceMessageModelExMaster sequence)
	{
		rootObject.SetActive(true);
		messageRoot.SetActive(true);
		// Cleared so the previous sequence's last text does not appear while the panel animates
		// in.
		descriptionText.text = string.Empty;
		animationPlayer.Play(0);
		yield return StartCoroutine(WaitTouchTask(sequence));
	}

	public IEnumerator ShowUpperText(SequenceMessageModelExMaster sequence)
	{
		rootObject.SetActive(true);
		messageRoot.SetActive(true);
		descriptionText.text = string.Empty;
		animationPlayer.Play(1);
		yield return StartCoroutine(WaitTouchTask(sequence));
	}
		
	private IEnumerator WaitTouchTask(SequenceMessageModelExMaster s)
	{
		// Polls once per frame while another sequence owns the panel.
		while(isShow)
		{
			yield return 0;
		}
		
		isShow = true;
		// Gives the panel animation 1.5 seconds before the first character appears.
		yield return new WaitForSeconds(1.5f);
		
		for(int m = 0; m < s.Texts.Count; m++)
		{
			// "<br>" markers become newlines before typing, so each one counts as a single
			// character in Length.
			var message = s.Texts[m].Text.Replace("<br>", "\n");
			if(s.Texts[m].Handler != null)
			{
				// The action runs before typing starts, so its arrow or mask is visible while this
				// text is written.
				s.Texts[m].Handler();
			}
			
			// i runs from 0 to Length inclusive, so the last pass shows the full text, and each
			// step lasts at least 0.03 seconds; a 10-character text takes 11 steps, roughly 0.33
			// seconds.
			for(int i = 0; i <= message.Length; i++)
			{
				var msg = message.Substring(0, i);

				descriptionText.text = msg;
				
				for(float time = 0; time < 0.03f; time += Time.deltaTime)
				{
					if(Input.GetMouseButtonDown(0))
					{
						// A tap sets i to Length and shows the whole text; after the break the
						// outer loop's i++ makes i Length + 1, which ends typing at once.
						i = message.Length;
						descriptionText.text = message;
						break;
					}
					yield return 0;
				}
			}
			
			// Taps during this half second are ignored, since GetMouseButtonDown is only polled in
			// the loop below.
			yield return new WaitForSeconds(0.5f);
			
			while(true)
			{
				if(Input.GetMouseButtonDown(0))
				{
					break;
				}
				yield return 0;
			}
			// Moves past the frame of the dismissing tap, so the next text's typing loop does not
			// read the same press and skip straight to its end.
			yield return 0;
		}
		
		// isShow is cleared before the 0.2-second delay, so a waiting sequence may start before
		// the panel is hidden.
		isShow = false;
		DisableIgnoreMask();
		yield return new WaitForSeconds(0.2f);
		rootObject.SetActive(false);
	}

	private void SetChuckerEnable()
	{
		chuckerArrow.SetActive(true);
	}

	private void SetSkillArrowsEnable()
	{
		skillArrows.SetActive(true);
	}

	private void SetEnemyTurnArrowsEnable()
	{
		enemyTurnArrows.SetActive(true);
	}

	public void EnableLeftMask()
	{
		leftMask.SetActive(true);
	}

	public void EnableRightMask()
	{
		rightMask.SetActive(true);
	}

	/// <summary>
	/// Moves the shared arrow to the target's world position; it is not parented, so it does not
	/// follow the target afterwards.
	/// </summary>
	public void SetArrow(GameObject parent)
	{
		commonArrow.transform.position = parent.transform.position;
		commonArrow.SetActive(true);
	}

	private void DisableMask()
	{
		leftMask.SetActive(false);
		rightMask.SetActive(false);
		skillMask.SetActive(false);
	}
	
	private void EnablePresentBox()
	{
		PresentBoxDescription.SetActive(true);
	}
	
	private void DisablePresentBox()
	{
		PresentBoxDescription.SetActive(false);
	}
	
	private void EnableGraveArrow()
	{
		graveArrow.SetActive(true);
	}

	/// <summary>
	/// Uses activeSelf, the mask's own flag, whereas LeftEnabled and RightEnabled use
	/// activeInHierarchy, which also requires every parent to be active.
	/// </summary>
	public bool IsEnableSkillMask()
	{
		return skillMask.gameObject.activeSelf;
	}

	public void SetSkillMask(bool enable)
	{
		skillMask.gameObject.SetActive(enable);
	}

	/// <summary>
	/// Pairs the m-th object tagged KEY with the m-th arrow, so feverKeyArrows needs at least as
	/// many entries as there are tagged objects.
	/// </summary>
	private void ShowFeverChangeKey()
	{
		var backButtons = GameObject.FindGameObjectsWithTag("KEY");

		if(backButtons == null && backButtons.Length == 0)
		{
			return;
		}
		
		for(int m = 0; m < backButtons.Length; m++)
		{
			feverKeyArrows[m].transform.position = backButtons[m].transform.position;
			feverKeyArrows[m].SetActive(true);
		}
	}

	public void ShowHelperBall()
	{
		helperBall.SetActive(true);
	}

	public bool LeftEnabled()
	{
		return leftMask.activeInHierarchy;
	}

	public bool RightEnabled()
	{
		return rightMask.activeInHierarchy;
	}

	/// <summary>
	/// Shows the helper mask, waits a frame, has the team show its helper, waits another frame and
	/// then records the AppendHelper step as achieved.
	/// </summary>
	public IEnumerator ShowHelper(PlayerTeamController playerTeam)
	{
		helperMask.SetActive(true);
		yield return 0;
		playerTeam.ShowHelper();
		yield return 0;
		AbstractManager<TutorialManager>.GetInstance().AchieveGameTutorial(TutorialManager.eGameTutorialStep.AppendHelper);
	}
}
