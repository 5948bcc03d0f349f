/*
 * Shared base for a battle team: it owns the memberControllers array, whose size each subclass
 * sets, plus the team model, and wires each member's damage events to the team's OnAttackEvent and
 * OnPreDamageEvent callbacks. Damage is two-phase: PreDamage works out and stores a value on each
 * target through CalcPreDamage, and Damage later applies it to targets still alive. The list
 * properties and annihilation checks rebuild their answer from the array on every call.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public abstract class MonsterTeamController : MonoBehaviour
{
    /// <summary>
    /// Serialized here, but EnemyTeamController replaces it with the component it finds in
    /// SetPlayerTeam.
    /// </summary>
    [SerializeField]
    protected TargetSelector targetSelecter;
    public Action<MonsterController, int> OnAttackEvent;
    public Action<MonsterController, int> OnPreDamageEvent;
    public Action OnEndTurnEvent;

    /// <summary>
    /// チーム全体ステータス精算値
    /// </summary>
    /// <value>Team status factors.</value>
    public MonsterStatusFactors StatusFactors { get { return statusFactors; } }
    private MonsterStatusFactors statusFactors;
    
    protected MonsterTeamModel team;
    protected MonsterController[] memberControllers;

    public TargetSelector Selecter { get { return targetSelecter; } }

    /// <summary>
    /// Each access builds a new list in slot order, skipping empty slots.
    /// </summary>
    public List<MonsterController> AlivedMonsterList
    {
      get { return memberControllers.Where(m => m != null && m.IsAlive()).ToList(); }
    }
    
    /// <summary>
    /// Also drops members already marked to die, so it reflects the state after pending damage
    /// lands.
    /// </summary>
    public List<MonsterController> WillAlivedMonsterList
    {
      get { return memberControllers.Where(m => m != null && !m.IsWillDeterminateDead() && !m.IsDead()).ToList(); }
    }

    public List<MonsterController> DeadMonsterList
    {
      get { return memberControllers.Where(m => m != null && m.IsDead()).ToList(); }
    }

    protected virtual void Awake()
    {
      statusFactors = new MonsterStatusFactors();
    }

    public virtual void SetTeamModel(MonsterTeamModel teamModel)
    {
        team = teamModel;
    }

    public abstract void Initialize();
    public abstract void GameRecovery(GameTemporaryMaster temporary);
    
    /// <summary>
    /// The callbacks are copied at the time of the call, so OnAttackEvent and OnPreDamageEvent must
    /// be assigned before members are set; later reassignments do not reach members already placed.
    /// </summary>
    public virtual void SetMonsterController(MonsterController mc, int slotID)
    {
        memberControllers[slotID] = mc;
        mc.gameObject.transform.parent = gameObject.transform;
        mc.gameObject.transform.Reset();
        mc.OnDamageEvent = OnAttackEvent;
        mc.OnPreDamageEvent = OnPreDamageEvent;
    }

    public MonsterController[] GetControllers()
    {
        return memberControllers;
    }

    public MonsterController GetController(int index)
    {
        return memberControllers[index];
    }

    /// <summary>
    /// Out-of-range indexes and empty slots count as not alive; otherwise the runtime status
    /// decides.
    /// </summary>
    public bool IsAlived(int memberIndex)
    {
        if (memberIndex < 0 || memberControllers.Length <= memberIndex)
        {
            return false;
        }

        if (memberControllers[memberIndex] != null)
        {
            return memberControllers[memberIndex].Status.RuntimeStatus.IsAlived();
        }
        return false;
    }

    /// <summary>
    /// モンスター達が全滅しているか判定する
    /// </summary>
    /// <returns>モンスター達が全滅しているか</returns>
    public virtual bool IsAnnihilation()
    {
        foreach (var mc in memberControllers)
        {
            if (mc != null && mc.IsAlive())
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// モンスター達が全滅しているか判定する
    /// </summary>
    /// <returns>モンスター達が全滅しているか</returns>
    public virtual bool IsWillAnnihilation()
    {
        foreach (var mc in memberControllers)
        {
            if (mc != null && mc.IsAlive() && !mc.IsWillDeterminateDead())
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Shorthand for damage with no attribute: attribute damage 0 and type None.
    /// </summary>
    public void PreDamage(int sourceDamage, int target, eAttackRange range, bool isPenetrate)
    {
        PreDamage(sourceDamage, 0, eAttributeType.None, target, range, isPenetrate);
    }

    /// <summary>
    /// A Single range uses only the target slot; any other range hits every slot, with empty and
    /// dead slots filtered out in CalcPreDamage.
    /// </summary>
    public virtual void PreDamage(int sourceDamage, int attributeDamage, eAttributeType attribute, int target, eAttackRange range, bool isPenetrate)
    {
        if (range == eAttackRange.Single)
        {
            var mc = memberControllers[target];
            CalcPreDamage(mc, sourceDamage, attributeDamage, attribute, isPenetrate);
        }
        else
        {
            foreach (var mc in memberControllers)
            {
                CalcPreDamage(mc, sourceDamage, attributeDamage, attribute, isPenetrate);
            }
        }
    }

    private void CalcPreDamage(MonsterController mc, int sourceDamage, int attributeDamage, eAttributeType attribute, bool isPenetrate)
    {
        if (mc == null || mc.IsDead())
        {
            return;
        }

        // Negative source damage is let through without the minimum of 1 applied below.
        bool isPyrrhic = false;
        if (sourceDamage < 0)
        {
            isPyrrhic = true;
        }

        var attr = DamageEffectController.eDamageEffectType.Normal;
        int attrDamage = attributeDamage;
        if (attribute != eAttributeType.None)
        {
            if (mc.Status.Tribe.IsWeek(attribute))
            {
                attr = DamageEffectController.eDamageEffectType.Weak;
            }
            // Strong is checked after Weak, so a tribe reporting both ends up Strong.
            if (mc.Status.Tribe.IsStrong(attribute))
            {
                attr = DamageEffectController.eDamageEffectType.Strong;
            }
        }

        //出力用ダメージは通常時のダメージを採用
        int targetDamageValue = Utility.CalculateDamage(sourceDamage + attrDamage, mc.Status.RuntimeStatus.Defence, mc.StatusFactor.DefenseFactor, isPenetrate);
        
        // Worked example: source 100, attribute 20. Weak makes the total 100 + 60 = 160 before
        // defence; Strong makes it 70 + 10 = 80. The casts truncate, so attribute 25 under Strong
        // gives 12.
        if (attr == DamageEffectController.eDamageEffectType.Weak)
        {
            attrDamage = (int)(attributeDamage * 3f);
        }

        if (attr == DamageEffectController.eDamageEffectType.Strong)
        {
            attrDamage = (int)(attributeDamage * 0.5f);
            sourceDamage = (int)(sourceDamage * 0.7f);
        }

        // 実際のダメージ
        int damageValue = Utility.CalculateDamage(sourceDamage + attrDamage, mc.Status.RuntimeStatus.Defence, mc.StatusFactor.DefenseFactor, isPenetrate);

        //チーム補正うける
        if (0 < damageValue && !isPenetrate)
        {
            damageValue = (int)(damageValue * mc.StatusFactor.ShieldFactor);
        }
        
        //贖罪補正うける
        if (0 < damageValue)
        {
            damageValue = (int)(damageValue * mc.StatusFactor.SuperShieldFactor);
        }
        
        // サイドカットのパッシブ以外で、被ダメージはマイナス値にはならない
        if (!isPyrrhic)
        {
            // For ordinary hits the stored value is raised to at least 1, so every such hit deals
            // damage.
            if (damageValue < 1)
            {
                damageValue = 1;
            }
            if (targetDamageValue < 1)
            {
                targetDamageValue = 1;
            }
        }
        
        // Only the computed value and effect type are stored; the member applies them when Damage
        // runs.
        mc.PreDamage(damageValue, attr);
    }

    /// <summary>
    /// Single applies stored damage to the target slot if that member is alive; other ranges apply
    /// it to every alive member.
    /// </summary>
    public void Damage(int target, eAttackRange range)
    {
        if (range == eAttackRange.Single)
        {
            var mc = memberControllers[target];
            if (mc.IsAlive())
            {
                mc.Damage();
            }
        }
        else
        {
            foreach (var mc in memberControllers)
            {
                if (mc != null && mc.IsAlive())
                {
                    mc.Damage();
                }
            }
        }
    }

    /// <summary>
    /// Calls Recovery on every non-null member, alive or dead.
    /// </summary>
    public void Recovery()
    {
        foreach (var mc in memberControllers)
        {
            if (mc != null)
            {
                mc.Recovery();
            }
        }
    }
}
