/// <summary>
/// Stuns a monster on Apply through its Stun method and calls RecoveryStun on Revert, tracking the
/// state in IsStun. IsMultiple reports false, and the status is always classed as bad. IsStun is
/// serialized as 1 or -1 and read back as true for any positive value.
/// </summary>
public class MonsterStatusStun : IMonsterStatus
{    
    public bool IsStun;
    private MonsterController monsterController;

    public eStatusTag Tag
    {
        get { return eStatusTag.Stun; }
    }

    public eStatusCategory Category
    {
        get { return eStatusCategory.Special; }
    }

    public bool IsMultiple()
    {
        return false;
    }

    public void Apply(MonsterController monster)
    {
        monsterController = monster;
        IsStun = true;
        monster.Stun();
    }

    public void Revert(MonsterController monster)
    {
        monsterController = monster;
        IsStun = false;
        monster.RecoveryStun();
    }

    public void Reset(IMonsterStatus s)
    {
        var target = s as MonsterStatusStun;
        if (target != null)
        {
            IsStun = target.IsStun;
            // Re-applying calls Stun again on the controller stored by an earlier Apply or Revert.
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
        return true;
    }

    public MonsterStatusObject Serialize()
    {
        var obj = new MonsterStatusObject();
        obj.StatusID = (int)Tag;
        var param = IsStun ? 1 : -1;
        obj.Args.Add(param);
        return obj;
    }

    public void Deserialize(MonsterStatusObject param)
    {
        IsStun = param.Args[0] > 0f;
    }
}
