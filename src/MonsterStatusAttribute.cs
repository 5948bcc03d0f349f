/*
 * Appends an attribute and its power to a monster's status factor, and clears both on removal.
 * Only one such effect is active at a time. Serialization stores the attribute as an int, followed
 * by the factor.
 */
using UnityEngine;
using System;

public class MonsterStatusAttribute : IMonsterStatus {

    public eAttributeType Attribute = eAttributeType.None;
    public float AttributeFactor = 1.0f;
    MonsterController monsterController;

    public eStatusTag Tag { get { return eStatusTag.Attribute; } }
    public eStatusCategory Category { get { return eStatusCategory.None; } }

    public bool IsMultiple() { return false; }

    public void Apply(MonsterController monster) {
        monsterController = monster;
        monster.StatusFactor.AppendAttribute = this.Attribute;
        // The float factor is truncated to int, so 1.9 gives power 1 and 0.5 gives power 0.
        monster.StatusFactor.AttributePower = (int)this.AttributeFactor;
    }

    public void Revert(MonsterController monster) {
        monsterController = monster;
        monster.StatusFactor.AppendAttribute = eAttributeType.None;
        // Writes fixed neutral values, no attribute and power 0, rather than the field default of
        // 1.
        monster.StatusFactor.AttributePower = 0;
    }

    public void Reset(IMonsterStatus status) {
        MonsterStatusAttribute st = status as MonsterStatusAttribute;
        if (st == null)
            return;
        
        this.Attribute = st.Attribute;
        this.AttributeFactor = st.AttributeFactor;
        // Both fields are copied before Apply, so the factor takes the new pair together.
        this.Apply(this.monsterController);
    }

    public bool Update() { return true; }
    public bool IsGood() { return false; }
    public bool IsBad() { return false; }

    public MonsterStatusObject Serialize() {
        MonsterStatusObject param = new MonsterStatusObject();
        param.StatusID = (int)this.Tag;
        param.Args.Add((int)Attribute);
        param.Args.Add(this.AttributeFactor);
        return param;
    }

    public void Deserialize(MonsterStatusObject param) {
        // Arguments are read by position: the attribute at index 0 and the factor at index 1.
        this.Attribute = (eAttributeType)(int)param.Args[0];
        this.AttributeFactor = param.Args[1];
    }
    
}
