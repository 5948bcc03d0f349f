/*
 * Switches a monster's attack range to all targets while any copy of this status is active. Apply
 * sets AttackRange to All. Revert sets it back to Single only when no other unreverted copy of
 * this type remains. Reset does nothing, and the flag is serialized as 1 or -1.
 */
using System.Linq;

public class MonsterStatusWhole : IMonsterStatus
{    
    private bool whole;

    public eStatusTag Tag
    {
        get { return eStatusTag.Whole; }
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
        monster.AttackRange = eAttackRange.All;
        whole = true;
    }

    public void Revert(MonsterController monster)
    {
        if (!IsMonsterHasWhole(monster))
        {
            // Restores Single, not whatever range the monster had before Apply.
            monster.AttackRange = eAttackRange.Single;
            whole = false;
        }
    }

    public void Reset(IMonsterStatus status)
    {
    }

    public bool Update()
    {
        return true;
    }

    public bool IsGood()
    {
        return true;
    }

    public bool IsBad()
    {
        return false;
    }

    public MonsterStatusObject Serialize()
    {
        var obj = new MonsterStatusObject();
        obj.StatusID = (int)Tag;
        var param = whole ? 1 : -1;
        obj.Args.Add(param);
        return obj;
    }

    public void Deserialize(MonsterStatusObject param)
    {
        // Any positive argument reads as true.
        whole = param.Args[0] > 0f;
    }

    private bool IsMonsterHasWhole(MonsterController monster)
    {
        var statusConditions = monster.Status.StatusConditions;
        // Matches the exact type, excluding this instance and statuses the monster reports as
        // reverted; the penetrate and heal-all statuses use the same test.
        return statusConditions.Any(s =>
            s.Statistics.GetType().Equals(typeof(MonsterStatusWhole)) && !s.Statistics.Equals(this) &&
            !monster.ContainsRevertedStatistics(s));
    }
}
