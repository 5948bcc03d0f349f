/*
 * Multiplies a monster's attack factor by Factor on Apply and divides it back out on Revert.
 * Because each instance multiplies in its own factor, stacked copies combine by product. Reset
 * reverts the old factor before applying the new one, so only the newest stays from this instance.
 */
using UnityEngine;

public class MonsterStatusPowerup : IMonsterStatus
{    
    public float Factor = 1f;
    private MonsterController monsterController;

    public eStatusTag Tag
    {
        get { return eStatusTag.Powerup; }
    }

    public eStatusCategory Category
    {
        get { return eStatusCategory.Attack; }
    }

    public bool IsMultiple()
    {
        return true;
    }

    public void Apply(MonsterController monster)
    {
        // A factor within 0.001 of zero is replaced by 1 and kept, so a later Revert divides by 1.
        if (-0.001f < Factor && Factor < 0.001f)
        {
            Factor = 1f;
        }

        monsterController = monster;
        monster.StatusFactor.MultiplyAttackFactor(Factor);
    }

    public void Revert(MonsterController monster)
    {
        monsterController = monster;
        monster.StatusFactor.MultiplyAttackFactor(1f / Factor);
    }

    public void Reset(IMonsterStatus status)
    {
        var target = status as MonsterStatusPowerup;
        if (target != null)
        {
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
        // Factor 1 leaves attack unchanged and is neither a buff nor a debuff.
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
