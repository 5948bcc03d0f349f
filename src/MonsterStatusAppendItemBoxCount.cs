/*
 * Status effect that registers an ItemBoxAppendParam object, holding AppendItemBoxCount and
 * AppendRate, in the monster's StatusFactor.itemBoxAppendParam list instead of adding to a
 * counter. Apply copies the current fields into that object before adding it, and Revert removes
 * the same object by reference. For that reason the instance keeps one param object for its whole
 * active life. Serialize stores the count and then the rate, and Deserialize rebuilds the param
 * object from them.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonsterStatusAppendItemBoxCount :IMonsterStatus
{
    public int AppendItemBoxCount;
    public float AppendRate;

    private MonsterController monsterController;

    /// <summary>
    /// Revert finds this instance's entry in the monster's list by the identity of this object, not
    /// by its values.
    /// </summary>
    private MonsterStatusFactors.ItemBoxAppendParam appendParam =
        new MonsterStatusFactors.ItemBoxAppendParam();


    #region IMonsterStatus impl

    public eStatusTag Tag
    {
        get { return eStatusTag.AppendItemBoxCount; }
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
        appendParam.AppendCount = AppendItemBoxCount;
        appendParam.AppendRate = AppendRate;
        monster.StatusFactor.itemBoxAppendParam.Add(appendParam);
    }

    public void Revert(MonsterController monster)
    {
        monsterController = monster;
        monster.StatusFactor.itemBoxAppendParam.Remove(appendParam);
    }

    public void Reset(IMonsterStatus status)
    {
        MonsterStatusAppendItemBoxCount newStatus = status as MonsterStatusAppendItemBoxCount;
        if (newStatus != null)
        {
            AppendItemBoxCount = newStatus.AppendItemBoxCount;
            AppendRate = newStatus.AppendRate;
            Apply(monsterController);
        }
    }

    public bool Update()
    {
        return true;
    }

    public bool IsGood()
    {
        return AppendItemBoxCount > 0;
    }

    public bool IsBad()
    {
        return AppendItemBoxCount < 0;
    }

    public MonsterStatusObject Serialize()
    {
        var param = new List<float>();
        param.Add((float)AppendItemBoxCount);
        param.Add((float)AppendRate);

        return new MonsterStatusObject {StatusID = (int) this.Tag, Args = param};
    }

    public void Deserialize(MonsterStatusObject param)
    {
        AppendItemBoxCount = (int) param.Args[0];
        AppendRate = param.Args[1];

        // Replaces the param object with a fresh one filled from the restored values, so the next
        // Apply and Revert work on it.
        this.appendParam = new MonsterStatusFactors.ItemBoxAppendParam();
        this.appendParam.AppendCount = AppendItemBoxCount;
        this.appendParam.AppendRate = AppendRate;
    }

    #endregion
}
