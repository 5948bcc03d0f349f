/*
 * Blocks healing on a monster while at least one such effect stays live, so several can overlap.
 * Apply sets the block both on the monster's status factor and on this instance. Revert lifts it
 * only when IsMonsterHasCanNotHeal finds no other live effect of this type, skipping this instance
 * and entries the monster reports as reverted.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class MonsterStatusCanNotHeal : IMonsterStatus {

    public bool CanNotHeal = true;
    MonsterController monsterController;

    public eStatusTag Tag { get { return eStatusTag.CanNotHeal; } }
    public eStatusCategory Category { get { return eStatusCategory.Defence; } }

    public bool IsMultiple() { return true; }

    // 回復無効
    public void Apply(MonsterController monster) {
        monsterController = monster;
        monster.StatusFactor.CanNotHeal = true;
        CanNotHeal = true;
    }

    // 回復無効解除
    public void Revert(MonsterController monster) {
        monsterController = monster;
        // If another effect still holds, both the factor and this instance's flag stay true.
        if (!this.IsMonsterHasCanNotHeal(monster)) {
            monster.StatusFactor.CanNotHeal = false;
            CanNotHeal = false;
        }
    }

    public void Reset(IMonsterStatus status) {
        MonsterStatusCanNotHeal st = status as MonsterStatusCanNotHeal;
        if (st == null)
            return;
        
        this.CanNotHeal = st.CanNotHeal;
        // Apply sets the flag back to true, so a false value copied from the source is
        // overwritten.
        this.Apply(this.monsterController);
    }

    public bool Update() { return true; }
    public bool IsGood() { return false; }
    public bool IsBad() { return this.CanNotHeal; }

    public MonsterStatusObject Serialize() {
        MonsterStatusObject param = new MonsterStatusObject();
        param.StatusID = (int)this.Tag;
        // Booleans are stored as 1 or -1, and Deserialize treats any positive value as true.
        int canNotHealArg = (this.CanNotHeal) ? 1 : -1;
        param.Args.Add(canNotHealArg);
        return param;
    }

    public void Deserialize(MonsterStatusObject param) {
        this.CanNotHeal = (param.Args[0] > 0) ? true : false;
    }

    // 状態一覧に、回復無効を持っているか調べる
    bool IsMonsterHasCanNotHeal(MonsterController monster) {
        // Matches the exact type through GetType, so derived types would not count as peers.
        List<RuntimeStatusCondition> statusConditions = monster.Status.StatusConditions;
        return statusConditions.Any(s => s.Statistics.GetType().Equals(typeof(MonsterStatusCanNotHeal)) &&
                                    !s.Statistics.Equals(this) &&
                                    !monster.ContainsRevertedStatistics(s));
    }

}
