/*
 * Multiplies the monster's super shield factor in StatusFactor by Factor on Apply and by its
 * inverse on Revert. Stacked instances therefore multiply together, and each can be removed on its
 * own. As with the shield status, below 1 is a buff and above 1 a debuff, and Reset swaps the old
 * factor for the new one.
 */
using UnityEngine;

public class MonsterStatusSuperShield : IMonsterStatus
{
    private MonsterController monsterController;
    public float Factor = 1f;

    public eStatusTag Tag
    {
        get { return eStatusTag.SuperShield; }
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
        // Example: factors 0.5 and 0.5 give 0.25; reverting one brings it back to 0.5.
        monster.StatusFactor.MultiplySuperShieldFactor(Factor);
    }

    public void Revert(MonsterController monster)
    {
        monsterController = monster;
        monster.StatusFactor.MultiplySuperShieldFactor(1f / Factor);
    }

    public void Reset(IMonsterStatus status)
    {
        var target = status as MonsterStatusSuperShield;
        if (target != null)
        {
            // The old factor is divided out before the new one is applied, so only the newest
            // stays on the monster.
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
        // Lower than 1 is good, matching the shield status.
        return Factor < 1f;
    }

    public bool IsBad()
    {
        return Factor > 1f;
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
