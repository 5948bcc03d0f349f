/*
 * Fills a monster summary panel from a MonsterModel and its master record: name and level cap come
 * from the master, and current level, HP and attack from the instance. Every display field is
 * optional and skipped when unassigned. HP and attack go into switching text controllers, fed with
 * Clear, then one or two Push calls, then Restart. Whether master values are pushed as well
 * depends on a plus controller being assigned.
 */
using UnityEngine;

public class InventoryMonsterViewController : MonoBehaviour
{
    [SerializeField]
    private tk2dTextMesh monsterName = null;

    [SerializeField]
    private tk2dTextMesh monsterLevel = null;

    [SerializeField]
    private tk2dTextMesh monsterMaxLevel = null;

    [SerializeField]
    private SwitchingTextController monsterHP = null;

    [SerializeField]
    private SwitchingTextController monsterAttack = null;

    [SerializeField]
    private MonsterPlusController monsterPlusController = null;


    public void SetInventoryMonster(MonsterModel monster)
    {
        // Looked up by monster.ID; the rest of the method reads Name and PlayeredModel.MaxLevel
        // from it.
        MonsterModelMaster monsterData = PlayerManager.GetMonsterMaster(monster.ID);

        if (monsterName != null)
        {
            monsterName.text = monsterData.Name;
        }
        if (monsterLevel != null)
        {
            monsterLevel.text = monster.Level.ToString();
        }
        if (monsterMaxLevel != null)
        {
            // Prefixed with a slash so it reads as a cap beside the level, for example "12" then
            // "/50".
            monsterMaxLevel.text = "/" + monsterData.PlayeredModel.MaxLevel;
        }

        // With a plus controller, a monster whose Plus is above 0 gets its master value pushed
        // before its latest value, so the text has two entries to switch between; Plus 0 gets only
        // the latest value.
        if (this.monsterPlusController != null)
        {
            if (this.monsterHP != null)
            {
                this.monsterHP.Clear();
                if (0 < monster.Plus)
                {
                    // 改造がかかったらマスターの数値を表示
                    this.monsterHP.Push(monster.MasterStatus.HP.ToString());
                }
                this.monsterHP.Push(monster.LatestStatus.HP.ToString());
                this.monsterHP.Restart();
            }
            if (this.monsterAttack != null)
            {
                this.monsterAttack.Clear();
                if (0 < monster.Plus)
                {
                    // 改造がかかったらマスターの数値を表示
                    this.monsterAttack.Push(monster.MasterStatus.Attack.ToString());
                }
                this.monsterAttack.Push(monster.LatestStatus.Attack.ToString());
                this.monsterAttack.Restart();
            }

            // The plus controller receives the monster only in this branch, after both stat texts
            // are set.
            this.monsterPlusController.SetMonster(monster);
        }
        else
        {
            // Without a plus controller only the latest status is shown, whatever Plus is.
            if (this.monsterHP != null)
            {
                this.monsterHP.Clear();
                this.monsterHP.Push(monster.LatestStatus.HP.ToString());
                this.monsterHP.Restart();
            }
            if (this.monsterAttack != null)
            {
                this.monsterAttack.Clear();
                this.monsterAttack.Push(monster.LatestStatus.Attack.ToString());
                this.monsterAttack.Restart();
            }
        }
    }
}
