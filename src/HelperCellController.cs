/*
 * Shows one helper candidate. SetHelperData fills in the name, rank, leader monster views, friend
 * point text and mission segment, and chooses the icon and board sprites by whether FriendType is
 * 2. The FriendMaster is stored last, and a long press on the leader icon reads it to open monster
 * info, so SetHelperData must run before any press. Show and Hide play animator entries 0 and 1,
 * and On hides limitEnable each time the cell is turned on.
 */
using UnityEngine;

public class HelperCellController : UIScrollCellController
{
	private const string FriendIconName = "ht_icon_friend";

	private const string WanderingIconName = "ht_icon_boukensya";

	private const string FriendBaseSpriteName = "h_monster_board_name_blue";

	private const string WanderingBaseSpriteName = "h_monster_board_name_emerald";

	[SerializeField]
	private tk2dTextMesh helperName;

	[SerializeField]
	private tk2dTextMesh helperRank;

	[SerializeField]
	private tk2dTextMesh helperPoint;

	[SerializeField]
	private InventoryMonsterViewController inventoryMonster;

	[SerializeField]
	private UISubViewPrefab monsterIcon;

	[SerializeField]
	private GameObject helperRoot;

	[SerializeField]
	private tk2dBaseSprite baseSprite;

	[SerializeField]
	private GameObject limitEnable;

	[SerializeField]
	private tk2dBaseSprite helperTypeSprite;

	private AnimatorPlayer animatorPlayer;

	private MonsterIconAndOptionsController monsterIconController;

	private FriendMaster helperMaster;

	[SerializeField]
	private GameObject friendSegmentParent;

	[SerializeField]
	private tk2dTextMesh friendSegmentText;

	public FriendMaster Helper => helperMaster;

	protected override void Awake()
	{
		base.Awake();
		animatorPlayer = GetComponent<AnimatorPlayer>();
		monsterIconController = monsterIcon.Instance.GetComponent<MonsterIconAndOptionsController>();
	}

	private void OnEnable()
	{
		// The null check skips subscribing when no icon controller was found; OnDisable removes
		// the handler under the same check.
		if (monsterIconController != null)
		{
			monsterIconController.Button.ButtonLongPressedEvent += OnPressedIcon;
		}
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		if (monsterIconController != null)
		{
			monsterIconController.Button.ButtonLongPressedEvent -= OnPressedIcon;
		}
	}

	private void OnPressedIcon(tk2dButtonPhysics2D button)
	{
		// Reads helperMaster, which SetHelperData assigns, and passes the leader's own exp, plus,
		// BP, skill rank and attribute level.
		MonsterModelMaster monsterMaster = PlayerManager.GetMonsterMaster(helperMaster.Leader.MonsterID);
		AbstractManager<TitleManager>.GetInstance().MainTabController.ShowMonsterInfo(monsterMaster, helperMaster.Leader.Exp, helperMaster.Leader.Plus, helperMaster.Leader.BP, helperMaster.Leader.SkillRank, helperMaster.Leader.AttributeLevel, false, false, MonsterStatusCategoryController.eStatusType.BP);
	}

	public void SetHelperData(FriendMaster _friend)
	{
		helperName.text = _friend.Name;
		helperRank.text = _friend.PlayerRank.ToString();
		inventoryMonster.SetInventoryMonster(_friend.Leader.Instance);
		monsterIconController.SetMonsterData(_friend.Leader.Instance);
		// A FriendPoint of 0 hides the whole points block instead of showing +0pt.
		if (_friend.FriendPoint == 0)
		{
			helperRoot.SetActive(value: false);
		}
		else
		{
			helperRoot.SetActive(value: true);
		}
		if (_friend.MissionSegment == -1)
		{
			friendSegmentParent.SetActive(value: false);
		}
		else
		{
			friendSegmentParent.SetActive(value: true);
			SerializableDictionary<int, MissionSegmentMaster> missionSegmentMasters = AbstractManager<PlayerManager>.GetInstance().OtherMasters.MissionSegmentMasters;
			if (missionSegmentMasters != null && missionSegmentMasters.ContainsKey(_friend.MissionSegment))
			{
				friendSegmentText.text = missionSegmentMasters[_friend.MissionSegment].Text;
			}
			else
			{
				friendSegmentText.text = LocalizedTextManager.GetLocalizedText("MISSION_SEGMENT_DEFAULT_TEXT");
			}
		}
		// FriendType 2 gets the friend icon and the blue board, and any other value gets the other
		// icon and the emerald board; for example, type 2 with 10 points gives "^1+10pt", and type
		// 3 with 10 points gives "^5+10pt".
		if (_friend.FriendType == 2)
		{
			helperPoint.text = "^1+" + _friend.FriendPoint + "pt";
			helperTypeSprite.SetSprite(helperTypeSprite.GetSpriteIdByName("ht_icon_friend"));
			baseSprite.SetSprite(baseSprite.GetSpriteIdByName("h_monster_board_name_blue"));
		}
		else
		{
			helperPoint.text = "^5+" + _friend.FriendPoint + "pt";
			helperTypeSprite.SetSprite(helperTypeSprite.GetSpriteIdByName("ht_icon_boukensya"));
			baseSprite.SetSprite(baseSprite.GetSpriteIdByName("h_monster_board_name_emerald"));
		}
		// Assigned only after every view is filled; OnPressedIcon reads it.
		helperMaster = _friend;
	}

	public override void Off()
	{
		base.Off();
	}

	public override void On()
	{
		// limitEnable is set back to hidden before the base On runs, every time the cell is turned
		// on.
		limitEnable.SetActive(value: false);
		base.On();
	}

	public override void Show()
	{
		base.Show();
		transform.SetX(ApplicationManager.ScreenWidthPerMeter);
		animatorPlayer.Play(0);
	}

	public override void Hide()
	{
		base.Hide();
		animatorPlayer.Play(1);
	}
}
