/*
 * Drives the base-monster panel of the training screen. It shows the chosen monster in a cell with
 * its current level, and previews the level and experience the monster would have after gaining a
 * given amount. SetMonster must run before SetTrainingAfterMonsterLevel, which does nothing until
 * a base monster is stored. EnableWillLevel and DisableWillLevel only toggle the preview's root
 * object.
 */
using UnityEngine;

public class MonsterTrainingController : MonoBehaviour 
{
	[SerializeField] private UISubViewPrefab monsterCell = null;
	[SerializeField] private LerpedGauge nowExpGauge = null;
	[SerializeField] private LerpedGauge willGetExpGauge = null;
	[SerializeField] private tk2dTextMesh nowLevelText = null;
	[SerializeField] private tk2dTextMesh willLevelText = null;
	[SerializeField] private tk2dTextMesh nextNeedExpText = null;
	[SerializeField] private GameObject willLvRoot = null;
	
	private MonsterCellController monsterCellController;
	public InventoryModel BaseMonster { get { return baseMonster; } }
	private InventoryModel baseMonster;
	
	private void Awake()
	{
		// Resolved once from the sub-view prefab instance; SetMonster relies on it being set.
		monsterCellController = monsterCell.Instance.GetComponent<MonsterCellController> ();
	}
	
	public void SetMonster(InventoryModel monster)
	{
		baseMonster = monster;
		monsterCellController.SetMonster (monster, eMonsterSortType.Plus);
		nowLevelText.text = monster.Instance.Level.ToString ();
		willGetExpGauge.gameObject.SetActive (false);
	}
	
	public void SetTrainingAfterMonsterLevel(int getExp)
	{
		if(baseMonster == null) return;
		// Builds a separate model from the base's current stats with getExp added, so the factory
		// works out the resulting level and exp; baseMonster itself is not reassigned.
		var maxLevelMonster = AbstractFactory<MonsterFactory>.GetInstance ().BuildMonsterModel (
			baseMonster.MonsterID, 
			baseMonster.Exp + getExp, 
			baseMonster.Plus,
			baseMonster.BP,
			baseMonster.SkillRank,
			baseMonster.AttributeLevel);
		willLevelText.text = maxLevelMonster.Level.ToString ();
		
		var monsterMaster = PlayerManager.GetMonsterMaster (maxLevelMonster.ID);
		var monsterMaxLevel = monsterMaster.PlayeredModel.MaxLevel;
		var nextNeedTotalExp = AbstractFactory<MonsterFactory>.GetInstance().GetNextLevelTotalExp(maxLevelMonster.ID, maxLevelMonster.Level + 1);
		var nextNeedExp = AbstractFactory<MonsterFactory>.GetInstance().GetNextLevelNeedExp(maxLevelMonster.ID, maxLevelMonster.Level + 1);
		var currentTotalExp = AbstractFactory<MonsterFactory>.GetInstance().GetNextLevelTotalExp(maxLevelMonster.ID, maxLevelMonster.Level);
		// Experience gained inside the resulting level. For example, if the factory gives 100 as
		// the total for the level and 250 for the next, and the model has 180 exp, the gauge shows
		// 80 of its level's span and the text shows 250 - 180 = 70.
		var currentExp = maxLevelMonster.Exp - currentTotalExp;
		if(maxLevelMonster.Level >= monsterMaxLevel)
		{
			//MAXの場合
			nextNeedExpText.text = 0.ToString ();
			nowExpGauge.Gauge.SetGaugeValue (1, 1);
		}
		else
		{
			nextNeedExpText.text = (nextNeedTotalExp - maxLevelMonster.Exp).ToString ();
			nowExpGauge.Gauge.SetGaugeValue (currentExp, nextNeedExp);
		}
	}
	
	public void EnableWillLevel()
	{
		willLvRoot.SetActive (true);
	}
	
	public void DisableWillLevel()
	{
		willLvRoot.SetActive (false);
	}
}
