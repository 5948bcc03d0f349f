/*
 * Keeps a monster marked as healing all members while at least one copy of this status is active
 * on it. Apply always sets the shared HealsAllMembers flag in StatusFactor. Revert clears it only
 * when no other unreverted copy of this same type remains in the monster's status conditions, so
 * stacked copies can be taken off one at a time. The instance's own flag is serialized as 1 or -1.
 */
using System.Linq;

public class MonsterStatusHealsAllMembers : IMonsterStatus
{
    private bool HealsAll;
    private MonsterController monsterController;

    public eStatusTag Tag
    {
        get { return eStatusTag.HealsAllMembers; }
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
        monster.StatusFactor.HealsAllMembers = true;
        HealsAll = true;
    }

    public void Revert(MonsterController monster)
    {
        monsterController = monster;
        // Another live copy keeps the flag set, so removing one of two stacked copies leaves
        // HealsAllMembers true.
        if (!IsMonsterHasHealsAll(monster))
        {
            monster.StatusFactor.HealsAllMembers = false;
            HealsAll = false;
        }
    }

    public void Reset(IMonsterStatus status)
    {
        var target = status as MonsterStatusHealsAllMembers;
        if (target != null)
        {
            HealsAll = target.HealsAll;
            // Needs an earlier Apply or Revert on this instance to have stored the controller.
            Apply(monsterController);
        }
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
        return new MonsterStatusObject()
        {
            StatusID = (int)Tag,
            Args =
            {
                HealsAll ? 1f : -1f
            }
        };
    }

    public void Deserialize(MonsterStatusObject param)
    {
        // Any positive first argument reads as true; the -1 written by Serialize reads as false.
        HealsAll = param.Args[0] > 0f;
    }

    private bool IsMonsterHasHealsAll(MonsterController monster)
    {
        var statusConditions = monster.Status.StatusConditions;
        // Matches by exact runtime type, skipping this instance and any status the monster already
        // counts as reverted.
        return statusConditions.Any(s =>
            s.Statistics.GetType().Equals(typeof(MonsterStatusHealsAllMembers)) &&
            !s.Statistics.Equals(this) && !monster.ContainsRevertedStatistics(s));
    }
}
