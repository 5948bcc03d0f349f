/*
 * Overrides a monster's runtime attack with a fixed value and restores the master attack when
 * removed. Only one such effect applies at a time, since IsMultiple returns false, and it rates as
 * neither good nor bad.
 */
using UnityEngine;

public class MonsterStatusAttackValue : IMonsterStatus {

    public int AttackValue = 0;
    MonsterController monsterController;

    public eStatusTag Tag { get { return eStatusTag.AttackValue; } }
    public eStatusCategory Category { get { return eStatusCategory.None; } }

    public bool IsMultiple() { return false; }

    public void Apply(MonsterController monster) {
        monsterController = monster;
        monster.Status.RuntimeStatus.Attack = this.AttackValue;
    }

    public void Revert(MonsterController monster) {
        monsterController = monster;
        // Goes back to the master attack, not to whatever Attack held before Apply ran.
        monster.Status.RuntimeStatus.Attack = monster.Status.MasterStatus.Attack;
    }

    public void Reset(IMonsterStatus status) {
        MonsterStatusAttackValue st = status as MonsterStatusAttackValue;
        if (st == null)
            return;
        
        this.AttackValue = st.AttackValue;
        // Apply writes the copied value directly, with no comparison to the current attack.
        this.Apply(this.monsterController);
    }

    public bool Update() { return true; }
    public bool IsGood() { return false; }
    public bool IsBad() { return false; }

    public MonsterStatusObject Serialize() {
        MonsterStatusObject param = new MonsterStatusObject();
        param.StatusID = (int)this.Tag;
        param.Args.Add(this.AttackValue);
        return param;
    }

    public void Deserialize(MonsterStatusObject param) {
        // Reads back the single argument that Serialize writes.
        this.AttackValue = (int)param.Args[0];
    }
    
}
