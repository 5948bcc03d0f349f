/*
 * Drives one row of a friend list. SetFriendData stores a FriendMaster and fills in the name,
 * rank, leader and avatar icons, last-login text and mission segment, and ChangeFriendType picks
 * which status panel and delete button are visible. Each button release plays the decide sound and
 * passes the cell to whichever public Action the list owner assigned. The introduce button instead
 * goes through the base class's OnUpHandler. A long press on the monster button opens info for the
 * stored friend's leader, so SetFriendData must run first. Show and Hide play animator entries 0
 * and 1.
 */
using System;
using UnityEngine;

public class FriendCellController : UIScrollCellController
{
	/// <summary>
	/// The values are cast from FriendMaster.FriendType in ChangeFriendType; Count has the same
	/// value as Introduce, so a FriendType of 4 takes the Introduce case.
	/// </summary>
	public enum eFriendType
	{
		Friend = 1,
		Request = 2,
		Receive = 3,
		Introduce = 4,
		Count = 4
	}

	[SerializeField]
	private tk2dTextMesh friendName;

	[SerializeField]
	private tk2dTextMesh lastPlayCount;

	[SerializeField]
	private tk2dTextMesh rankCount;

	[SerializeField]
	private GameObject friendState;

	[SerializeField]
	private GameObject requestState;

	[SerializeField]
	private GameObject receiveState;

	[SerializeField]
	private GameObject guerrillaState;

	[SerializeField]
	private GameObject introduceState;

	[SerializeField]
	private tk2dButtonPhysics2D deleteButton;

	[SerializeField]
	private tk2dButtonPhysics2D cancelButton;

	[SerializeField]
	private tk2dButtonPhysics2D approvalButton;

	[SerializeField]
	private tk2dButtonPhysics2D rejectionButton;

	[SerializeField]
	private tk2dButtonPhysics2D guerillaButton;

	[SerializeField]
	private tk2dButtonPhysics2D introduceButton;

	[SerializeField]
	private UISubViewPrefab leaderMonster;

	[SerializeField]
	private UISubViewPrefab avaterMonster;

	[SerializeField]
	private tk2dButtonPhysics2D monsterButton;

	[SerializeField]
	private GameObject friendSegmentParent;

	[SerializeField]
	private tk2dTextMesh friendSegmentText;

	/// <summary>
	/// These are set by the list owner, and each is invoked with this cell when its matching button
	/// is released; if one is null, only the decide sound plays.
	/// </summary>
	public Action<FriendCellController> OnUpDeleteButtonHandler;

	public Action<FriendCellController> OnUpCancelButtonHandler;

	public Action<FriendCellController> OnUpApprovalButtonHandler;

	public Action<FriendCellController> OnUpRejectionButtonHandler;

	public Action<FriendCellController> OnUpGuerillaButtonHandler;

	private AnimatorPlayer animatorPlayer;

	private FriendMaster friendInstance;

	private MonsterIconAndOptionsController leaderMonsterController;

	private MonsterIconAndTribeController avaterMonsterController;

	/// <summary>
	/// Null until SetFriendData has run; ShowMonsterInfo reads through it.
	/// </summary>
	public FriendMaster Friend => friendInstance;

	protected override void Awake()
	{
		base.Awake();
		animatorPlayer = GetComponent<AnimatorPlayer>();
		// Prepares the player with its own tag names before Show and Hide call Play by index.
		animatorPlayer.SetHashes(animatorPlayer.TagNames);
		leaderMonsterController = leaderMonster.Instance.GetComponent<MonsterIconAndOptionsController>();
		// The leader icon's own button collider is switched off, so long presses on the leader are
		// taken by monsterButton instead.
		leaderMonsterController.Button.collider2D.enabled = false;
		avaterMonsterController = avaterMonster.Instance.GetComponent<MonsterIconAndTribeController>();
	}

	private void OnEnable()
	{
		// Each += here is undone by a matching -= in OnDisable, so enabling the cell again does
		// not attach a second copy of a handler.
		deleteButton.ButtonUpEvent += OnUpDeleteButton;
		cancelButton.ButtonUpEvent += OnUpCancelButton;
		approvalButton.ButtonUpEvent += OnUpApprovalButton;
		rejectionButton.ButtonUpEvent += OnUpRejectionButton;
		guerillaButton.ButtonUpEvent += OnUpGuerillaButton;
		introduceButton.ButtonUpEvent += OnUpIntroduceButton;
		monsterButton.ButtonLongPressedEvent += ShowMonsterInfo;
	}

	protected override void OnDisable()
	{
		deleteButton.ButtonUpEvent -= OnUpDeleteButton;
		cancelButton.ButtonUpEvent -= OnUpCancelButton;
		approvalButton.ButtonUpEvent -= OnUpApprovalButton;
		rejectionButton.ButtonUpEvent -= OnUpRejectionButton;
		guerillaButton.ButtonUpEvent -= OnUpGuerillaButton;
		introduceButton.ButtonUpEvent -= OnUpIntroduceButton;
		monsterButton.ButtonLongPressedEvent -= ShowMonsterInfo;
		base.OnDisable();
	}

	public override void SetRenderCamera(Camera camera)
	{
		base.SetRenderCamera(camera);
		// Every button in the cell gets the same camera as the cell itself; a new button added to
		// the cell needs a line here as well.
		deleteButton.viewCamera = camera;
		cancelButton.viewCamera = camera;
		approvalButton.viewCamera = camera;
		rejectionButton.viewCamera = camera;
		guerillaButton.viewCamera = camera;
		introduceButton.viewCamera = camera;
		monsterButton.viewCamera = camera;
	}

	public void ChangeFriendType(FriendMaster friend)
	{
		// Hides every panel and the delete button first, so only the matching case below turns
		// anything back on; a FriendType outside 1 to 4 leaves all of them hidden.
		friendState.SetActive(value: false);
		requestState.SetActive(value: false);
		receiveState.SetActive(value: false);
		guerrillaState.SetActive(value: false);
		introduceState.SetActive(value: false);
		deleteButton.gameObject.SetActive(value: false);
		switch ((eFriendType)friend.FriendType)
		{
		// For example, FriendType 1 with IsGuerrilla true shows guerrillaState plus the delete
		// button; no other case shows the delete button.
		case eFriendType.Friend:
			if (friend.IsGuerrilla)
			{
				guerrillaState.SetActive(value: true);
			}
			else
			{
				friendState.SetActive(value: true);
			}
			deleteButton.gameObject.SetActive(value: true);
			break;
		case eFriendType.Request:
			requestState.SetActive(value: true);
			break;
		case eFriendType.Receive:
			receiveState.SetActive(value: true);
			break;
		case eFriendType.Introduce:
			introduceState.SetActive(value: true);
			break;
		}
	}

	public void SetFriendData(FriendMaster friend)
	{
		friendInstance = friend;
		// The cell's own collider is switched off every time data is set.
		if (base.gameObject.collider2D.enabled)
		{
			base.gameObject.collider2D.enabled = false;
		}
		ChangeFriendType(friend);
		friendName.text = friend.Name;
		rankCount.text = friend.PlayerRank.ToString();
		MonsterModelMaster monsterMaster = PlayerManager.GetMonsterMaster(friend.MonsterID);
		leaderMonsterController.SetMonsterData(friend.Leader.Instance);
		avaterMonsterController.SetMonster(friend.MonsterID);
		// A LoginTime of 0 is treated as no login time and clears the text, rather than being
		// converted as Unix time 0.
		if (friend.LoginTime != 0L)
		{
			FriendLastLoginTimeTextController component = lastPlayCount.GetComponent<FriendLastLoginTimeTextController>();
			// LoginTime holds Unix time, which is converted to a DateTime before the text
			// controller formats it.
			DateTime dateTime = Eclair.UnixTime.UnixTimeToDateTime(friend.LoginTime);
			component.SetStandardDateTime(dateTime);
		}
		else
		{
			FriendLastLoginTimeTextController component2 = lastPlayCount.GetComponent<FriendLastLoginTimeTextController>();
			component2.SetDiableText(string.Empty);
		}
		// A segment of -1 hides the block; any other id is looked up in the player's mission
		// segment masters, and the localized default text is used when that table is null or lacks
		// the id.
		if (friend.MissionSegment == -1)
		{
			friendSegmentParent.SetActive(value: false);
		}
		else
		{
			friendSegmentParent.SetActive(value: true);
			SerializableDictionary<int, MissionSegmentMaster> missionSegmentMasters = AbstractManager<PlayerManager>.GetInstance().OtherMasters.MissionSegmentMasters;
			if (missionSegmentMasters != null && missionSegmentMasters.ContainsKey(friend.MissionSegment))
			{
				friendSegmentText.text = missionSegmentMasters[friend.MissionSegment].Text;
			}
			else
			{
				friendSegmentText.text = LocalizedTextManager.GetLocalizedText("MISSION_SEGMENT_DEFAULT_TEXT");
			}
		}
	}

	private void OnUpDeleteButton(tk2dButtonPhysics2D button)
	{
		AbstractManager<SoundManager>.GetInstance().PlayDecide();
		if (OnUpDeleteButtonHandler != null)
		{
			OnUpDeleteButtonHandler(this);
		}
	}

	private void ShowMonsterInfo(tk2dButtonPhysics2D button)
	{
		HomeTabController mainTabController = AbstractManager<TitleManager>.GetInstance().MainTabController;
		// Depends on SetFriendData having stored friendInstance; the leader's own exp, plus, BP,
		// skill rank and attribute level are passed, so the info shows this friend's copy of the
		// monster.
		MonsterModelMaster monsterMaster = PlayerManager.GetMonsterMaster(friendInstance.Leader.MonsterID);
		mainTabController.ShowMonsterInfo(monsterMaster, Friend.Leader.Exp, Friend.Leader.Plus, Friend.Leader.BP, Friend.Leader.SkillRank, Friend.Leader.AttributeLevel, false, false, MonsterStatusCategoryController.eStatusType.BP);
	}

	private void OnUpCancelButton(tk2dButtonPhysics2D button)
	{
		AbstractManager<SoundManager>.GetInstance().PlayDecide();
		if (OnUpCancelButtonHandler != null)
		{
			OnUpCancelButtonHandler(this);
		}
	}

	private void OnUpApprovalButton(tk2dButtonPhysics2D button)
	{
		AbstractManager<SoundManager>.GetInstance().PlayDecide();
		if (OnUpApprovalButtonHandler != null)
		{
			OnUpApprovalButtonHandler(this);
		}
	}

	private void OnUpRejectionButton(tk2dButtonPhysics2D button)
	{
		AbstractManager<SoundManager>.GetInstance().PlayDecide();
		if (OnUpRejectionButtonHandler != null)
		{
			OnUpRejectionButtonHandler(this);
		}
	}

	private void OnUpGuerillaButton(tk2dButtonPhysics2D button)
	{
		AbstractManager<SoundManager>.GetInstance().PlayDecide();
		if (OnUpGuerillaButtonHandler != null)
		{
			OnUpGuerillaButtonHandler(this);
		}
	}

	private void OnUpIntroduceButton(tk2dButtonPhysics2D button)
	{
		// Unlike the other buttons, this one plays no sound and calls the base class's OnUpHandler
		// rather than a handler declared in this class.
		if (OnUpHandler != null)
		{
			OnUpHandler(this);
		}
	}

	public override void On()
	{
		base.On();
	}

	public override void Show()
	{
		base.Show();
		// Places the cell at x = ApplicationManager.ScreenWidthPerMeter before starting animation
		// 0, so the animation begins from that position.
		transform.SetX(ApplicationManager.ScreenWidthPerMeter);
		animatorPlayer.Play(0);
	}

	public override void Hide()
	{
		base.Hide();
		// Animation 1 starts only after the base Hide logic has run.
		animatorPlayer.Play(1);
	}
}
