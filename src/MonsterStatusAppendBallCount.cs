/*
 * Status effect that carries a ball count bonus. It does not edit the monster's StatusFactor; it
 * passes itself to the monster's card controller through NotificateBallCountChanged, with true on
 * Apply and false on Revert. Monsters that are not a MonsterCardController only have their
 * reference stored. Serialize writes AppendBallCount and then ReallyAppendCount as floats, and
 * Deserialize reads them back in that order, truncating each to int.
 */
using System.Collections.Generic;
using UnityEngine;


public class MonsterStatusAppendBallCount :IMonsterStatus
{
    public int AppendBallCount;
    public int ReallyAppendCount;

    private MonsterController monsterController;

    #region IMonsterStatus impl

    public eStatusTag Tag
    {
        get { return eStatusTag.AppendBallCount; }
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
        MonsterCardController cardCon = monster as MonsterCardController;
        if (cardCon != null) {
            cardCon.NotificateBallCountChanged(this, true);
        }
	}

	public void Revert(MonsterController monster)
	{
        monsterController = monster;

        MonsterCardController cardCon = monster as MonsterCardController;
        if (cardCon != null)
        {
            cardCon.NotificateBallCountChanged(this, false);
        }
	}
    public void Reset(IMonsterStatus status)
    {
        MonsterStatusAppendBallCount newStatus = status as MonsterStatusAppendBallCount;
        if (newStatus != null)
        {
            AppendBallCount = newStatus.AppendBallCount;
            // Reapplies to the monster stored by the last Apply or Revert. The card controller is
            // notified with true again, and because this same instance is passed it sees the
            // updated AppendBallCount.
            Apply(monsterController);
        }
    }

    public bool Update()
    {
        return true;
    }

    public bool IsGood()
    {
        // A count of zero is neither good nor bad.
        return AppendBallCount > 0;
    }

    public bool IsBad()
    {
        return AppendBallCount < 0;
    }

    public MonsterStatusObject Serialize()
    {
        var param = new List<float> {(float) AppendBallCount, (float) ReallyAppendCount};

        return new MonsterStatusObject {StatusID = (int) this.Tag, Args = param};
    }

    public void Deserialize(MonsterStatusObject param)
    {
        AppendBallCount = (int) param.Args[0];
        ReallyAppendCount = (int) param.Args[1];
    }

    #endregion

}
