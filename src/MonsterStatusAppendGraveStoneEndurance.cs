/*
 * Status effect that adds AppendEndurance to StatusFactor.AppendGraveStoneEndurance on Apply and
 * removes it on Revert. Reset swaps the old value for a new one on the monster recorded by the
 * last Apply or Revert. The amount is serialized as one float.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonsterStatusAppendGraveStoneEndurance :IMonsterStatus
{
    private MonsterController monsterController;

    public int AppendEndurance;

    #region IMonsterStatus impl

    public eStatusTag Tag
    {
        get { return eStatusTag.AppendGraveStoneEndurance; }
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
        monster.StatusFactor.AppendGraveStoneEndurance += AppendEndurance;
    }

    public void Revert(MonsterController monster)
    {
        monsterController = monster;
        monster.StatusFactor.AppendGraveStoneEndurance -= AppendEndurance;
    }

    public void Reset(IMonsterStatus status)
    {
        MonsterStatusAppendGraveStoneEndurance newStatus = status as MonsterStatusAppendGraveStoneEndurance;
        if (newStatus != null)
        {
            // Reverting before the overwrite removes exactly what was added; with old 3 and new 1
            // the factor drops by 2.
            Revert(monsterController);
            AppendEndurance = newStatus.AppendEndurance;
            Apply(monsterController);
        }
    }

    public bool Update()
    {
        return true;
    }

    public bool IsGood()
    {
        // The sign reads the other way round from the count statuses: a negative amount is good, a
        // positive one is bad, and zero is neither.
        return AppendEndurance < 0;
    }

    public bool IsBad()
    {
        return AppendEndurance > 0;
    }

    public MonsterStatusObject Serialize()
    {
        var param = new List<float> {(float) AppendEndurance};

        return new MonsterStatusObject {StatusID = (int) this.Tag, Args = param};
    }

    public void Deserialize(MonsterStatusObject param)
    {
        AppendEndurance = (int) param.Args[0];
    }

    #endregion

}
