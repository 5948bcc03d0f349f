/*
 * Sets a damage threshold on a monster's status factor and keeps the lowest threshold among the
 * live effects of this type. Apply writes its own threshold when no peer is live or when it is
 * below every peer's. Revert sets the factor to the lowest remaining peer threshold, or 0 when
 * none remain. GetMinBarrierThreshold supplies that minimum. It skips this instance, entries the
 * monster reports as reverted, and thresholds of 0, unless every threshold is 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;


/// <summary>
/// MonsterStatusGreaterDamageBarrier
/// 一定以上のダメージを無効化する。聖域結界D
/// </summary>
public class MonsterStatusGreaterDamageBarrier : IMonsterStatus {

    public int BarrierThreshold = 0;
    MonsterController monsterController;

    public eStatusTag Tag { get { return eStatusTag.GreaterDamageBarrier; } }
    public eStatusCategory Category { get { return eStatusCategory.Defence; } }

    public bool IsMultiple() { return true; }

    // ダメージ無効
    public void Apply(MonsterController monster) {
        monsterController = monster;
        int barrierThreshold = this.GetMinBarrierThreshold(monster);
        // Example: peers at 500 and 300 give 300, so a threshold of 200 replaces it and 400 does
        // not; with no peers the minimum is 0 and Apply always writes.
        if (barrierThreshold == 0 || barrierThreshold > this.BarrierThreshold) {
            monster.StatusFactor.GreaterDamageBarrierThreshold = this.BarrierThreshold;
        }
    }

    // ダメージ無効解除
    public void Revert(MonsterController monster) {
        monsterController = monster;
        // Drops back to the lowest remaining peer, or to 0 once none is live.
        monster.StatusFactor.GreaterDamageBarrierThreshold = this.GetMinBarrierThreshold(monster);
    }

    public void Reset(IMonsterStatus status) {
        MonsterStatusGreaterDamageBarrier st = status as MonsterStatusGreaterDamageBarrier;

        if (st == null)
            return;
        
        this.BarrierThreshold = st.BarrierThreshold;
        // Apply only writes when the new threshold is below every peer's, so a raised threshold
        // with a lower live peer leaves the factor unchanged.
        this.Apply(this.monsterController);
    }

    public bool Update() { return true; }
    /// <summary>
    /// Any positive threshold counts as good.
    /// </summary>
    public bool IsGood() { return this.BarrierThreshold > 0; }
    public bool IsBad() { return false; }

    public MonsterStatusObject Serialize() {
        MonsterStatusObject param = new MonsterStatusObject();
        param.StatusID = (int)this.Tag;
        param.Args.Add(this.BarrierThreshold);
        return param;
    }

    public void Deserialize(MonsterStatusObject param) {
        // The stored argument is cast back to int.
        this.BarrierThreshold = (int)param.Args[0];
    }

    int GetMinBarrierThreshold(MonsterController monster) {
        List<RuntimeStatusCondition> statusConditions = monster.Status.StatusConditions;
        List<MonsterStatusGreaterDamageBarrier> barriers = statusConditions
            .Where(s => s.Statistics.GetType().Equals(typeof(MonsterStatusGreaterDamageBarrier)))
            .Where(s => !s.Statistics.Equals(this))
            .Where(s => !monster.ContainsRevertedStatistics(s))
            .Select(s => s.Statistics as MonsterStatusGreaterDamageBarrier)
            .ToList();

        if (barriers.Count > 0) {
            // Zero serves as unset, so peers with 0 are passed over unless all of them are 0.
            int power = 0;
            foreach (MonsterStatusGreaterDamageBarrier bl in barriers) {
                if (power == 0 || bl.BarrierThreshold < power) {
                    power = bl.BarrierThreshold;
                }
            }
            return power;
        }
        return 0;
    }
    
}
