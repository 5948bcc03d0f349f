/*
 * Status effect that adds the integer AppendHealRate to StatusFactor.AppendHealHpRate on Apply and
 * takes it back on Revert; several can be active at once and their rates sum. Reset undoes the
 * current rate, copies the new one and reapplies, all on the monster recorded by the latest Apply
 * or Revert. The rate is stored as one float and truncated back to int when read.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonsterStatusAppendHealHpRate :IMonsterStatus
{
    public int AppendHealRate;

    private MonsterController monsterController;

    #region IMonsterStatus impl

    public eStatusTag Tag
    {
        get { return eStatusTag.AppendHealHpRate; }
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
        monster.StatusFactor.AppendHealHpRate += AppendHealRate;
    }

    public void Revert(MonsterController monster)
    {
        monsterController = monster;
        monster.StatusFactor.AppendHealHpRate -= AppendHealRate;
    }

    public void Reset(IMonsterStatus status)
    {
        MonsterStatusAppendHealHpRate newStatus = status as MonsterStatusAppendHealHpRate;
        if (newStatus != null)
        {
            // Order matters: when rate 10 is replaced by 25, the factor first loses 10 and then
            // gains 25.
            Revert(monsterController);
            AppendHealRate = newStatus.AppendHealRate;
            Apply(monsterController);
        }
    }

    public bool Update()
    {
        return true;
    }

    public bool IsGood()
    {
        return AppendHealRate > 0;
    }

    public bool IsBad()
    {
        return AppendHealRate < 0;
    }

    public MonsterStatusObject Serialize()
    {
        var param = new List<float> {(float) AppendHealRate};

        return new MonsterStatusObject {StatusID = (int) this.Tag, Args = param};
    }

    public void Deserialize(MonsterStatusObject param)
    {
        AppendHealRate = (int) param.Args[0];
    }

    #endregion

}
