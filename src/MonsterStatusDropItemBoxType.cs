/*
 * Sets which item box a monster drops, and the effect listed last among the live ones wins. Apply
 * writes its own type straight to the status factor. Revert hands the type to the last other live
 * effect found by GetLastItemType, or sets None. IsEnemySkillEffect decides whether the effect
 * rates as good or bad, and it is serialized as a second argument.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class MonsterStatusDropItemBoxType : IMonsterStatus {

    public DropItemModel.eDropItemType itemType;
    public bool IsEnemySkillEffect = false;

    MonsterController monsterController;

    public eStatusTag Tag { get { return eStatusTag.DropItemBoxType; } }
    public eStatusCategory Category { get { return eStatusCategory.Special; } }

    public bool IsMultiple() { return true; }

    public void Apply(MonsterController monster) {
        monsterController = monster;
        // Always overwrites the factor, with no comparison against peers.
        monster.StatusFactor.DropItemBoxType = this.itemType;
    }

    public void Revert(MonsterController monster) {
        monsterController = monster;
        monster.StatusFactor.DropItemBoxType = GetLastItemType(monster);
    }

    public void Reset(IMonsterStatus status) {
        MonsterStatusDropItemBoxType st = status as MonsterStatusDropItemBoxType;
        if (st == null)
            return;
        
        // Only the item type is copied; IsEnemySkillEffect keeps this instance's value.
        this.itemType = st.itemType;
        this.Apply(this.monsterController);
    }

    public bool Update() { return true; }
    /// <summary>
    /// Exactly one of IsGood and IsBad is true for any instance.
    /// </summary>
    public bool IsGood() { return !this.IsEnemySkillEffect; }
    public bool IsBad() { return this.IsEnemySkillEffect; }

    public MonsterStatusObject Serialize() {
        MonsterStatusObject param = new MonsterStatusObject();
        param.StatusID = (int)this.Tag;
        param.Args.Add((int)this.itemType);
        param.Args.Add((this.IsEnemySkillEffect) ? 1 : -1);
        return param;
    }

    public void Deserialize(MonsterStatusObject param) {
        this.itemType = (DropItemModel.eDropItemType)(int)param.Args[0];
        // Data with a single argument leaves IsEnemySkillEffect at its default of false.
        if (param.Args.Count > 1) {
            this.IsEnemySkillEffect = (param.Args[1] > 0) ? true : false;
        }
    }

    DropItemModel.eDropItemType GetLastItemType(MonsterController monster) {
        List<RuntimeStatusCondition> statusConditions = monster.Status.StatusConditions;
        // Example: live peers of types A and then B leave B as the factor's type; LastOrDefault
        // yields null when no peer remains.
        MonsterStatusDropItemBoxType type = statusConditions
            .Where(s => s.Statistics.GetType().Equals(typeof(MonsterStatusDropItemBoxType)) &&
                        !s.Statistics.Equals(this) &&
                        !monster.ContainsRevertedStatistics(s))
            .Select(s => s.Statistics as MonsterStatusDropItemBoxType).LastOrDefault();
        if (type == null) {
            return DropItemModel.eDropItemType.None;
        }
        return type.itemType;
    }
}
