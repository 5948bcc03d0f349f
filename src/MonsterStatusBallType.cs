/*
 * Changes the kind and power of ball a monster fires; several such effects can stack and the
 * strongest one wins. Apply takes over the status factor only when its power exceeds that of every
 * other live effect of this type. Revert drops to the best remaining power and takes the type from
 * the first remaining effect with that power. GetOtherBallTypes supplies the live peers, leaving
 * out this instance and entries the monster lists as reverted. GetMaxBallPower reduces them to a
 * maximum with a floor of 1.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class MonsterStatusBallType : IMonsterStatus {

    public BallFactory.eBallTag BallType = BallFactory.eBallTag.Normal;
    public int BallPower = 1;
    MonsterController monsterController;

    public eStatusTag Tag { get { return eStatusTag.BallType; } }
    public eStatusCategory Category { get { return eStatusCategory.Special; } }

    public bool IsMultiple() { return true; }

    public void Apply(MonsterController monster) {
        monsterController = monster;
        // Ties keep the current factor: with a peer at power 3, an effect of power 3 writes
        // nothing and one of power 4 takes over.
        if (this.GetMaxBallPower(monster) < this.BallPower) {
            monster.StatusFactor.BallType = this.BallType;
            monster.StatusFactor.BallPower = this.BallPower;
        }
    }

    public void Revert(MonsterController monster) {
        monsterController = monster;
        int power = this.GetMaxBallPower(monster);
        // On removal the power falls to the best remaining one, and the type follows that effect.
        // It changes back to Normal when no stronger effect remains.
        monster.StatusFactor.BallPower = power;

        // Example: with peers at powers 2 and 5, the factor becomes 5 and the type comes from the
        // first peer with power 5 in status order.
        if(power == 1)
            monster.StatusFactor.BallType = BallFactory.eBallTag.Normal;
        else
            monster.StatusFactor.BallType = this.GetOtherBallTypes(monster).First(bl => bl.BallPower == power).BallType;
    }

    public void Reset(IMonsterStatus status) {
        MonsterStatusBallType st = status as MonsterStatusBallType;
        if (st == null)
            return;
        
        this.BallType = st.BallType;
        this.BallPower = st.BallPower;
        // Apply writes only when the new power exceeds every peer's, so reset values at or below a
        // peer leave the factor unchanged.
        this.Apply(this.monsterController);
    }

    public bool Update() { return true; }
    public bool IsGood() { return true; }
    public bool IsBad() { return false; }

    public MonsterStatusObject Serialize() {
        MonsterStatusObject param = new MonsterStatusObject();
        param.StatusID = (int)this.Tag;
        param.Args.Add((int)this.BallType);
        param.Args.Add(this.BallPower);
        return param;
    }

    public void Deserialize(MonsterStatusObject param) {
        this.BallType = (BallFactory.eBallTag)(int)param.Args[0];
        // Data holding only the type argument keeps the default power of 1.
        if (param.Args.Count > 1) {
            this.BallPower = (int)param.Args[1];
        }
    }

    /// <summary>
    /// The other ball type effects still active on the monster, in the order they were applied.
    /// </summary>
    IEnumerable<MonsterStatusBallType> GetOtherBallTypes(MonsterController monster) {
        // The query is lazy and is evaluated afresh on each enumeration, so each call sees the
        // current status list.
        return monster.Status.StatusConditions
            .Where(s => s.Statistics.GetType().Equals(typeof(MonsterStatusBallType)) &&
                        !s.Statistics.Equals(this) &&
                        !monster.ContainsRevertedStatistics(s))
            .Select(s => s.Statistics as MonsterStatusBallType);
    }

    int GetMaxBallPower(MonsterController monster) {
        // The floor of 1 matches the default power, so peers with power 1 or less leave the result
        // at 1.
        int power = 1;
        List<MonsterStatusBallType> barriers = this.GetOtherBallTypes(monster).ToList();

        if (barriers.Count > 0) {
            foreach (MonsterStatusBallType bl in barriers) {
                if (bl.BallPower > power) {
                    power = bl.BallPower;
                }
            }
        }
        return power;
    }
}
