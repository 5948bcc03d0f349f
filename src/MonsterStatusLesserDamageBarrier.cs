/*
 * Keeps the monster's LesserDamageBarrierThreshold at the highest threshold among the active
 * barrier statuses of this type. Apply raises the shared value only when this instance beats every
 * other unreverted barrier. Revert recomputes it from the remaining ones, falling to 0 when none
 * are left. GetMaxBarrier does the scan that both methods rely on.
 */
using System.Linq;

public class MonsterStatusLesserDamageBarrier : IMonsterStatus
{
    public int BarrierThreshold;
    private MonsterController monsterController;

    public eStatusTag Tag
    {
        get { return eStatusTag.LesserDamageBarrier; }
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

        // Example: with others at 30 and 50, a threshold of 40 leaves the shared value alone,
        // while 60 sets it to 60.
        if (GetMaxBarrier(monster) < BarrierThreshold)
        {
            monster.StatusFactor.LesserDamageBarrierThreshold = BarrierThreshold;
        }
    }

    public void Revert(MonsterController monster)
    {
        monsterController = monster;
        // Example: reverting the 60 barrier while 30 and 50 remain sets the threshold back to 50.
        monster.StatusFactor.LesserDamageBarrierThreshold = GetMaxBarrier(monsterController);
    }

    public void Reset(IMonsterStatus status)
    {
        var target = status as MonsterStatusLesserDamageBarrier;
        if (target != null)
        {
            BarrierThreshold = target.BarrierThreshold;
            Apply(monsterController);
        }
    }

    public bool Update()
    {
        return true;
    }

    public bool IsGood()
    {
        // Only a positive threshold counts as a buff.
        return BarrierThreshold > 0;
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
                BarrierThreshold
            }
        };
    }

    public void Deserialize(MonsterStatusObject param)
    {
        // The float argument is truncated toward zero by the cast.
        BarrierThreshold = (int) param.Args[0];
    }

    private int GetMaxBarrier(MonsterController monster)
    {
        // Starting at 0 means that no other barrier, or only negative thresholds, yields 0.
        var ret = 0;

        var statusConditions = monster.Status.StatusConditions;
        var otherBarrierList = statusConditions.Where(s => s.Statistics.GetType().Equals(typeof(MonsterStatusLesserDamageBarrier)) && !s.Statistics.Equals(this) && !monster.ContainsRevertedStatistics(s))
                                     .Select(s => s.Statistics as MonsterStatusLesserDamageBarrier)
                                     .ToList();
        if (otherBarrierList.Count > 0)
        {
            foreach (var barrier in otherBarrierList)
            {
                if (barrier.BarrierThreshold >= ret)
                {
                    ret = barrier.BarrierThreshold;
                }
            }
        }

        return ret;
    }
}
