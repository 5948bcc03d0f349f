/*
 * A panel that shows a limit-break base monster's icon, current BP and LimitBreakMax, plus a
 * preview of its BP after a gain. SetMonster ignores null and keeps the previous monster, and the
 * preview does nothing until a monster is set.
 */
using UnityEngine;

public class MonsterLimitBreakController : MonoBehaviour
{
	[SerializeField]
	private UISubViewPrefab monsterIcon;

	[SerializeField]
	private tk2dTextMesh nowBpText;

	[SerializeField]
	private tk2dTextMesh willBpText;

	[SerializeField]
	private GameObject willBpRoot;
	
	[SerializeField]
	private tk2dTextMesh maxBP;
	
	private MonsterIconAndOptionsController monsterIconController;
	private InventoryModel baseMonster;

	/// <summary>
	/// The monster last accepted by SetMonster, or null before any.
	/// </summary>
	public InventoryModel BaseMonster
	{
		get { return baseMonster; }
	}
	
	private void Awake()
	{
		this.monsterIconController = this.monsterIcon.Instance.GetComponent<MonsterIconAndOptionsController>();
	}

	public void SetMonster(InventoryModel monster)
	{
		if (monster == null)
		{
			return;
		}
		baseMonster = monster;
		
		this.monsterIconController.SetMonsterData(monster.Instance);
		
		var master = PlayerManager.GetMonsterMaster(monster.MonsterID);
		maxBP.text = master.PlayeredModel.LimitBreakMax.ToString();

		nowBpText.text = monster.BP.ToString();
	}

	public void SetLimitBreakAfterMonsterBP(int getBp)
	{
		if (baseMonster == null)
		{
			return;
		}

		var monsterMaster = PlayerManager.GetMonsterMaster(baseMonster.MonsterID);
		var input = baseMonster.BP + getBp;
		// Keeps the preview between 0 and the master's maximum: BP 8 plus 5 with a maximum of 10
		// shows 10.
		var result = Mathf.Clamp(input, 0, monsterMaster.PlayeredModel.LimitBreakMax);
		
		willBpText.text = result.ToString();
	}

	/// <summary>
	/// The preview row's visibility is left to the caller.
	/// </summary>
	public void EnableWillBP()
	{
		willBpRoot.SetActive(true);
	}

	public void DisableWillBP()
	{
		willBpRoot.SetActive(false);
	}
}
