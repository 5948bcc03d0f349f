/*
 * Status effect that adds AppendHealCount to StatusFactor.AppendHealBallCount on Apply and
 * subtracts it on Revert, so stacked instances sum on the shared factor. Reset relies on the
 * monster stored by an earlier Apply or Revert and does nothing for a status of another type. Only
 * the count is serialized.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonsterStatusAppendHealBallCount :IMonsterStatus {
    public int AppendHealCount;

    private MonsterController monsterController;

    #region IMonsterStatus impl

    public eStatusTag Tag
    {
        get { return eStatusTag.AppendHealBallCount; }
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
        monster.StatusFactor.AppendHealBallCount += AppendHealCount;
    }

    public void Revert(MonsterController monster)
    {
        monsterController = monster;
        monster.StatusFactor.AppendHealBallCount -= AppendHealCount;
    }

    public void Reset(IMonsterStatus status)
    {
        MonsterStatusAppendHealBallCount newStatus = status as MonsterStatusAppendHealBallCount;
        if (newStatus != null)
        {
            // Runs before the count changes, so the old amount is the one removed; going from old
            // 1 to new 4 gives a net +3.
            Revert(monsterController);
            AppendHealCount = newStatus.AppendHealCount;
            Apply(monsterController);
        }
    }

    public bool Update()
    {
        return true;
    }

    public bool IsGood()
    {
        // Zero is neither good nor bad.
        return AppendHealCount > 0;
    }

    public bool IsBad()
    {
        return AppendHealCount < 0;
    }

    public MonsterStatusObject Serialize()
    {
        var param = new List<float> {(float) AppendHealCount};

        return new MonsterStatusObject {StatusID = (int) this.Tag, Args = param};
    }

    public void Deserialize(MonsterStatusObject param)
    {
        AppendHealCount = (int) param.Args[0];
    }

    #endregion

}
