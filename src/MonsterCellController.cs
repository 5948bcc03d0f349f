/*
 * Wraps the icon-and-options controller from a sub-view prefab and passes each display toggle
 * straight to it. The cell keeps whichever inventory or monster model it was given so listeners
 * can read it back. Button up and long press are forwarded with the cell's list index only while
 * the scroll view reports touch enabled and a listener is set. Awake points the cell's button
 * field at the icon's button.
 */
using UnityEngine;

public class MonsterCellController : UIScrollCellController 
{
	[SerializeField] private UISubViewPrefab monsterIconAndOptions;		// 表示するモンスターのアイコン・名前・ステータスのある親ビュー

	public System.Action<int, MonsterCellController> OnLongPressedEvent;
	public System.Action<int, MonsterCellController> OnButtonUpEvent;

	private InventoryModel cellMonster;		// 表示するモンスター情報
	private MonsterModel monster;		// 表示するモンスター情報
	private MonsterIconAndOptionsController monsterIconAndOptionsController;

	public InventoryModel CellMonster
	{
		get
		{
			return cellMonster;
		}
	}

	public MonsterModel Monster
	{
		get
		{
			return monster;
		}
	}

	public MonsterIconAndOptionsController IconAndOptions
	{
		get
		{
			return monsterIconAndOptionsController;
		}
	}

	protected override void Awake()
	{
		base.Awake ();
		monsterIconAndOptionsController = monsterIconAndOptions.Instance.GetComponent<MonsterIconAndOptionsController> ();
		// After this the cell's button field refers to the icon's button.
		button = monsterIconAndOptionsController.Button;
	}

	protected override void Start()
	{
		base.Start();
	}

	/// <summary>
	/// This overload sets only CellMonster and the other only Monster, so which getter holds data
	/// depends on the overload used; Clear resets both.
	/// </summary>
	public void SetMonster(InventoryModel inventory, eMonsterSortType sortType)
	{
		cellMonster = inventory;
		monsterIconAndOptionsController.SetMonsterData(inventory.Instance, sortType, true, true);
	}

	public void SetMonster(MonsterModel monster)
	{
		this.monster = monster;
		// A bare monster model is shown with the monster ID sort type.
		monsterIconAndOptionsController.SetMonsterData(monster, eMonsterSortType.MonsterID, true, true);
	}

	/// <summary>
	/// Stores the model without changing the icon.
	/// </summary>
	public void SetMonsterOnly(MonsterModel monster)
	{
		this.monster = monster;
	}

	public void Clear()
	{
		monster = null;
		cellMonster = null;
	}

	private void OnPreCull()
	{
		gameObject.SetActive(false);
	}

	private void OnPreRender()
	{
		gameObject.SetActive(true);
	}

	protected override void OnButtonLongPressed (tk2dButtonPhysics2D button)
	{
		// The press is dropped when the touch check is missing, returns false, or no listener is
		// set.
		if(IsScrolliTouchEnabled!=null&& IsScrolliTouchEnabled()==true
			&& OnLongPressedEvent!=null)
		{
			OnLongPressedEvent (listIndex, this);
		}
	}

	protected override void OnButtonUp (tk2dButtonPhysics2D button)
	{
		if(IsScrolliTouchEnabled!=null&& IsScrolliTouchEnabled()==true
			&& OnButtonUpEvent!=null)
		{
			OnButtonUpEvent (listIndex, this);
		}
	}


	/// <summary>
	/// オプション表示を無効にする。
	/// </summary>
	public void DisableOptions()
	{
		monsterIconAndOptionsController.Disable();
	}

	public override void On()
	{
		monsterIconAndOptionsController.SetFocusEnabled(true);
		base.On();
	}

	public override void Off()
	{
		monsterIconAndOptionsController.SetFocusEnabled(false);
		base.Off();
	}

	public void EnableSelectIndex(int index)
	{
		monsterIconAndOptionsController.SetSelectText(index);
	}

	public void DisableSelectIndex()
	{
		monsterIconAndOptionsController.DisableSelectText();
	}

	public void EnableJoinedTeam()
	{
		monsterIconAndOptionsController.SetTeamIconEnabled(true);
	}

	public void DisableJoinedTeam()
	{
		monsterIconAndOptionsController.SetTeamIconEnabled(false);
	}

	public void EnableFavorite()
	{
		monsterIconAndOptionsController.SetFavoriteEnabled(true);
	}

	public void DisableFavorite()
	{
		monsterIconAndOptionsController.SetFavoriteEnabled(false);
	}

	public void EnableLeader()
	{
		monsterIconAndOptionsController.SetLeaderEnabled(true);
	}

	public void DisableLeader()
	{
		monsterIconAndOptionsController.SetLeaderEnabled(false);
	}

	public void UnfocusedEnabled()
	{
		monsterIconAndOptionsController.SetUnfocusedEnabled(true);
	}

	public void UnfocusedEnabledDarker()
	{
		monsterIconAndOptionsController.SetUnfocusedEnabledDarker(true);
	}

	public void UnfocusedDisabled()
	{
		monsterIconAndOptionsController.SetUnfocusedEnabled(false);
	}
}
