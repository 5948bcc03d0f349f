/*
 * Shows a monster's detail panel: it passes the monster to a nested summary view and an icon, then
 * computes experience progress toward the next level from MonsterFactory totals and shows total
 * exp, exp still needed, skill rank against the rarity's cap, and a gauge. Awake must run before
 * SetMonster, because SetMonster uses the icon controller that Awake resolves.
 */
using UnityEngine;

public class MonsterDescriptionViewController : MonoBehaviour
{
    [SerializeField]
    private InventoryMonsterViewController inventoryMonster = null;

    [SerializeField]
    private tk2dTextMesh skillRankText = null;

    [SerializeField]
    private tk2dTextMesh totalExp = null;

    [SerializeField]
    private tk2dTextMesh needNextExp = null;

    [SerializeField]
    private GaugeController expGauge = null;

    [SerializeField]
    private UISubViewPrefab monsterIcon = null;

    private MonsterIconAndOptionsController monsterIconAndOptions;

    private void Awake()
    {
        // Taken from the sub-view's instance; if that instance has no
        // MonsterIconAndOptionsController, SetMonster fails at its icon step.
        monsterIconAndOptions = monsterIcon.Instance.GetComponent<MonsterIconAndOptionsController>();
    }

    public void SetMonster(MonsterModel monster)
    {
        if (this.inventoryMonster != null) {
            this.inventoryMonster.SetInventoryMonster(monster);
        }

        this.monsterIconAndOptions.SetMonsterData(monster);

        MonsterFactory factory = AbstractFactory<MonsterFactory>.GetInstance();
        // Remaining exp is the total needed for the next level minus current exp; gained exp is
        // that level's span minus the remainder. Example: next total 300, exp 250, span 100 gives
        // remaining 50 and gained 50, a half gauge.
        int remainingExp = factory.GetNextLevelTotalExp(monster.ID, monster.Level + 1) - monster.Exp;
        int levelNeedExp = factory.GetNextLevelNeedExp(monster.ID, monster.Level + 1);
        int gainedExp = levelNeedExp - remainingExp;

        if (totalExp != null) {
            totalExp.text = monster.Exp.ToString();
        }

		MonsterModelMaster monsterData = PlayerManager.GetMonsterMaster(monster.ID);


        if (skillRankText != null) {
            // Shown as rank over cap, such as "3/5", with the cap looked up by the master's
            // rarity.
            skillRankText.text = monster.SkillRank.ToString() + "/" + MonsterSkillRankMaster.GetMaxSkillRank(monsterData.Rare);
        }

        int currentLevelMax = monsterData.PlayeredModel.MaxLevel;

        // Zero exp shows the remainder with an empty gauge; a level at or past the cap shows 0
        // with a full gauge; any other level shows the remainder and gained over span. The zero
        // case is checked first.
        if (monster.Exp == 0) {
            //レベル１
            if (needNextExp != null) {
                needNextExp.text = remainingExp.ToString();
            }
            if (expGauge != null) {
                expGauge.SetGaugeValue(0, 1);
            }
        } else if (monster.Level >= currentLevelMax) {
            //レベル最大値
            if (needNextExp != null) {
                needNextExp.text = 0.ToString();
            }
            if (expGauge != null) {
                expGauge.SetGaugeValue(1, 1);
            }
        } else {
            //上記以外
            if (needNextExp != null) {
                needNextExp.text = remainingExp.ToString();
            }
            if (expGauge != null) {
                expGauge.SetGaugeValue(gainedExp, levelNeedExp);
            }
        }
    }
}
