/*
 * Status effect that adds TurnCount to StatusFactor.AppendTurnCount on Apply and subtracts it on
 * Revert. Reset swaps in a new count on the monster cached by the last Apply or Revert.
 * isHideEffect leaves the factor alone and only makes IsGood and IsBad both false. Serialize
 * writes TurnCount, then 1 or -1 for the flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonsterStatusAppendTurn :IMonsterStatus
{
    public int TurnCount;
	public bool isHideEffect;

    private MonsterController monsterController;

    #region IMonsterStatus impl

    public eStatusTag Tag
    {
        get { return eStatusTag.AppendTurn; }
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
        monster.StatusFactor.AppendTurnCount += TurnCount;
    }

    public void Revert(MonsterController monster)
    {
        monsterController = monster;
        monster.StatusFactor.AppendTurnCount -= TurnCount;
    }

    public void Reset(IMonsterStatus status)
    {
        MonsterStatusAppendTurn newStatus = status as MonsterStatusAppendTurn;
        if (newStatus != null)
        {
            Revert(monsterController);
            TurnCount = newStatus.TurnCount;
            Apply(monsterController);
        }
    }

    public bool Update()
    {
        return true;
    }

    public bool IsGood()
    {
        // Fewer added turns counts as good: -1 is good and 2 is bad, unless the effect is hidden.
        return TurnCount < 0 && !isHideEffect;
    }

    public bool IsBad()
    {
        return TurnCount > 0 && !isHideEffect;
    }

    public MonsterStatusObject Serialize()
    {
        var param = new List<float> {(float) TurnCount,(float)(isHideEffect ? 1:-1)};

        return new MonsterStatusObject {StatusID = (int) this.Tag, Args = param};
    }

    public void Deserialize(MonsterStatusObject param)
    {
        TurnCount = (int) param.Args[0];
		// Data with a single argument leaves isHideEffect as it was; a stored -1 reads back as
		// false.
		if (param.Args.Count > 1) {
			isHideEffect = param.Args[1] > 0;
		}
    }

    #endregion

}
