/*
 * Protects a monster against a list of status tags by adding them to StatusFactor's
 * ProtectStatusIdList on Apply and removing them on Revert. The shared list can hold a tag more
 * than once when several instances protect it. Revert removes one occurrence per tag, so another
 * instance's protection remains. The tags travel as float arguments.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonsterStatusProtectStatusAilment : IMonsterStatus
{
    private MonsterController monsterController;
    public List<eStatusTag> ProtectIDList = new List<eStatusTag>();

    public eStatusTag Tag
    {
        get { return eStatusTag.ProtectStatusAilment; }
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
        monster.StatusFactor.ProtectStatusIdList.AddRange(ProtectIDList);
    }

    public void Revert(MonsterController monster)
    {
        monsterController = monster;
        foreach (var id in ProtectIDList)
        {
            // List.Remove drops only the first match, so a tag added twice stays protected after
            // one Revert.
            monster.StatusFactor.ProtectStatusIdList.Remove(id);
        }
    }

    public void Reset(IMonsterStatus status)
    {
        var target = status as MonsterStatusProtectStatusAilment;
        if (target != null)
        {
            // Assigns the other instance's list object itself, so both statuses then share one
            // list.
            ProtectIDList = target.ProtectIDList;
            Apply(monsterController);
        }
    }

    public bool Update()
    {
        return true;
    }

    public bool IsGood()
    {
        return true;
    }

    public bool IsBad()
    {
        return false;
    }

    public MonsterStatusObject Serialize()
    {
        var ret = new MonsterStatusObject();
        ret.StatusID = (int)Tag;

        foreach (var id in ProtectIDList)
        {
            ret.Args.Add((int)id);
        }

        return ret;
    }

    public void Deserialize(MonsterStatusObject param)
    {
        // Appends to whatever the list already holds.
        foreach (var arg in param.Args)
        {
            // Rounds to the nearest int so float storage error cannot shift the tag before the
            // cast.
            var p = Mathf.RoundToInt(arg);
            ProtectIDList.Add((eStatusTag)p);
        }
    }
}
