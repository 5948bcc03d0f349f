/*
 * Scales a monster's defence by a multiplier and undoes it by multiplying by the reciprocal, so
 * stacked effects combine as a product. IsGood and IsBad compare the factor with 1.
 */
using UnityEngine;

public class MonsterStatusDefence : IMonsterStatus {

    MonsterController monsterController;

    public float Factor = 1.0f;

    public eStatusTag Tag { get { return eStatusTag.Defence; } }
    public eStatusCategory Category { get { return eStatusCategory.Defence; } }

    public bool IsMultiple() { return true; }

    // 防御力増加
    public void Apply(MonsterController monster) {
        Utility.RoundUp(Factor, 3);
        monsterController = monster;
        monster.StatusFactor.MultiplyDefenseFactor(Factor);
    }

    // 防御力減少
    public void Revert(MonsterController monster) {
        monsterController = monster;
        // Example: a factor of 2 doubles defence and Revert multiplies by 0.5; a factor of 0 gives
        // an infinite reciprocal in float math.
        monster.StatusFactor.MultiplyDefenseFactor(1.0f / Factor);
    }

    public void Reset(IMonsterStatus s) {
        MonsterStatusDefence st = s as MonsterStatusDefence;
        if (st == null)
            return;
        
        // Reverting first with the old factor removes its share of the product before the new
        // factor is multiplied in.
        this.Revert(this.monsterController);
        this.Factor = st.Factor;
        this.Apply(this.monsterController);
    }

    public bool Update() { return true; }
    public bool IsGood() { return this.Factor > 1.0f; }
    /// <summary>
    /// A factor of exactly 1 rates as neither good nor bad.
    /// </summary>
    public bool IsBad() { return this.Factor < 1.0f; }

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
