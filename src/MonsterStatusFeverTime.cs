/*
 * Lengthens or shortens a monster's fever time by adding ExtendTime to its status factor and
 * subtracting it on removal, so several effects sum. Whether it rates as good or bad depends on
 * the side. For enemy controllers shortening is good; for any other controller, lengthening is
 * good.
 */
using UnityEngine;

public class MonsterStatusFeverTime : IMonsterStatus {

    public float ExtendTime = 0;
    MonsterController monsterController;

    public eStatusTag Tag { get { return eStatusTag.FeverTime; } }
    public eStatusCategory Category { get { return eStatusCategory.Special; } }

    public bool IsMultiple() { return true; }

    // フィーバータイム増加
    public void Apply(MonsterController monster) {
        monsterController = monster;
        monster.StatusFactor.ExtendFeverTime += this.ExtendTime;
    }

    // フィーバータイム減少
    public void Revert(MonsterController monster) {
        monsterController = monster;
        monster.StatusFactor.ExtendFeverTime -= this.ExtendTime;
    }

    public void Reset(IMonsterStatus status) {
        MonsterStatusFeverTime st = status as MonsterStatusFeverTime;
        if (st == null)
            return;
        
        // Reverting the old amount before swapping in the new one keeps the running total right:
        // an old value of 2 and a new value of 5 leave a net change of +3.
        this.Revert(this.monsterController);
        this.ExtendTime = st.ExtendTime;
        this.Apply(this.monsterController);
    }

    public bool Update() { return true; }

    public bool IsGood() {
        // Before any Apply or Revert the controller is null, so the non-enemy rule is used.
        if (this.monsterController != null  && monsterController is EnemyController) {
            // 敵の場合、短縮するのが良い
            return(this.ExtendTime < 0);
        }
        // 味方の場合、延長するのが良い
        return (this.ExtendTime > 0);
    }
    public bool IsBad() {
        if (this.monsterController != null  && monsterController is EnemyController) {
            // 敵の場合、延長すると悪い
            return(this.ExtendTime > 0);
        }

        // A zero extension is neither good nor bad on either side.
        return (this.ExtendTime < 0);
    }

    public MonsterStatusObject Serialize() {
        MonsterStatusObject param = new MonsterStatusObject();
        param.StatusID = (int)this.Tag;
        param.Args.Add(this.ExtendTime);
        return param;
    }

    public void Deserialize(MonsterStatusObject param) {
        this.ExtendTime = param.Args[0];
    }

}
