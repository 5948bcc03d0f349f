/*
 * Turns life steal on for a monster with a factor and a rate on Apply, and off again on Revert.
 * Both methods write this instance's LifeStealParam into StatusFactor. IsMultiple reports false,
 * and Reset copies a newer factor and rate in and re-applies them. The sign of the factor decides
 * whether the status is good or bad.
 */
using UnityEngine;

public class MonsterStatusLifeSteal : IMonsterStatus
{    
    public bool IsLifeSteal;
    public float Factor;
    public float Rate;

    private MonsterController monsterController;
    /// <summary>
    /// Reused by Apply and Revert; Deserialize replaces it with a fresh object holding the loaded
    /// factor and rate.
    /// </summary>
    private MonsterStatusFactors.LifeStealParam lifeStealParam = new MonsterStatusFactors.LifeStealParam();

    public eStatusTag Tag
    {
        get { return eStatusTag.LifeSteal; }
    }

    public eStatusCategory Category
    {
        get { return eStatusCategory.Defence; }
    }
    
    public bool IsMultiple()
    {
        return false;
    }

    public void Apply(MonsterController monster)
    {
        var _ = Utility.RoundUp(Factor, 3);
        monsterController = monster;
        lifeStealParam.isLifeSteal = true;
        lifeStealParam.factor = Factor;
        lifeStealParam.rate = Rate;
        monster.StatusFactor.lifeStealParam = lifeStealParam;
    }

    public void Revert(MonsterController monster)
    {
        monsterController = monster;
        // Revert writes false and 0 to the flag and both numbers, whatever their earlier values.
        lifeStealParam.isLifeSteal = false;
        lifeStealParam.factor = 0f;
        lifeStealParam.rate = 0f;
        monster.StatusFactor.lifeStealParam = lifeStealParam;
    }

    public void Reset(IMonsterStatus status)
    {
        var target = status as MonsterStatusLifeSteal;
        if (target != null)
        {
            Factor = target.Factor;
            Rate = target.Rate;
            Apply(monsterController);
        }
    }

    public bool Update()
    {
        return true;
    }

    public bool IsGood()
    {
        // The sign of the factor alone decides buff or debuff, and a zero factor is neither.
        return Factor > 0f;
    }

    public bool IsBad()
    {
        return Factor < 0f;
    }

    public MonsterStatusObject Serialize()
    {
        return new MonsterStatusObject()
        {
            StatusID = (int)Tag,
            Args =
            {
                Factor,
                Rate
            }
        };
    }

    public void Deserialize(MonsterStatusObject param)
    {
        Factor = param.Args[0];
        // A record with only one argument leaves Rate at its current value, which is 0 on a new
        // instance.
        if (param.Args.Count > 1)
        {
            Rate = param.Args[1];
        }

        lifeStealParam = new MonsterStatusFactors.LifeStealParam();
        lifeStealParam.factor = Factor;
        lifeStealParam.rate = Rate;
    }
}
