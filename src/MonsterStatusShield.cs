/*
 * Multiplies a monster's shield factor in StatusFactor by Factor on Apply and divides it back out
 * on Revert, so stacked shields combine by product. A factor below 1 counts as a buff and above 1
 * as a debuff. The controller field is named monster and holds the last controller passed to Apply
 * or Revert.
 */
using UnityEngine;

public class MonsterStatusShield : IMonsterStatus
{
    private MonsterController monster;
    public float Factor = 1f;

    public eStatusTag Tag
    {
        get { return eStatusTag.Shield; }
    }

    public eStatusCategory Category
    {
        get { return eStatusCategory.Defence; }
    }
    
    public bool IsMultiple()
    {
        return true;
    }

    public void Apply( MonsterController mc )
    {
        var _ = Utility.RoundUp(Factor, 3);

        monster = mc;
        // Example: two shields of 0.8 and 0.5 give 0.4; reverting the 0.8 one leaves 0.5.
        mc.StatusFactor.MultiplyShieldFactor( Factor );
    }

    public void Revert( MonsterController mc )
    {
        monster = mc;
        mc.StatusFactor.MultiplyShieldFactor( 1f / Factor );
    }

    public void Reset(IMonsterStatus status)
    {
        var target = status as MonsterStatusShield;
        if (target != null)
        {
            // The old factor is divided out before the new one is applied, so only the newest
            // stays on the monster.
            Revert(monster);
            Factor = target.Factor;
            Apply(monster);
        }
    }

    public bool Update()
    {
        return true;
    }
    
    public bool IsGood()
    {
        // Lower than 1 is good here, the reverse of Powerup's test.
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
