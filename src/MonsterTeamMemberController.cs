/*
 * Panel for one team member. Tapping the panel cycles through its page objects. Tapping the
 * embedded monster icon asks the owner to open the organize view for that button's tag, and a long
 * press asks it to open the info tab for the monster last passed to SetMonster. The owner supplies
 * all three delegates, and each handler checks its delegate for null before calling it.
 */
using UnityEngine;

public class MonsterTeamMemberController : MonoBehaviour
{
	public System.Func<bool> IsTouchEnabled = null;
	public System.Action<int> OpenOrganaizeView = null;
	public System.Action<MonsterModel> OpenMonsterInfoTab = null;
	

	[SerializeField]
	private GameObject[] pages = null;
	
	[SerializeField]
	private InventoryMonsterViewController invenotyMonsterController = null;
	
	[SerializeField]
	private MonsterSkillViewController monsterSkillController = null;

	[SerializeField]
	private UISubViewPrefab monsterIconAndTribe = null;
	
	
	private int pageIndex = 0;
	
	private MonsterModel inventoryMonster = null;
	private MonsterIconAndOptionsController monsterIconAndOptionController = null;
	
	private tk2dButtonPhysics2D monsterButton;

	private void Awake()
	{
		var button = gameObject.GetComponent<tk2dButtonPhysics2D>();
		button.ButtonPressedEvent += OnPressedButton;
		
		monsterIconAndOptionController = monsterIconAndTribe.Instance.GetComponent<MonsterIconAndOptionsController>();
		
		monsterButton = monsterIconAndOptionController.Button;
		monsterButton.ButtonPressedEvent += OpenOrganize;
		monsterButton.ButtonLongPressedEvent += OpenMonsterInfo;
	}

	private void Start()
	{
		pageIndex = 0;
		// Only page 0 stays active at start; the loop begins at 1 to hide the rest.
		for (int i = 1; i < pages.Length; i++)
		{
			pages[i].gameObject.SetActive(false);
		}
	}

	private void OnPressedButton(tk2dButtonPhysics2D button)
	{
		// With no IsTouchEnabled delegate assigned, taps always change the page.
		if (IsTouchEnabled != null && IsTouchEnabled() == false)
		{
			return;
		}
		
		pages[pageIndex].SetActive(false);
		// The index wraps around: with 3 pages, a tap on page 2 goes back to page 0.
		pageIndex = ++pageIndex % pages.Length;
		pages[pageIndex].SetActive(true);
	}
	
	public void SetMonster(MonsterModel monster)
	{
		inventoryMonster = monster;
		string skillText = AbstractManager<LocalizedTextManager>.GetInstance().GetText("SKILL_NONE");

		// A null monster is still stored, so a later long press passes null, while the subviews
		// keep whatever they showed before.
		if (monster == null)
		{
			return;
		}

		invenotyMonsterController.SetInventoryMonster(monster);
		monsterIconAndOptionController.SetMonsterData(monster);
		monsterSkillController.SetMonster(monster);

	}

	void OpenMonsterInfo(tk2dButtonPhysics2D button)
	{
		if(OpenMonsterInfoTab != null)
		{
			OpenMonsterInfoTab(inventoryMonster);
		}

	}


	void OpenOrganize(tk2dButtonPhysics2D button)
	{
		if(OpenOrganaizeView != null)
		{
			AbstractManager<SoundManager>.GetInstance().PlayDecide();
			OpenOrganaizeView(button.TagID);
		}
	}



}
