/*
 * Sets a monster's NatureFactor from this status and zeroes it on Revert. Reset keeps whichever
 * factor is larger, so a weaker incoming Nature status leaves the current one in place. Only a
 * positive factor counts as a buff, and the factor is the single serialized argument.
 */
using UnityEngine;

public class MonsterStatusNature : IMonsterStatus
{    
    public float Factor;
    private MonsterController monsterController;

    public eStatusTag Tag
    {
        get { return eStatusTag.Nature; }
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
        monster.StatusFactor.NatureFactor = Factor;
    }

    public void Revert(MonsterController monster)
    {
        monsterController = monster;
        // Writes 0 whatever value was there before, including the 1 set by the invincible status.
        monster.StatusFactor.NatureFactor = 0f;
    }

    public void Reset(IMonsterStatus status)
    {
        var target = status as MonsterStatusNature;
        // Example: holding 0.3, an incoming 0.5 replaces it and re-applies, while 0.2 changes
        // nothing.
        if (target != null && target.Factor > Factor)
        {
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
        return Factor > 0f;
    }

    public bool IsBad()
    {
        return false;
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
