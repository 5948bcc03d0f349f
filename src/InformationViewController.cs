/*
 * Lists server notices in a scroll view split into two pages: general notices and failure reports,
 * switched by two buttons. Show stores its hashTag as the id of the notice to open and posts a
 * notice request. Success sorts the reply, and UpdateNotices rebuilds the pooled cells for the
 * current page, expanding and scrolling to the matching notice. Tapping a cell opens its URL, a
 * cell's open button toggles it, and its banner switches the main tab. An empty reply shows a
 * dialog that pops this view.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class InformationViewController : UIConnectionViewController
{
	/// <summary>
	/// These values are compared with NoticeMaster.Type. Only Failure is treated specially, as it
	/// decides which page a notice belongs to.
	/// </summary>
	public enum eInformationType
	{
		Notice = 1,
		Event = 2,
		Important = 3,
		Apology = 4,
		Failure = 5
	}

	private enum ePageType
	{
		EventInformation,
		FailureInformation
	}

	/// <summary>
	/// Starting value of defaultShowNoticeId until Show stores a hashTag.
	/// </summary>
	private const int IgnoreNoticeId = -1;

	[SerializeField]
	private GameObject noticeCellPrefab;
	[SerializeField]
	private UIScrollViewController scrollView;
	[SerializeField]
	private tk2dButtonPhysics2D informationButton;
	[SerializeField]
	private tk2dButtonPhysics2D errorButton;
	[SerializeField]
	private tk2dBaseSprite informationSprite;
	[SerializeField]
	private tk2dBaseSprite errorSprite;

	private GameObjectPool noticePool;
	private List<UIScrollCellController> cellList;
	private CellScheduler scheduler;
	private InformationViewController.ePageType pageType;
	private GetNoticeReceived getNoticeTemporary;
	private int defaultShowNoticeId = IgnoreNoticeId;

	protected override void Awake()
	{
		this.scheduler = base.gameObject.AddComponent<CellScheduler>();
		base.Awake();
	}
	
	protected override void Start()
	{
		// The pool starts with 4 cells. Cells are taken in UpdateNotices and returned there and in
		// Hide.
		this.noticePool = new GameObjectPool(this.noticeCellPrefab, 4, base.gameObject);
		this.cellList = new List<UIScrollCellController>();
		base.Start();
	}
	
	/// <summary>
	/// The tab buttons are subscribed only while enabled. The matching removal in OnDisable keeps
	/// handlers from being added twice across enable cycles.
	/// </summary>
	private void OnEnable()
	{
		this.informationButton.ButtonPressedEvent += this.OnPressedInformationButton;
		this.errorButton.ButtonPressedEvent += this.OnPressedErrorButton;
	}
	
	protected override void OnDisable()
	{
		base.OnDisable();
		this.informationButton.ButtonPressedEvent -= this.OnPressedInformationButton;
		this.errorButton.ButtonPressedEvent -= this.OnPressedErrorButton;
	}
	
	public override void Show(UIViewController.FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		// Stored before the request is sent, because UpdateNotices reads it when the reply
		// arrives.
		this.defaultShowNoticeId = hashTag;
		base.Show(finishedEvent, hashTag);
		this.Retry();
		// ShowFinish runs right after the request is sent, without waiting for the reply. The list
		// fills in later through Success.
		this.ShowFinish();
		this.scrollView.OnUpCellHandler = new Action<UIScrollCellController>(this.OnPressedNotice);
	}

	public override void Hide(UIViewController.FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		// Cells go back to the pool here. cellList and the scroll view are cleared by the next
		// Success or UpdateNotices.
		foreach (UIScrollCellController cell in this.cellList) {
			this.noticePool.ReleaseObject(cell.gameObject);
		}
		base.Hide(finishedEvent, hashTag);
		this.HideFinish();
	}
	
	private void OnPressedNotice(UIScrollCellController cell)
	{
		InformationCellController target = cell as InformationCellController;
		// Casting to UnityEngine.Object makes the null check use Unity's equality, which also
		// treats destroyed objects as null. Cells without a URL ignore taps.
		if ((UnityEngine.Object)target != null && !string.IsNullOrEmpty(target.Url)) {
			Application.OpenURL(target.Url);
		}
	}
	
	protected override void Retry()
	{
		GetNoticePost post = new GetNoticePost();
		post.OnReceivedResponseEvent = this.OnReceivedPostResult;
		base.WWWPost(post, post);
	}
	
	protected override void Success(WWWReceivedBaseModel received)
	{
		this.cellList.Clear();
		this.scrollView.RemoveAll();

		this.getNoticeTemporary = (received as GetNoticeReceived);
		if (this.getNoticeTemporary.Informations.Count == 0) {
			DialogBuilder builder = new DialogBuilder();
			builder.SetMessage(LocalizedTextManager.GetLocalizedText("NOT_EXISTS_INFORMATION"));
			builder.SetPositiveButton("OK", delegate {
				this.navigationController.Pop();
			});
			AbstractManager<DialogManager>.GetInstance().ShowDialog(builder);
			return;
		}
		// Every new reply starts on the general page, whichever page was showing before.
		this.pageType = InformationViewController.ePageType.EventInformation;
		this.getNoticeTemporary.Informations.Sort(new NoticeMasterCompare());
		this.UpdateNotices();
	}
	
	private void UpdateNotices()
	{
		foreach (UIScrollCellController cell in this.cellList) {
			this.noticePool.ReleaseObject(cell.gameObject);
		}
		this.cellList.Clear();
		this.scrollView.RemoveAll();
		// The selected page's button sprite is white and the other is gray.
		if (this.pageType == InformationViewController.ePageType.EventInformation) {
			this.informationSprite.color = Color.white;
			this.errorSprite.color = Color.gray;
		} else {
			this.informationSprite.color = Color.gray;
			this.errorSprite.color = Color.white;
		}
		AllOtherMasters otherMasters = AbstractManager<PlayerManager>.GetInstance().OtherMasters;
		int defaultCellIndex = 0;
		foreach (NoticeMaster notice in this.GetActiveNotice()) {
			// A CampaignTargetMastersId of 0 means the notice is not tied to a campaign. Any other
			// id shows the notice only while that campaign is enabled.
			if (notice.CampaignTargetMastersId != 0 && !otherMasters.CheckCampaignEnabled(notice.CampaignTargetMastersId)) {
				continue;
			}
			GameObject obj = this.noticePool.GetObject();
			InformationCellController cell = obj.GetComponent<InformationCellController>();
			// defaultCellIndex is a position among the shown cells, not in the reply, because
			// skipped notices never enter cellList.
			bool enableShowData = this.defaultShowNoticeId == notice.ID;
			if (enableShowData) {
				defaultCellIndex = this.cellList.Count;
			}
			cell.SetNotice(notice, enableShowData);
			cell.SetScrollView(this.scrollView);
			cell.OnPressedOpenButton = new Action<InformationCellController>(this.OnPressedToggleButton);
			cell.OnPressedBannerButton = new Action<int>(this.OnPressedBannerButton);
			this.scrollView.AddCell(cell);
			this.cellList.Add(cell);
		}
		this.scheduler.Scheduling(this.cellList);
		base.StartCoroutine(this.ShowObjects());
		// The scroll offset is the summed height of the cells above the default one. Heights of
		// 100 and 150 above it give y = 250. With no match the index stays 0 and y is 0.
		float y = 0;
		for (int i = 0; i < defaultCellIndex; i ++) {
			y += this.cellList[i].Size.y;
		}
		this.scrollView.ScrollPosition = new Vector2(0, y);
	}

	private NoticeMaster[] GetActiveNotice()
	{
		if (this.getNoticeTemporary == null) {
			return null;
		}
		if (this.pageType == InformationViewController.ePageType.EventInformation) {
			// The general page takes every type except Failure, and the failure page takes only
			// Failure. Returns null when no reply has been stored.
			return this.getNoticeTemporary.Informations.Where(a => a.Type != (int)InformationViewController.eInformationType.Failure).ToArray();
		}
		return this.getNoticeTemporary.Informations.Where(a => a.Type == (int)InformationViewController.eInformationType.Failure).ToArray();
	}
	
	private void OnPressedToggleButton(InformationCellController infoCell)
	{
		// Toggle presses are ignored while the scroll view has touch disabled.
		if (!this.scrollView.ScrollTouchEnabled) {
			return;
		}
		infoCell.Toggle();
	}
	
	private void OnPressedInformationButton(tk2dButtonPhysics2D button)
	{
		if (this.pageType != InformationViewController.ePageType.EventInformation) {
			this.pageType = InformationViewController.ePageType.EventInformation;
			this.UpdateNotices();
		}
	}
	
	private void OnPressedErrorButton(tk2dButtonPhysics2D button)
	{
		if (this.pageType != InformationViewController.ePageType.FailureInformation) {
			this.pageType = InformationViewController.ePageType.FailureInformation;
			this.UpdateNotices();
		}
	}
	
	private void OnPressedBannerButton(int tabIndex)
	{
		if (!this.scrollView.ScrollTouchEnabled) {
			return;
		}
		// The banner value is used straight as a main tab index.
		AbstractManager<TitleManager>.GetInstance().MainTabController.Select(tabIndex);
	}
	
	private IEnumerator ShowObjects()
	{
		// Polls the scheduler once per frame until it reports that the cells are updated.
		while (!this.scheduler.UpdateCells(true)) {
			yield return 0;
		}
	}
	
	/// <summary>
	/// Cancelling leaves the view by popping the navigation stack.
	/// </summary>
	protected override void Cancel()
	{
		this.navigationController.Pop();
	}
}
