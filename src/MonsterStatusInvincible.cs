/*
 * Its only effect on Apply is to set the shared NatureFactor to 1, while Revert just records the
 * controller and leaves that factor as it is. It carries no arguments, so Serialize writes only
 * the status ID and Deserialize reads nothing.
 */
using UnityEngine;

public class MonsterStatusInvincible : IMonsterStatus
{
    private MonsterController monsterController;

    public eStatusTag Tag
    {
        get { return eStatusTag.Invincible; }
    }

    public eStatusCategory Category
    {
        get
        {
            return eStatusCategory.None;
        }
    }
    
    public bool IsMultiple()
    {
        return false;
    }

    public void Apply(MonsterController monster)
    {
        monsterController = monster;
        monster.StatusFactor.NatureFactor = 1f;
    }

    public void Revert(MonsterController monster)
    {
        monsterController = monster;
    }

    public void Reset(IMonsterStatus status)
    {
        var target = status as MonsterStatusInvincible;
        if (target != null)
        {
            // Re-applies with the controller stored by an earlier Apply or Revert.
            Apply(monsterController);
        }
    }

    public bool Update()
    {
        return true;
    }

    public bool IsGood()
    {
        return false;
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
        };
    }

    public void Deserialize(MonsterStatusObject param)
    {
    }
}
