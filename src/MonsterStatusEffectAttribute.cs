/*
 * Records the attribute shown for a monster's effects in its status factor and clears it to None
 * on removal. Only one such effect is active at a time. It rates as neither good nor bad and
 * serializes its attribute as a single int.
 */
using UnityEngine;
using System;

public class MonsterStatusEffectAttribute : IMonsterStatus {

    /// <summary>
    /// Holds the enum's default until it is set or deserialized.
    /// </summary>
    public eAttributeType Attribute;
    MonsterController monsterController;

    public eStatusTag Tag { get { return eStatusTag.EffectAttribute; } }
    public eStatusCategory Category { get { return eStatusCategory.None; } }

    public bool IsMultiple() { return false; }

    public void Apply(MonsterController monster) {
        monsterController = monster;
        monster.StatusFactor.EffectAttribute = this.Attribute;
    }

    public void Revert(MonsterController monster) {
        monsterController = monster;
        monster.StatusFactor.EffectAttribute = eAttributeType.None;
    }

    public void Reset(IMonsterStatus status) {
        MonsterStatusEffectAttribute st = status as MonsterStatusEffectAttribute;
        if (st == null)
            return;
        
        this.Attribute = st.Attribute;
        // Apply overwrites the factor directly with the copied attribute.
        this.Apply(this.monsterController);
    }

    public bool Update() { return true; }
    public bool IsGood() { return false; }
    public bool IsBad() { return false; }

    public MonsterStatusObject Serialize() {
        MonsterStatusObject param = new MonsterStatusObject();
        param.StatusID = (int)this.Tag;
        param.Args.Add((int)this.Attribute);
        return param;
    }

    public void Deserialize(MonsterStatusObject param) {
        this.Attribute = (eAttributeType)(int)param.Args[0];
    }
    
}
