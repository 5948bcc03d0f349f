/*
 * Adds to a monster's critical factor and subtracts the same amount on removal, so several such
 * effects sum. A factor of zero is turned into 1 when applied.
 */
using UnityEngine;

public class MonsterStatusCritical : IMonsterStatus {

    public float Factor = 0;
    MonsterController monsterController;

    public eStatusTag Tag { get { return eStatusTag.Critical; } }
    public eStatusCategory Category { get { return eStatusCategory.Attack; } }

    public bool IsMultiple() { return true; }

    public void Apply(MonsterController monster) {
        // Values within 0.001 of zero count as unset: a stored 0 becomes 1 before it is added, and
        // Revert then subtracts that 1.
        if (this.Factor > -0.001f && this.Factor < 0.001f) {
            this.Factor = 1.0f;
        }

        monsterController = monster;
        monster.StatusFactor.CriticalFactor += this.Factor;
    }

    public void Revert(MonsterController monster) {
        monsterController = monster;
        monster.StatusFactor.CriticalFactor -= this.Factor;
    }

    public void Reset(IMonsterStatus status) {
        MonsterStatusCritical c = status as MonsterStatusCritical;
        if (c == null)
            return;
        
        // Revert must run before the factor changes, because it subtracts whatever Factor holds at
        // that moment.
        this.Revert(this.monsterController);
        this.Factor = c.Factor;
        // Reset subtracts the old factor, then adds the new one.
        this.Apply(this.monsterController);
    }

    public bool Update() { return true; }
    /// <summary>
    /// The sign decides the rating: positive is good, negative is bad, and zero is neither.
    /// </summary>
    public bool IsGood() { return this.Factor > 0; }
    public bool IsBad() { return this.Factor < 0; }

    public MonsterStatusObject Serialize() {
        MonsterStatusObject param = new MonsterStatusObject();
        param.StatusID = (int)this.Tag;
        param.Args.Add(this.Factor);
        return param;
    }

    public void Deserialize(MonsterStatusObject param) {
        this.Factor = param.Args[0];
    }

}
