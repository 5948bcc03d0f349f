/*
 * Result-list cell that adds the level cap, current exp, exp to next level and skill rank to the
 * base monster cell. SetMonster and LevelUP recompute the labels from the monster instance and
 * cache its exp in monsterTotalExp. UpdateExp adds its running delta to that cached value.
 */
using UnityEngine;

public class TrainingResultMonsterCellController : ResultMonsterCellController {

	[SerializeField]
	private tk2dTextMesh maxLevelText;	// 最大レベル
	[SerializeField]
	private tk2dTextMesh expText;		// 経験値
	[SerializeField]
	private tk2dTextMesh remainExpText;	// 必要経験値
	[SerializeField]
	private tk2dTextMesh skillLevelText;	// スキルレベル

	private int monsterTotalExp;

	public override void SetMonster( InventoryModel m ) {
		base.SetMonster( m );

		skillLevelText.text = monster.Instance.SkillRank.ToString();
		expText.text = monster.Instance.Exp.ToString();
		monsterTotalExp = monster.Instance.Exp;
		MonsterModelMaster master = PlayerManager.GetMonsterMaster( monster.MonsterID );
		int maxMonsterLevel = master.PlayeredModel.MaxLevel;

		// At or above the master's MaxLevel the remaining exp shows 0. Otherwise it is the next
		// level's total minus the current exp, e.g. 1500 - 1200 = 300.
		if (monster.Instance.Level >= maxMonsterLevel) {
			remainExpText.text = 0.ToString();
		} else {
			int nextNeedTotalExp = AbstractFactory<MonsterFactory>.GetInstance().GetNextLevelTotalExp(monster.MonsterID, monster.Instance.Level+1);
			int remainExp = nextNeedTotalExp - monster.Instance.Exp;
			remainExpText.text = remainExp.ToString();
		}

		maxLevelText.text = "/" + maxMonsterLevel.ToString();
	}

	protected override void UpdateExp( int dExp ) {
		base.UpdateExp( dExp );

		MonsterModelMaster master = PlayerManager.GetMonsterMaster( monster.MonsterID );
		
		// The shown total is clamped to 0..MaxExp, so a cached 9900 plus a delta of 300 with
		// MaxExp 10000 shows 10000.
		int currentTotalExp = Mathf.Clamp(monsterTotalExp + dExp, 0, master.PlayeredModel.MaxExp);
		expText.text = currentTotalExp.ToString();

		int currentNeedTotalExp = AbstractFactory<MonsterFactory>.GetInstance().GetNextLevelNeedExp(monster.MonsterID, monster.Instance.Level+1);

		remainExpText.text = (currentNeedTotalExp-dExp).ToString();
	}

	protected override void LevelUP( MonsterModelMaster master, int exp ) {
		base.LevelUP( master, exp );

		// The cache is reset from the instance so that later deltas count from the new exp value.
		monsterTotalExp = monster.Instance.Exp;
		expText.text = monsterTotalExp.ToString();
		int maxMonsterLevel = master.PlayeredModel.MaxLevel;

		if (monster.Instance.Level >= maxMonsterLevel) {
			remainExpText.text = 0.ToString();
		} else {
			int nextNeedTotalExp = AbstractFactory<MonsterFactory>.GetInstance().GetNextLevelTotalExp(monster.MonsterID, monster.Instance.Level+1);
			int remainExp = nextNeedTotalExp - monster.Instance.Exp;
			remainExpText.text = remainExp.ToString();
		}
	}
}
