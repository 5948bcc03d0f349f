/*
 * Shows a seven-day login bonus calendar for the current login count. Awake collects the day items
 * from the upper list and then the lower list into one ordered list. Show fills that list with the
 * current seven-day block and marks past days. ExecShowTask, which needs Show to have run first,
 * stamps today and shows the reward dialog. Once that dialog is confirmed, the next day is marked,
 * moving to the next block if needed, before the next button appears. Pressing next raises
 * OnFinishedShowEvent.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class LoginBonusCalendarController : UIViewController
{
	private const float WaitShowDialogTime = 0.5f;
	private const float WaitStampEventTime = 1.0f;
	private const float WaitHideDialogTime = 0.5f;
	private const float WaitNextDayEventTime = 0.5f;
	private const int ShowDays = 7;

	[SerializeField]
	private tk2dTextMesh continuityLoginCount;
	[SerializeField]
	private UISubViewPrefabList upperScheduler;
	[SerializeField]
	private UISubViewPrefabList lowerScheduler;
	[SerializeField]
	private AnimationPlayer animationPlayer;
	[SerializeField]
	private AnimatorStateChecker stateChecker;
	[SerializeField]
	private tk2dButtonPhysics2D nextButton;

	/// <summary>
	/// Upper items come first, then lower, so index 0 is the block's first day. At least seven
	/// items are needed.
	/// </summary>
	private List<LoginBonusItemController> loginItems = new List<LoginBonusItemController>();
	private int loginCount = 1;
	private string loginBnousMessage = string.Empty;

	public Action OnFinishedShowEvent;

	protected override void Awake()
	{
		base.Awake();
		foreach (GameObject obj in this.upperScheduler.InstanceList) {
			this.loginItems.Add(obj.GetComponent<LoginBonusItemController>());
		}
		foreach (GameObject obj in this.lowerScheduler.InstanceList) {
			this.loginItems.Add(obj.GetComponent<LoginBonusItemController>());
		}
	}
	
	private void OnEnable()
	{
		this.nextButton.ButtonPressedEvent += this.OnPressedNext;
	}
	
	protected override void OnDisable()
	{
		this.nextButton.ButtonPressedEvent -= this.OnPressedNext;
		base.OnDisable();
	}

	public override void Show(UIViewController.FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);
		this.nextButton.gameObject.SetActive(false);
		AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE_PM_004, false);
		this.loginCount = AbstractManager<PlayerManager>.GetInstance().PlayerModel.LatestLoginCount;
		this.continuityLoginCount.text = string.Format(LocalizedTextManager.GetLocalizedText("LOGIN_COUNT"), this.loginCount);
		
		// Finds the first day of the seven-day block that contains loginCount. For a count of 10,
		// (10 - 1) % 7 = 2, so the block starts at day 8 and covers days 8 to 14. The arithmetic
		// assumes a count of at least 1.
		int startDay = this.loginCount - ((this.loginCount - 1) % LoginBonusCalendarController.ShowDays);
		this.InitializeLoginItems(startDay, this.loginCount);
		this.ShowFinish();
	}

	public void ExecShowTask(LoginBonusModel m)
	{
		this.loginBnousMessage = m.GetItemDescription();
		StartCoroutine(this.ShowTask());
	}
	
	private void InitializeLoginItems(int startDay, int currentLoginCount)
	{
		for (int i = 0; i < LoginBonusCalendarController.ShowDays; i ++) {
			int day = startDay + i;
			this.loginItems[i].SetItem(day);
			// Days before today show as received, so for a count of 10, days 8 and 9 do.
			this.loginItems[i].SetGetedIconVisible(day < currentLoginCount);
		}
	}
	
	private IEnumerator ShowTask()
	{
		yield return new WaitForSeconds(LoginBonusCalendarController.WaitShowDialogTime);
		// Today's slot in the block: a count of 10 gives index 2, and day 8 + 2 = 10.
		int currentDayIndex = (this.loginCount - 1) % LoginBonusCalendarController.ShowDays;
		this.loginItems[currentDayIndex].ShowStamp();
		yield return new WaitForSeconds(LoginBonusCalendarController.WaitStampEventTime);
		DialogBuilder builder = new DialogBuilder();
		builder.SetMessage(string.Format(LocalizedTextManager.GetLocalizedText("LOGIN_BONUS_ITEM"), this.loginBnousMessage));
		builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), () => {
			this.OnCloseLoginBonusDialog();
		});
		AbstractManager<DialogManager>.GetInstance().ShowDialog(builder);
	}
	
	private void OnCloseLoginBonusDialog()
	{
		StartCoroutine(this.ShowNextDayTask());
	}
	
	private IEnumerator ShowNextDayTask()
	{
		// When today is the block's last day, as with a count of 14, the calendar moves to the
		// block starting at day 15. Every day there is at or after loginCount, so no received
		// icons show.
		if ((this.loginCount % LoginBonusCalendarController.ShowDays) == 0) {
			this.InitializeLoginItems(this.loginCount + 1, this.loginCount);
		}
		yield return new WaitForSeconds(LoginBonusCalendarController.WaitHideDialogTime);
		// Tomorrow's slot: a count of 10 gives 3 (day 11), and 14 gives 0 (day 15 in the new
		// block).
		int nextDayIndex = (this.loginCount) % LoginBonusCalendarController.ShowDays;
		this.loginItems[nextDayIndex].SetNextDayVisible(true);
		yield return new WaitForSeconds(1.0f);
		// Show hides the next button, and it appears only here at the end, so OnFinishedShowEvent
		// cannot fire before the sequence completes.
		this.nextButton.gameObject.SetActive(true);
	}

	private void OnPressedNext(tk2dButtonPhysics2D button)
	{
		this.NotifyFinishedEvent();
	}

	private void NotifyFinishedEvent()
	{
		if (this.OnFinishedShowEvent != null) {
			this.OnFinishedShowEvent();
		}
	}
	
	public override void Hide(UIViewController.FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent, hashTag);
		// HideFinish waits until the state checker reports that the hide animation has finished.
		this.animationPlayer.Play(1);
		this.stateChecker.OnFinishedEvent = this.HideFinish;
	}
}
