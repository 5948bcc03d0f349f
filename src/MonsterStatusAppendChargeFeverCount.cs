/*
 * Status effect that adds AppendChargeCount to the monster's StatusFactor.AppendChargeFeverCount
 * on Apply and subtracts the same amount on Revert, so the shared factor holds the sum of every
 * active instance. Apply and Revert record the monster, so Reset can later act on it without being
 * passed one. Serialization stores only the count, as a single float.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonsterStatusAppendChargeFeverCount :IMonsterStatus
{
    public int AppendChargeCount;

    private MonsterController monsterController;

    #region IMonsterStatus impl

    public eStatusTag Tag
    {
        get { return eStatusTag.AppendChargeFeverCount; }
    }

    public eStatusCategory Category
    {
        get { return eStatusCategory.Special; }
    }

    public bool IsMultiple()
    {
        return true;
    }

    public void Apply(MonsterController monster)
    {
        monsterController = monster;
        monster.StatusFactor.AppendChargeFeverCount += AppendChargeCount;
    }

    public void Revert(MonsterController monster)
    {
        monsterController = monster;
        monster.StatusFactor.AppendChargeFeverCount -= AppendChargeCount;
    }

    /// <summary>
    /// Reset reverts the previous amount on the stored monster, then applies the new count.
    /// </summary>
    public void Reset(IMonsterStatus status)
    {
        MonsterStatusAppendChargeFeverCount newStatus = status as MonsterStatusAppendChargeFeverCount;
        if (newStatus != null)
        {
            // Revert must run while AppendChargeCount still holds the old value. For example,
            // going from old 2 to new 5 subtracts 2 and then adds 5, a net +3 on the factor.
            Revert(monsterController);
            AppendChargeCount = newStatus.AppendChargeCount;
            Apply(monsterController);
        }
    }

    public bool Update()
    {
        return true;
    }

    public bool IsGood()
    {
        return AppendChargeCount > 0;
    }

    public bool IsBad()
    {
        return AppendChargeCount < 0;
    }

    public MonsterStatusObject Serialize()
    {
        var param = new List<float> {(float) AppendChargeCount};

        return new MonsterStatusObject {StatusID = (int) this.Tag, Args = param};
    }

    public void Deserialize(MonsterStatusObject param)
    {
        AppendChargeCount = (int) param.Args[0];
    }

    #endregion

}
