/*
 * Forces the number of balls a monster can fire, and the smallest count among the live effects
 * wins. Apply takes over the status factor when no peer is live or its count is below every
 * peer's, and it notifies a card controller of the change. Revert sets the factor to the smallest
 * remaining peer count, or 0 when none remain. GetMinForceBallCount scans the status conditions
 * for other live effects of this type, skipping this instance and entries reported as reverted.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class MonsterStatusForceBallCount : IMonsterStatus {

    public int BallCount = 0;
    MonsterController monsterController;

    public eStatusTag Tag { get { return eStatusTag.ForceBallCount; } }
    public eStatusCategory Category { get { return eStatusCategory.Attack; } }

    public bool IsMultiple() { return true; }

    public void Apply(MonsterController monster) {
        monsterController = monster;
        int count = GetMinForceBallCount(monster);
        // Example: peers at 3 and 2 give a minimum of 2, so a count of 1 takes over and a count of
        // 2 or 3 does not.
        if (count == 0 || count > BallCount) {
            monster.StatusFactor.ForceBallCount = BallCount;

            // ボール撃てなくなったメッセージ
            MonsterCardController mcc = monster as MonsterCardController;
            if (mcc != null) {
                // Only card controllers are notified, and true marks the count as being applied.
                mcc.NotificateBallCountChanged(this, true);
            }
        }
    }

    public void Revert(MonsterController monster) {
        monsterController = monster;
        monster.StatusFactor.ForceBallCount = GetMinForceBallCount(monster);

        // ボール撃てなくなったメッセージ
        MonsterCardController mcc = monster as MonsterCardController;
        // The notice on removal is sent only while IsSicked still reports this tag for the
        // monster.
        if (mcc != null && monster.IsSicked(this.Tag)) {
            mcc.NotificateBallCountChanged(this, false);
        }
    }

    public void Reset(IMonsterStatus status) {
        MonsterStatusForceBallCount st = status as MonsterStatusForceBallCount;
        if (st == null)
            return;
        
        this.BallCount = st.BallCount;
        // Apply only takes over when the new count is below every peer's, so a raised count with a
        // lower live peer leaves the factor unchanged.
        this.Apply(this.monsterController);
    }

    public bool Update() { return true; }
    public bool IsGood() { return false; }
    /// <summary>
    /// Always counts as bad, whatever the count.
    /// </summary>
    public bool IsBad() { return true; }

    public MonsterStatusObject Serialize() {
        MonsterStatusObject param = new MonsterStatusObject();
        param.StatusID = (int)this.Tag;
        param.Args.Add(this.BallCount);
        return param;
    }

    public void Deserialize(MonsterStatusObject param) {
        this.BallCount = (int)param.Args[0];
    }

    int GetMinForceBallCount(MonsterController monster) {
        List<RuntimeStatusCondition> statusConditions = monster.Status.StatusConditions;
        List<MonsterStatusForceBallCount> counts = statusConditions
            .Where(s => s.Statistics.GetType().Equals(typeof(MonsterStatusForceBallCount)))
            .Where(s => !s.Statistics.Equals(this))
            .Where(s => !monster.ContainsRevertedStatistics(s))
            .Select(s => s.Statistics as MonsterStatusForceBallCount)
            .ToList();

        if (counts.Count > 0) {
            int count = 0;
            foreach (MonsterStatusForceBallCount cn in counts) {
                // Zero acts as unset here, so peer counts of 0 are passed over: peers of 0, 3 and
                // 2 yield 2, and only all-zero peers yield 0.
                if (count == 0 || cn.BallCount < count) {
                    count = cn.BallCount;
                }
            }
            return count;
        }
        return 0;
    }

}
