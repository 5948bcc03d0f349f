/*
 * Keeps the IsPenetrate flag in a monster's StatusFactor set while any copy of this status is
 * active. Apply sets the flag. Revert sets it from whether another unreverted copy of the same
 * type remains, so removing one of several copies keeps it on. Reset does nothing, and the
 * instance's flag is serialized as 1 or -1.
 */
using System.Linq;

public class MonsterStatusPenetrate : IMonsterStatus
{
    private bool penetrate;

    public eStatusTag Tag
    {
        get { return eStatusTag.Penetrate; }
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
        // The chained assignment gives the field and the shared flag the same value.
        penetrate = monster.StatusFactor.IsPenetrate = true;
    }

    public void Revert(MonsterController monster)
    {
        // A false result from the scan turns the shared flag off, and only when this was the last
        // copy.
        penetrate = monster.StatusFactor.IsPenetrate = IsMonsterHasPenetrate(monster);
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
        var param = penetrate ? 1 : -1;
        obj.Args.Add(param);
        return obj;
    }

    public void Deserialize(MonsterStatusObject param)
    {
        // Any positive argument reads as true.
        penetrate = param.Args[0] > 0f;
    }

    private bool IsMonsterHasPenetrate(MonsterController monster)
    {
        var statusConditions = monster.Status.StatusConditions;
        return statusConditions.Any(s =>
            s.Statistics.GetType().Equals(typeof(MonsterStatusPenetrate)) && !s.Statistics.Equals(this) &&
            !monster.ContainsRevertedStatistics(s));
    }
}
