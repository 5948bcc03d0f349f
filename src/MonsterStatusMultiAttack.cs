/// <summary>
/// Sets the monster's AttackCount in StatusFactor to this status's count on Apply and puts it back
/// to 1 on Revert. Reset copies a newer count and re-applies it over the old one. The count is the
/// single serialized argument; above 1 counts as a buff and below 1 as a debuff.
/// </summary>
public class MonsterStatusMultiAttack : IMonsterStatus
{    
    public int MultiAttackCount = 1;
    private MonsterController monsterController;

    public eStatusTag Tag
    {
        get { return eStatusTag.MultiAttack; }
    }

    public eStatusCategory Category
    {
        get
        {
            return eStatusCategory.Attack;
        }
    }

    public bool IsMultiple()
    {
        return false;
    }

    public void Apply(MonsterController monster)
    {
        monsterController = monster;
        // Overwrites rather than adds, so the last applied count wins.
        monster.StatusFactor.AttackCount = MultiAttackCount;
    }

    public void Revert(MonsterController monster)
    {
        monsterController = monster;
        // Restores 1, the same default the field starts at, whatever count was there before Apply.
        monster.StatusFactor.AttackCount = 1;
    }

    public void Reset(IMonsterStatus status)
    {
        var target = status as MonsterStatusMultiAttack;
        if (target != null)
        {
            MultiAttackCount = target.MultiAttackCount;
            Apply(monsterController);
        }
    }

    public bool Update()
    {
        return true;
    }

    public bool IsGood()
    {
        return MultiAttackCount > 1;
    }

    public bool IsBad()
    {
        return MultiAttackCount < 1;
    }

    public MonsterStatusObject Serialize()
    {
        return new MonsterStatusObject()
        {
            StatusID = (int) Tag,
            Args =
            {
                MultiAttackCount
            }
        };
    }

    public void Deserialize(MonsterStatusObject param)
    {
        // The stored float is truncated to an int, so 2.9 would load as 2.
        MultiAttackCount = (int) param.Args[0];
    }
}
