/*
 * Raises a monster's attack quota through its status factor, and several such effects may be
 * stacked on it at once. Apply writes its own quota only when it beats the highest quota among the
 * other live effects of this type. Revert sets the factor to that highest remaining value. Both
 * use GetMaxAttackQuota, which scans the monster's status conditions and skips this instance and
 * any entry the monster reports as reverted.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class MonsterStatusAttackQuota : IMonsterStatus {

    public int AttackQuota = 0;
    MonsterController monsterController;

    public eStatusTag Tag { get { return eStatusTag.AttackQuota; } }
    public eStatusCategory Category { get { return eStatusCategory.Attack; } }

    public bool IsMultiple() { return true; }

    // 攻撃回数増加
    public void Apply(MonsterController monster) {
        monsterController = monster;
        // Example: other live quotas of 2 and 3 give a maximum of 3, so a quota of 3 writes
        // nothing and a quota of 4 sets the factor to 4.
        if (GetMaxAttackQuota(monster) < AttackQuota) {
            monster.StatusFactor.AttackQuota = AttackQuota;
        }
    }

    // 攻撃回数減少
    public void Revert(MonsterController monster) {
        monsterController = monster;
        // With no other live quota effect this falls back to 1, the floor used in
        // GetMaxAttackQuota.
        monster.StatusFactor.AttackQuota = GetMaxAttackQuota(monster);
    }

    public void Reset(IMonsterStatus status) {
        MonsterStatusAttackQuota st = status as MonsterStatusAttackQuota;
        if (st == null)
            return;
        
        this.AttackQuota = st.AttackQuota;
        // Uses the controller stored by the last Apply or Revert.
        this.Apply(this.monsterController);
    }

    public bool Update() { return true; }
    public bool IsGood() { return false; }
    /// <summary>
    /// Counts as bad whenever the quota is positive, whether or not it beats the others.
    /// </summary>
    public bool IsBad() { return this.AttackQuota > 0; }

    public MonsterStatusObject Serialize() {
        MonsterStatusObject param = new MonsterStatusObject();
        param.StatusID = (int)this.Tag;
        param.Args.Add(this.AttackQuota);
        return param;
    }

    public void Deserialize(MonsterStatusObject param) {
        // Serialize writes the quota as the only argument, and it is cast back to int here.
        this.AttackQuota = (int)param.Args[0];
    }

    int GetMaxAttackQuota(MonsterController monster) {
        // Starting at 1 means peer quotas below 1 never lower the result, and no peers yields 1.
        int power = 1;
        List<RuntimeStatusCondition> statusConditions = monster.Status.StatusConditions;
        List<MonsterStatusAttackQuota> quotas = statusConditions
            .Where(s => s.Statistics.GetType().Equals(typeof(MonsterStatusAttackQuota)))
            .Where(s => !s.Statistics.Equals(this))
            .Where(s => !monster.ContainsRevertedStatistics(s))
            .Select(s => s.Statistics as MonsterStatusAttackQuota)
            .ToList();

        if (quotas.Count > 0) {
            foreach (MonsterStatusAttackQuota q in quotas) {
                if (q.AttackQuota >= power) {
                    power = q.AttackQuota;
                }
            }
        }
        return power;
    }

}
