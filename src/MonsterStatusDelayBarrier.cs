/*
 * Turns on a delay barrier for a monster and keeps it on while any other live effect of this type
 * remains. Apply sets the flag on both the status factor and this instance in one chained
 * assignment. Revert sets both to the result of IsMonsterHasDelayBarrier, which looks for other
 * effects of this type that are neither this instance nor listed as reverted.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class MonsterStatusDelayBarrier : IMonsterStatus {

    public bool EnableDelayBarrier = false;
    MonsterController monsterController;

    public eStatusTag Tag { get { return eStatusTag.DelayBarrier; } }
    public eStatusCategory Category { get { return eStatusCategory.Defence; } }

    public bool IsMultiple() { return true; }

    public void Apply(MonsterController monster) {
        monsterController = monster;
        this.EnableDelayBarrier = monster.StatusFactor.IsEnableDelayBarrier = true;
    }

    public void Revert(MonsterController monster) {
        monsterController = monster;
        // This can leave the flag true when a peer still holds the barrier.
        this.EnableDelayBarrier = monster.StatusFactor.IsEnableDelayBarrier = IsMonsterHasDelayBarrier(monster);
    }

    public void Reset(IMonsterStatus status) {
        MonsterStatusDelayBarrier st = status as MonsterStatusDelayBarrier;

        if (st == null)
            return;
        
        this.EnableDelayBarrier = st.EnableDelayBarrier;
        // Apply forces the flag back to true, overriding the copied value.
        this.Apply(this.monsterController);
    }

    public bool Update() { return true; }
    /// <summary>
    /// Good only while the flag is set, so after a Revert with no live peers it reports false.
    /// </summary>
    public bool IsGood() { return this.EnableDelayBarrier; }
    public bool IsBad() { return false; }

    public MonsterStatusObject Serialize() {
        MonsterStatusObject param = new MonsterStatusObject();
        param.StatusID = (int)this.Tag;
        // Stored as 1 or -1, and any positive value reads back as true.
        int enableArg = (this.EnableDelayBarrier) ? 1 : -1;
        param.Args.Add(enableArg);
        return param;
    }

    public void Deserialize(MonsterStatusObject param) {
        this.EnableDelayBarrier = (param.Args[0] > 0) ? true : false;
    }

    bool IsMonsterHasDelayBarrier(MonsterController monster) {
        List<RuntimeStatusCondition> statusConditions = monster.Status.StatusConditions;
        return statusConditions.Any(s => s.Statistics.GetType().Equals(typeof(MonsterStatusDelayBarrier)) &&
                                    !s.Statistics.Equals(this) &&
                                    !monster.ContainsRevertedStatistics(s));
    }

}
