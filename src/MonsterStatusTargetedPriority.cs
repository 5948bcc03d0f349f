/*
 * Sets a monster's TargetedPriority from this status. Apply overwrites the shared value with this
 * instance's factor. Revert hands the value to the last remaining unreverted instance of the same
 * type in the monster's status conditions, or 0 if none remain. Reset copies a newer factor and
 * re-applies it.
 */
using System.Linq;

public class MonsterStatusTargetedPriority : IMonsterStatus
{
    public int Factor;

    private MonsterController monsterController;

    public eStatusTag Tag
    {
        get { return eStatusTag.TargetedPriority; }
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
        monsterController = monster;
        monster.StatusFactor.TargetedPriority = Factor;
    }

    public void Revert(MonsterController monster)
    {
        monsterController = monster;
        // Example: with instances holding 5 and 8 in that list order, reverting the 8 restores 5,
        // and reverting the only instance sets 0.
        monster.StatusFactor.TargetedPriority = GetLastPriority(monster);
    }

    public void Reset(IMonsterStatus status)
    {
        var target = status as MonsterStatusTargetedPriority;
        if (target != null)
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
        // The sign decides buff or debuff, and 0 is neither.
        return Factor > 0;
    }

    public bool IsBad()
    {
        return Factor < 0;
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
        Factor = (int) param.Args[0];
    }

    private int GetLastPriority(MonsterController monster)
    {
        var statusConditions = monster.Status.StatusConditions;
        // LastOrDefault takes the final match in StatusConditions order, skipping this instance
        // and any already reverted.
        var lastTargetedPriority = statusConditions.Where(s => s.Statistics.GetType().Equals(typeof(MonsterStatusTargetedPriority)) && !s.Statistics.Equals(this) && !monster.ContainsRevertedStatistics(s))
                                                   .Select(s => s.Statistics as MonsterStatusTargetedPriority)
                                                   .LastOrDefault();

        // No match gives 0.
        return lastTargetedPriority == null ? 0 : lastTargetedPriority.Factor;
    }
}
