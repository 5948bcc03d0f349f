/*
 * Scales a monster's maximum HP by a factor while keeping its current HP at the same proportion of
 * the maximum. Apply multiplies by Factor and Revert divides by it, and each also updates the HP
 * factor in StatusFactor. Reset reverts the old factor before applying the new one. Both
 * directions round the ratio and the new values up, and keep HP above zero for a living monster.
 */
using UnityEngine;

public class MonsterStatusMaxHp : IMonsterStatus
{
    private MonsterController monsterController;
    public float Factor = 1f;

    public eStatusTag Tag
    {
        get { return eStatusTag.MaxHp; }
    }
    
    public eStatusCategory Category
    {
        get { return eStatusCategory.Defence; }
    }
    
    public bool IsMultiple()
    {
        return true;
    }

    public void Apply(MonsterController monster)
    {
        var _ = Utility.RoundUp(Factor, 3);

        monsterController = monster;

        // Example: max 100, current 50, Factor 1.5 gives ratio 0.5, new max 150 and current 75;
        // Revert then gives 100 and 50.
        monster.StatusFactor.MultiplyHpFactor(Factor);

        // Liveness is read before HP is rewritten, so a dead monster's current HP can stay at 0
        // below instead of being lifted to 1.
        var isAlive = monster.IsAlive();

        // 現在のHPの割合
        var hpPercentage = Utility.RoundUp((float)monster.Status.RuntimeStatus.HP / (float)monster.Status.MasterStatus.HP, 3);        

        // 計算によって最大HPを更新
        monster.Status.MasterStatus.HP = Mathf.CeilToInt(monster.Status.MasterStatus.HP * Factor);
        // 最大HPが変更されたので、現在のHPはパーセンテージで更新、切り上げ
        monster.Status.RuntimeStatus.HP = Mathf.CeilToInt(monster.Status.MasterStatus.HP * hpPercentage);

        // A factor of zero or below would leave a maximum of 0 or less, so it is held at 1.
        if (monster.Status.MasterStatus.HP <= 0)
        {
            monster.Status.MasterStatus.HP = 1;
        }

        if (monster.Status.RuntimeStatus.HP <= 0 && isAlive)
        {
            monster.Status.RuntimeStatus.HP = 1;
        }
    }

    public void Revert(MonsterController monster)
    {
        monsterController = monster;
        // Mirrors Apply with the inverse factor, so Reset can take off the old scaling before it
        // adds the new one.
        monster.StatusFactor.MultiplyHpFactor(1f / Factor);

        var isAlive = monster.IsAlive();

        // 現在のHPの割合
        var hpPercentage = Utility.RoundUp((float)monster.Status.RuntimeStatus.HP / (float)monster.Status.MasterStatus.HP, 3);

        // 計算によって最大HPを更新
        monster.Status.MasterStatus.HP = Mathf.CeilToInt(monster.Status.MasterStatus.HP / Factor);
        // 最大HPが変更されたので、現在のHPはパーセンテージで更新、切り上げ
        monster.Status.RuntimeStatus.HP = Mathf.CeilToInt(monster.Status.MasterStatus.HP * hpPercentage);

        if (monster.Status.MasterStatus.HP <= 0)
        {
            monster.Status.MasterStatus.HP = 1;
        }

        if (monster.Status.RuntimeStatus.HP <= 0 && isAlive)
        {
            monster.Status.RuntimeStatus.HP = 1;
        }
    }

    public void Reset(IMonsterStatus status)
    {
        var target = status as MonsterStatusMaxHp;
        if (target != null)
        {
            // Reverting first keeps factors from compounding: going from 1.5 to 2 ends at twice
            // the base, not three times.
            Revert(monsterController);
            Factor = target.Factor;
            Apply(monsterController);
        }
    }

    public bool Update()
    {
        return true;
    }
    
    public bool IsGood()
    {
        // Factor 1 means no change and is neither a buff nor a debuff.
        return Factor > 1f;
    }

    public bool IsBad()
    {
        return Factor < 1f;
    }

    public MonsterStatusObject Serialize()
    {
        return new MonsterStatusObject()
        {
            StatusID = (int)Tag,
            Args =
            {
                Factor
            }
        };
    }

    public void Deserialize(MonsterStatusObject param)
    {
        Factor = param.Args[0];
    }
}
