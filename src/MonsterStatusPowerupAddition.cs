/// <summary>
/// Adds a flat Value to a monster's runtime attack on Apply and subtracts it on Revert, so stacked
/// instances sum. A positive value is a buff and a negative one a debuff. The value is the status's
/// single serialized argument.
/// </summary>
public class MonsterStatusPowerupAddition : IMonsterStatus
{    
    public int Value;
    private MonsterController monsterController;

    public eStatusTag Tag
    {
        get { return eStatusTag.PowerupAddition; }
    }
    
    public eStatusCategory Category
    {
        get
        {
            return eStatusCategory.None;
        }
    }

    public bool IsMultiple()
    {
        return true;
    }

    public void Apply(MonsterController monster)
    {
        monsterController = monster;
        // Example: attack 100 with Value 20 becomes 120, and Revert takes the same 20 off even if
        // other additions came in between.
        monster.Status.RuntimeStatus.Attack += Value;
    }

    public void Revert(MonsterController monster)
    {
        monsterController = monster;
        monster.Status.RuntimeStatus.Attack -= Value;
    }

    public void Reset(IMonsterStatus status)
    {
        var target = status as MonsterStatusPowerupAddition;
        if (target != null)
        {
            Revert(monsterController);
            Value = target.Value;
            // Reset reverts the old Value before applying the new one.
            Apply(monsterController);
        }
    }

    public bool Update()
    {
        return true;
    }

    public bool IsGood()
    {
        return Value > 0;
    }

    public bool IsBad()
    {
        return Value < 0;
    }

    public MonsterStatusObject Serialize()
    {
        return new MonsterStatusObject()
        {
            StatusID = (int) Tag,
            Args =
            {
                Value
            }
        };
    }

    public void Deserialize(MonsterStatusObject param)
    {
        // Truncates the float toward zero.
        Value = (int) param.Args[0];
    }
}
