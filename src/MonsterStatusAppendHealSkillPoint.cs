/*
 * Status effect that adds AppendHealCount to StatusFactor.AppendHealSkillPoint on Apply and
 * subtracts it on Revert, so multiple instances stack on that shared sum. Reset acts on the
 * monster cached by the previous Apply or Revert, swapping the old amount for the new one, and
 * ignores statuses of any other type. One float holds the count when serialized.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonsterStatusAppendHealSkillPoint :IMonsterStatus {
    public int AppendHealCount;

    private MonsterController monsterController;

    #region IMonsterStatus impl

    public eStatusTag Tag
    {
        get { return eStatusTag.AppendHealSkillPoint; }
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
        monster.StatusFactor.AppendHealSkillPoint += AppendHealCount;
    }

    public void Revert(MonsterController monster)
    {
        monsterController = monster;
        monster.StatusFactor.AppendHealSkillPoint -= AppendHealCount;
    }

    public void Reset(IMonsterStatus status)
    {
        MonsterStatusAppendHealSkillPoint newStatus = status as MonsterStatusAppendHealSkillPoint;
        if (newStatus != null)
        {
            // Removing the old amount first keeps the factor exact; going from old 2 to new 0
            // leaves a net -2.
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
