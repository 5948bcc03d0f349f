/*
 * Collects the multipliers, flags, counts and lists that modify a monster's combat behaviour. Each
 * of the six multiplicative factors keeps an uncapped private running product, changed only by its
 * Multiply method. Its public property exposes that product capped at 20, so readers never see
 * more than 20 while the product itself can grow past it. Reset, which the constructor calls,
 * returns every factor, flag, count and list to its starting value, so one instance can be reused.
 */
using UnityEngine;
using System.Collections.Generic;


public class MonsterStatusFactors
{
    /// <summary>
    /// Raw running product behind HPFactor; the five fields below play the same role for their
    /// properties.
    /// </summary>
    private float hpFactor = 1.0f;

    private float attackFactor = 1.0f;

    private float defenseFactor = 1.0f;

    private float shieldFactor = 1.0f;

    private float superShieldFactor = 1.0f;

    private float attackFactorByCritical = 1.0f;

    public class LifeStealParam
    {
        public bool isLifeSteal;
        public float factor;
        public float rate;
    }

    /// <summary>
    /// Reset swaps in a new object, so a reference taken earlier no longer affects this instance.
    /// </summary>
    public LifeStealParam lifeStealParam = new LifeStealParam();

    public int AttackQuota = 1;

    public BallFactory.eBallTag BallType = BallFactory.eBallTag.Normal;

    public int BallPower = 1;

    public class ItemBoxAppendParam
    {
        public int AppendCount;     //玉の追加数
        public float AppendRate;       //確率
    }
    public List<ItemBoxAppendParam> itemBoxAppendParam = new List<ItemBoxAppendParam>();

    public List<eStatusTag> ProtectStatusIdList = new List<eStatusTag>();

    public float HPFactor { get; private set; }

    /// <summary>
    /// Multiplies the raw product and then caps only the exposed value. Multiplying by 10 then 3
    /// gives a raw 30 shown as 20. A later 0.5 gives 15, shown as 15, because the raw product was
    /// kept. Factors of zero or below pass through unchecked.
    /// </summary>
    public void MultiplyHpFactor(float factor)
    {
        this.hpFactor *= factor;
        this.HPFactor = Mathf.Min(this.hpFactor, 20);
    }

    public float AttackFactor { get; private set; }

    /// <summary>
    /// Same capped running-product scheme as MultiplyHpFactor, here for attack.
    /// </summary>
    public void MultiplyAttackFactor(float factor)
    {
        this.attackFactor *= factor;
        this.AttackFactor = Mathf.Min(this.attackFactor, 20);
    }

    public float DefenseFactor { get; private set; }

    public void MultiplyDefenseFactor(float factor)
    {
        this.defenseFactor *= factor;
        this.DefenseFactor = Mathf.Min(this.defenseFactor, 20);
    }

    public float ShieldFactor { get; private set; }

    public void MultiplyShieldFactor(float factor)
    {
        this.shieldFactor *= factor;
        this.ShieldFactor = Mathf.Min(this.shieldFactor, 20);
    }

    public float SuperShieldFactor { get; private set; }

    public void MultiplySuperShieldFactor(float factor)
    {
        this.superShieldFactor *= factor;
        this.SuperShieldFactor = Mathf.Min(this.superShieldFactor, 20);
    }

    public float AttackFactorByCritical { get; private set; }

    public void MultiplyAttackFactorByCritical(float factor)
    {
        this.attackFactorByCritical *= factor;
        this.AttackFactorByCritical = Mathf.Min(this.attackFactorByCritical, 20);
    }

    /// <summary>
    /// Auto-properties would otherwise read 0, so calling Reset here makes a new instance start
    /// with every multiplicative factor at 1.
    /// </summary>
    public MonsterStatusFactors()
    {
        this.Reset();
    }

    public void Reset()
    {
        this.HPFactor = this.hpFactor = 1.0f;
        this.AttackFactor = this.attackFactor = 1.0f;
        this.DefenseFactor = this.defenseFactor = 1.0f;
        this.ShieldFactor = this.shieldFactor = 1.0f;
        this.SuperShieldFactor = this.superShieldFactor = 1.0f;
        this.SpeedFactor = 1.0f;
        // CriticalFactor resets to 4, while the multiplicative factors reset to 1.
        this.CriticalFactor = 4.0f;
        this.CostFactor = 0;
        this.AttackCount = 1;
        this.IsPenetrate = false;
        this.AttackFactorByCritical = this.attackFactorByCritical = 1;
        // New objects replace the life-steal parameters and both lists, so anything holding the
        // old ones stops reflecting this instance.
        this.lifeStealParam = new LifeStealParam();
        this.AppendAttribute = eAttributeType.None;
        this.EffectAttribute = eAttributeType.None;
        this.AttributePower = 0;
        this.IsCriticalAttack = false;
        this.BallPower = 1;
        this.AppendHealSkillPoint = 0;
        this.AppendHealBallCount = 0;
        this.AppendHealHpRate = 0;
        this.AppendChargeFeverCount = 0;
        this.ExtendFeverTime = 0.0f;
        this.AppendTurnCount = 0;
        this.AppendTurnCountAtDamaged = 0;
        this.AppendGraveStoneEndurance = 0;
        this.ForceBallCount = 0;
        this.ProtectStatusIdList = new List<eStatusTag>();
        this.DropItemBoxType = DropItemModel.eDropItemType.None;
        this.HealsAllMembers = false;
        this.CanNotHeal = false;
        this.IsEnableDelayBarrier = false;
        this.LesserDamageBarrierThreshold = 0;
        this.GreaterDamageBarrierThreshold = 0;
        this.GravityBarrier = false;
        this.itemBoxAppendParam = new List<ItemBoxAppendParam>();
        this.AppendAttribute = eAttributeType.None;
        this.NatureFactor = 0.0f;
        this.TargetHeight = 0;
        this.AttackQuota = 1;
        this.BallType = BallFactory.eBallTag.Normal;
        this.ReviveAllCount = 0;
        this.TargetedPriority = 0;
    }

    /// <summary>
    /// These plain fields have no cap or Multiply method; callers set them directly, and only Reset
    /// restores them.
    /// </summary>
    public float SpeedFactor;

    public float CriticalFactor;

    public bool IsCriticalAttack;

    public bool IsPenetrate;

    public int CostFactor;

    public int AttackCount;

    //　追加属性.
    public eAttributeType AppendAttribute;

    //　ダメージ属性.
    public eAttributeType EffectAttribute;

    public int AttributePower;

    public float NatureFactor;

    public int TargetHeight;

    public int ForceBallCount;

    public int AppendHealSkillPoint;

    public int AppendHealBallCount;

    public int AppendHealHpRate;

    public int AppendChargeFeverCount;

    public float ExtendFeverTime;

    public int ReviveAllCount;

    public int AppendTurnCount;

    public int AppendTurnCountAtDamaged;

    public int TargetedPriority;
    //　石碑の追加耐久値.
    public int AppendGraveStoneEndurance;

    public DropItemModel.eDropItemType DropItemBoxType;

    public bool HealsAllMembers;

    public bool CanNotHeal;

    public bool IsEnableDelayBarrier;

    public int GreaterDamageBarrierThreshold;

    public int LesserDamageBarrierThreshold;

    public bool GravityBarrier;
}
