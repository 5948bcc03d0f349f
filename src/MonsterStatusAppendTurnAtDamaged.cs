/*
 * Status effect that adds AppendCount to StatusFactor.AppendTurnCountAtDamaged on Apply and
 * subtracts it on Revert. Reset reverts the old count, copies the new one and reapplies on the
 * monster recorded by the last Apply or Revert. The count is serialized as one float.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonsterStatusAppendTurnAtDamaged : IMonsterStatus
{
    public int AppendCount;

    private MonsterController monsterController;

    #region IMonsterStatus impl

    public eStatusTag Tag
    {
        get { return eStatusTag.AppendTurnAtDamaged; }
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
        monsterController = monster;
        monster.StatusFactor.AppendTurnCountAtDamaged += AppendCount;
    }

    public void Revert(MonsterController monster)
    {
        monsterController = monster;
        monster.StatusFactor.AppendTurnCountAtDamaged -= AppendCount;
    }

    public void Reset(IMonsterStatus status)
    {
        MonsterStatusAppendTurnAtDamaged newStatus = status as MonsterStatusAppendTurnAtDamaged;
        if (newStatus != null)
        {
            // Replacing old 2 with 1 removes 2 and then adds 1, a net -1.
            Revert(monsterController);
            AppendCount = newStatus.AppendCount;
            Apply(monsterController);
        }
    }

    public bool Update()
    {
        return true;
    }

    public bool IsGood()
    {
        // A negative count is good, a positive one is bad, and zero is neither.
        return AppendCount < 0;
    }

    public bool IsBad()
    {
        return AppendCount > 0;
    }

    public MonsterStatusObject Serialize()
    {
        var param = new List<float> {(float) AppendCount};

        return new MonsterStatusObject {StatusID = (int) this.Tag, Args = param};
    }

    public void Deserialize(MonsterStatusObject param)
    {
        AppendCount = (int) param.Args[0];
    }
    #endregion

}
