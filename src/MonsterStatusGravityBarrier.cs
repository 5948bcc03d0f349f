/*
 * Turns on a gravity barrier for a monster while at least one such effect stays live, so several
 * can overlap. Apply sets the flag on the status factor and in the private enableBarrier field.
 * Revert clears both only when IsMonsterHasGravityBarrier finds no other live effect of this type,
 * skipping this instance and entries the monster reports as reverted.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class MonsterStatusGravityBarrier : IMonsterStatus {

    /// <summary>
    /// Private, but Reset can still read it from another instance because access in C# is granted
    /// per class.
    /// </summary>
    bool enableBarrier;
    MonsterController monsterController;

    public eStatusTag Tag { get { return eStatusTag.GravityBarrier; } }
    public eStatusCategory Category { get { return eStatusCategory.Defence; } }

    public bool IsMultiple() { return true; }

    public void Apply(MonsterController monster) {
        monsterController = monster;
        monster.StatusFactor.GravityBarrier = true;
        enableBarrier = true;
    }

    public void Revert(MonsterController monster) {
        monsterController = monster;
        // While a peer still holds the barrier, this instance's flag also stays true.
        if (!this.IsMonsterHasGravityBarrier(monster)) {
            monster.StatusFactor.GravityBarrier = false;
            enableBarrier = false;
        }
    }

    public void Reset(IMonsterStatus status) {
        MonsterStatusGravityBarrier st = status as MonsterStatusGravityBarrier;
        if (st == null)
            return;
        
        this.enableBarrier = st.enableBarrier;
        // Apply sets the flag back to true, so a false value copied from the source does not last.
        this.Apply(this.monsterController);
    }

    public bool Update() { return true; }
    /// <summary>
    /// Always rated good, whatever enableBarrier holds.
    /// </summary>
    public bool IsGood() { return true; }
    public bool IsBad() { return false; }

    public MonsterStatusObject Serialize() {
        MonsterStatusObject param = new MonsterStatusObject();
        param.StatusID = (int)this.Tag;
        // Stored as 1 or -1, and any positive argument reads back as true.
        int enableArg = (this.enableBarrier) ? 1 : -1;
        param.Args.Add(enableArg);
        return param;
    }

    public void Deserialize(MonsterStatusObject param) {
        this.enableBarrier = (param.Args[0] > 0) ? true : false;
    }

    bool IsMonsterHasGravityBarrier(MonsterController monster) {
        List<RuntimeStatusCondition> statusConditions = monster.Status.StatusConditions;
        return statusConditions.Any(s => s.Statistics.GetType().Equals(typeof(MonsterStatusGravityBarrier)) &&
                                    !s.Statistics.Equals(this) &&
                                    !monster.ContainsRevertedStatistics(s));
    }
    
}
