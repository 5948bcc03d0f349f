/// <summary>
/// Sets the monster's ReviveAllCount in StatusFactor to this status's count on Apply and zeroes it
/// on Revert. Reset copies a newer count and re-applies it, overwriting the previous value instead
/// of adding to it. A positive count counts as a buff, and the count is the single serialized
/// argument.
/// </summary>
public class MonsterStatusReviveAllCount : IMonsterStatus
{
    public int ReviveCount;

    private MonsterController monsterController;

    public eStatusTag Tag
    {
        get { return eStatusTag.ReviveAllCount; }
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
        monsterController = monster;
        monster.StatusFactor.ReviveAllCount = ReviveCount;
    }

    public void Revert(MonsterController monster)
    {
        monsterController = monster;
        // Zeroes the count whatever value it had reached.
        monster.StatusFactor.ReviveAllCount = 0;
    }

    public void Reset(IMonsterStatus status)
    {
        var target = status as MonsterStatusReviveAllCount;
        if (target != null)
        {
            ReviveCount = target.ReviveCount;
            Apply(monsterController);
        }
    }

    public bool Update()
    {
        return true;
    }

    public bool IsGood()
    {
        return ReviveCount > 0;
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
                ReviveCount
            }
        };
    }

    public void Deserialize(MonsterStatusObject param)
    {
        // The float is truncated toward zero.
        ReviveCount = (int) param.Args[0];
    }
}
