/*
 * Keeps a pool of reusable instances for each battle effect and icon, built from prefabs and sizes
 * set in the Inspector. Awake creates a "Pool" child object that is handed to every pool as its
 * parent, and Setup then builds all the pools. Each effect has a Get/Release pair that takes an
 * instance from its pool and gives it back. Damage, status, attribute and defeat effects are held
 * in dictionaries of pools keyed by type, attribute or monster size. Clear disposes every pool,
 * and Setup must run again before any Get works.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectFactory : AbstractFactory<EffectFactory>
{
    /// <summary>
    /// Picks one of six status pools; SetupStatusEffects maps each value, spelling included, to the
    /// pool for its matching field.
    /// </summary>
    public enum eStatusEffectType
    {
        PlayerUp,
        PlayerUpOnce,
        PlayerDown,
        EnmeyUp,
        EnemyUpOnce,
        EnemyDown,
    }

    /// <summary>
    /// Pairs a prefab with the size passed to its pool when Setup builds it.
    /// </summary>
    [System.Serializable]
    public class EffectInfo
    {
        public GameObject EffectPrefab;
        public int PoolSize;
    }

    /// <summary>
    /// These nine fields feed one damage-effect pool each in SetupDamageEffect.
    /// </summary>
    [SerializeField]
    EffectInfo damageEffectNormal;
    [SerializeField]
    EffectInfo damageEffectWeak;
    [SerializeField]
    EffectInfo damageEffectStrong;
    [SerializeField]
    EffectInfo damageEffectPlayer;
    [SerializeField]
    EffectInfo damageEffectHeal;
    [SerializeField]
    EffectInfo manaHealEffect;
    [SerializeField]
    EffectInfo manaDamageEffect;
    [SerializeField]
    EffectInfo curseEffect;
    [SerializeField]
    EffectInfo eiseleEffect;
    [SerializeField]
    EffectInfo healEffect;
    /// <summary>
    /// Public fields like this one are assigned in the Inspector just as the serialized private
    /// ones are.
    /// </summary>
    public EffectInfo BreakEffect;
    [SerializeField]
    EffectInfo attackEffect;
    [SerializeField]
    EffectInfo attackEffectFire;
    [SerializeField]
    EffectInfo attackEffectWater;
    [SerializeField]
    EffectInfo attackEffectThunder;
    [SerializeField]
    EffectInfo attackEffectDark;
    [SerializeField]
    EffectInfo healBoxEffect;
    [SerializeField]
    EffectInfo skillBoxEffect;
    [SerializeField]
    EffectInfo criticalEffect;
    /// <summary>
    /// The six status fields below feed the status dictionary, and the four DefeatSize fields feed
    /// the defeat dictionary.
    /// </summary>
    public EffectInfo JewelEffect;
    public EffectInfo EnemyAttackEffect;
    public EffectInfo EnemySummonMinionEffect;
    public EffectInfo AttackIcon;
    public EffectInfo ConvertPowerEffect;
    public EffectInfo PlayerStatusUP;
    public EffectInfo PlayerStatusUpOnce;
    public EffectInfo PlayerStatusDown;
    public EffectInfo EnemyStatusUP;
    public EffectInfo EnemyStatusUPOnce;
    public EffectInfo EnemyStatusDown;
    public EffectInfo DefeatSizeLL;
    public EffectInfo DefeatSizeL;
    public EffectInfo DefeatSizeM;
    public EffectInfo DefeatSizeS;
    public EffectInfo ComboEffect;
    [SerializeField]
    EffectInfo angryEffect;
    [SerializeField]
    EffectInfo graveStoneHelpPrefab;
    [SerializeField]
    EffectInfo MonsterConditions;

    /// <summary>
    /// Created in Awake and passed to every pool, so Setup must not run before Awake.
    /// </summary>
    GameObject PoolParent;
    /// <summary>
    /// Maps damage type to pool; it stays null until SetupDamageEffect runs.
    /// </summary>
    Dictionary<DamageEffectController.eDamageEffectType, GameObjectPool> damageEffectPool;
    GameObjectPool breakEffectPool;
    GameObjectPool jewelPool;
    GameObjectPool enemyAttackEffectPool;
    GameObjectPool enemySummonMinionEffectPool;
    GameObjectPool attackIconPool;
    GameObjectPool convertPowerEffectPool;
    /// <summary>
    /// Keyed by eStatusEffectType, so GetStatusEffect finds its pool with a single lookup.
    /// </summary>
    Dictionary<eStatusEffectType, GameObjectPool> statusEffectPool;
    GameObjectPool healEffectPool;
    GameObjectPool attackEffectPool;
    /// <summary>
    /// Only Fire, Water, Thunder and Dark are added; any other eAttributeType throws
    /// KeyNotFoundException on get or release.
    /// </summary>
    Dictionary<eAttributeType, GameObjectPool> attributeAttackEffects;
    GameObjectPool healBoxEffectPool;
    GameObjectPool skillBoxEffectPool;
    GameObjectPool criticalEffectPool;

    /// <summary>
    /// Clear sets this dictionary to null, while the damage and status dictionaries are only
    /// emptied.
    /// </summary>
    Dictionary<MonsterModel.eMonsterSize, GameObjectPool> defeatedEffectPool;
    GameObjectPool angryEffectPool;
    GameObjectPool comboEffectPool;
    GameObjectPool graveStoneHelpPool;
    GameObjectPool monsterConditionsPool;

    void Awake()
    {
        this.CreateParent();        
    }

    /// <summary>
    /// Creates the parent object and places it under this factory's own object.
    /// </summary>
    private void CreateParent()
    {
        this.PoolParent = new GameObject("Pool");
        this.PoolParent.transform.parent = this.gameObject.transform;
        this.PoolParent.transform.Reset();        
    }

    /// <summary>
    /// プーリング / シングルトン管理する
    /// </summary>
    public void Setup()
    {
        // Each Setup method reads the prefab and size from its EffectInfo field and creates a new
        // pool or dictionary.
        SetupDamageEffect();
        SetupBreakEffect();
        SetupAttackEffect();
        SetupAttributeAttackEffect();
        SetupJewelEffects();
        SetupEnemyAttackEffects();
        SetupEnemySummonMinionEffects();
        SetupAttackIcon();
        SetupConvertPower();
        SetupStatusEffects();
        SetupHealEffect();
        SetupHealBoxEffect();
        SetupSkillBoxEffect();
        SetupCriticalEffect();
        SetupDefeatedEffect();
        SetupAngryEffect();
        SetupComboEffect();
        SetupGraveStoneHelp();
        SetupMonsterConditionEffect();
    }

    /// <summary>
    /// Disposes in the order Setup builds. Afterwards the damage and status dictionaries are empty,
    /// and the defeat, angry, combo and grave stone pools are null. Their Get calls fail until
    /// Setup runs again.
    /// </summary>
    public void Clear()
    {
        DisposeDamageEffectPool();
        DisposeBreakEffectPool();
        DisposeAttackEffect();
        DisposeAttributeAttackEffect();
        DisposeJewelEffectsPool();
        DisposeEnemyAttackEffectsPool();
        DisposeEnemySummonMinionEffectsPool();
        DisposeAttackIconPool();
        DisposeConvertPowerPool();
        DisposeStatusEffects();
        DisposeHealEffect();
        DisposeHealBoxEffect();
        DisposeSkillBoxEffect();
        DisposeCriticalEffect();
        DisposeDefeatedEffect();
        DisposeAngryEffect();
        DisposeComboEffect();
        DisposeGraveStoneHelp();
        DisposeMonsterConditionEffects();
    }

    #region DamageEffect
    void SetupDamageEffect()
    {
        // エフェクトのプール
        this.damageEffectPool = new Dictionary<DamageEffectController.eDamageEffectType, GameObjectPool>();
        this.damageEffectPool.Add(DamageEffectController.eDamageEffectType.Normal, new GameObjectPool(this.damageEffectNormal.EffectPrefab, this.damageEffectNormal.PoolSize, this.PoolParent));
        this.damageEffectPool.Add(DamageEffectController.eDamageEffectType.Weak, new GameObjectPool(this.damageEffectWeak.EffectPrefab, this.damageEffectNormal.PoolSize, this.PoolParent));
        this.damageEffectPool.Add(DamageEffectController.eDamageEffectType.Strong, new GameObjectPool(this.damageEffectStrong.EffectPrefab, this.damageEffectNormal.PoolSize, this.PoolParent));
        this.damageEffectPool.Add(DamageEffectController.eDamageEffectType.Player, new GameObjectPool(this.damageEffectPlayer.EffectPrefab, this.damageEffectNormal.PoolSize, this.PoolParent));
        this.damageEffectPool.Add(DamageEffectController.eDamageEffectType.Heal, new GameObjectPool(this.damageEffectHeal.EffectPrefab, this.damageEffectNormal.PoolSize, this.PoolParent));
        this.damageEffectPool.Add(DamageEffectController.eDamageEffectType.ManaHeal, new GameObjectPool(this.manaHealEffect.EffectPrefab, this.manaHealEffect.PoolSize, this.PoolParent));
        this.damageEffectPool.Add(DamageEffectController.eDamageEffectType.ManaDamage, new GameObjectPool(this.manaDamageEffect.EffectPrefab, this.manaDamageEffect.PoolSize, this.PoolParent));
        this.damageEffectPool.Add(DamageEffectController.eDamageEffectType.Curse, new GameObjectPool(this.curseEffect.EffectPrefab, this.curseEffect.PoolSize, this.PoolParent));
        this.damageEffectPool.Add(DamageEffectController.eDamageEffectType.Eisele, new GameObjectPool(this.eiseleEffect.EffectPrefab, this.eiseleEffect.PoolSize, this.PoolParent));
    }
    /// <summary>
    /// Disposes each pool, then empties the dictionary; after that, GetDamageEffect throws
    /// KeyNotFoundException until SetupDamageEffect runs.
    /// </summary>
    void DisposeDamageEffectPool()
    {
        foreach (GameObjectPool pool in this.damageEffectPool.Values)
        {
            pool.Dispose();
        }

        this.damageEffectPool.Clear();
    }

    /// <summary>
    /// Pass back an instance taken with GetDamageEffect for the same type, so it returns to the
    /// pool it came from.
    /// </summary>
    public void ReleaseDamageEffect(DamageEffectController.eDamageEffectType type, GameObject obj)
    {
        this.damageEffectPool[type].ReleaseObject(obj);
    }

    /// <summary>
    /// The type selects the pool; a type not added in SetupDamageEffect throws
    /// KeyNotFoundException.
    /// </summary>
    public GameObject GetDamageEffect(DamageEffectController.eDamageEffectType type)
    {
        return this.damageEffectPool[type].GetObject();
    }
    #endregion    

    #region BreakEffect
    /// <summary>
    /// Builds a single pool from the public BreakEffect field.
    /// </summary>
    void SetupBreakEffect()
    {
        this.breakEffectPool = new GameObjectPool(this.BreakEffect.EffectPrefab, this.BreakEffect.PoolSize, this.PoolParent);
    }
    void DisposeBreakEffectPool()
    {
        breakEffectPool.Dispose();
    }

    /// <summary>
    /// The break-effect pair, like the other single pools, keeps its pool after Clear, so Get and
    /// Release still reach the disposed pool.
    /// </summary>
    public void ReleaseBreakEffect(GameObject obj)
    {
        this.breakEffectPool.ReleaseObject(obj);
    }

    public GameObject GetBreakEffect()
    {
        return this.breakEffectPool.GetObject();
    }
    #endregion

    #region Attack Effect
    /// <summary>
    /// Builds the attack effect that has no attribute; attribute variants come from the dictionary
    /// below.
    /// </summary>
    void SetupAttackEffect()
    {
        this.attackEffectPool = new GameObjectPool(this.attackEffect.EffectPrefab, this.attackEffect.PoolSize, this.PoolParent);
    }
    void DisposeAttackEffect()
    {
        this.attackEffectPool.Dispose();
    }
    public void ReleaseAttackEffect(GameObject obj)
    {
        this.attackEffectPool.ReleaseObject(obj);
    }
    public GameObject GetAttackEffect()
    {
        return this.attackEffectPool.GetObject();
    }
    #endregion

    #region Attribute Attack Effect    
    void SetupAttributeAttackEffect()
    {
        this.attributeAttackEffects = new Dictionary<eAttributeType, GameObjectPool>();
        this.attributeAttackEffects.Add(eAttributeType.Fire, new GameObjectPool(this.attackEffectFire.EffectPrefab, this.attackEffectFire.PoolSize, this.PoolParent));
        this.attributeAttackEffects.Add(eAttributeType.Water, new GameObjectPool(this.attackEffectWater.EffectPrefab, this.attackEffectFire.PoolSize, this.PoolParent));
        this.attributeAttackEffects.Add(eAttributeType.Thunder, new GameObjectPool(this.attackEffectThunder.EffectPrefab, this.attackEffectThunder.PoolSize, this.PoolParent));
        this.attributeAttackEffects.Add(eAttributeType.Dark, new GameObjectPool(this.attackEffectDark.EffectPrefab, this.attackEffectDark.PoolSize, this.PoolParent));
    }
    /// <summary>
    /// Disposes the four attribute pools. The dictionary keeps its entries until
    /// SetupAttributeAttackEffect replaces it.
    /// </summary>
    void DisposeAttributeAttackEffect()
    {
        foreach(var pool in this.attributeAttackEffects.Values)
        {
            pool.Dispose();
        }
    }
    public void ReleaseAttributeAttackEffect(eAttributeType attribute, GameObject obj)
    {
        this.attributeAttackEffects[attribute].ReleaseObject(obj);
    }
    /// <summary>
    /// The attribute selects the pool; only the four attributes added in setup are accepted.
    /// </summary>
    public GameObject GetAttributeAttackEffect(eAttributeType attribute)
    {
        return this.attributeAttackEffects[attribute].GetObject();
    }
    #endregion

    #region JewelEffect    
    void SetupJewelEffects()
    {
        // Built from the public JewelEffect field.
        this.jewelPool = new GameObjectPool(JewelEffect.EffectPrefab, JewelEffect.PoolSize, this.PoolParent);
    }

    void DisposeJewelEffectsPool()
    {
        this.jewelPool.Dispose();
    }
    public void ReleaseJewelEffect(GameObject obj)
    {
        this.jewelPool.ReleaseObject(obj);
    }
    public GameObject GetJewelEffect()
    {
        return this.jewelPool.GetObject();
    }
    #endregion    

    #region Enemy Attack Effect    
    void SetupEnemyAttackEffects()
    {
        // Takes its prefab and size from the public EnemyAttackEffect field.
        this.enemyAttackEffectPool = new GameObjectPool(EnemyAttackEffect.EffectPrefab, EnemyAttackEffect.PoolSize, this.PoolParent);
    }

    void DisposeEnemyAttackEffectsPool()
    {
        this.enemyAttackEffectPool.Dispose();
    }
    public void ReleaseEnemyAttackEffect(GameObject obj)
    {
        this.enemyAttackEffectPool.ReleaseObject(obj);
    }
    public GameObject GetEnemyAttackEffect()
    {
        return this.enemyAttackEffectPool.GetObject();
    }
    #endregion

    #region Enemy SummonMinion Effect
    void SetupEnemySummonMinionEffects()
    {
        // Takes its prefab and size from the public EnemySummonMinionEffect field.
        this.enemySummonMinionEffectPool = new GameObjectPool(EnemySummonMinionEffect.EffectPrefab, EnemySummonMinionEffect.PoolSize, this.PoolParent);
    }

    void DisposeEnemySummonMinionEffectsPool()
    {
        this.enemySummonMinionEffectPool.Dispose();
    }
    public void ReleaseEnemySummonMinionEffect(GameObject obj)
    {
        this.enemySummonMinionEffectPool.ReleaseObject(obj);
    }
    public GameObject GetEnemySummonMinionEffect()
    {
        return this.enemySummonMinionEffectPool.GetObject();
    }
    #endregion

    #region Attack Icon
    /// <summary>
    /// The attack icon is pooled like the effects, under the same parent object.
    /// </summary>
    void SetupAttackIcon()
    {
        this.attackIconPool = new GameObjectPool(AttackIcon.EffectPrefab, AttackIcon.PoolSize, this.PoolParent);
    }
    void DisposeAttackIconPool()
    {
        this.attackIconPool.Dispose();
    }
    public void ReleaseAttackIcon(GameObject obj)
    {
        this.attackIconPool.ReleaseObject(obj);
    }
    public GameObject GetAttackIcon()
    {
        return this.attackIconPool.GetObject();
    }
    #endregion

    #region ConvertPower
    void SetupConvertPower()
    {
        // Takes its prefab and size from the public ConvertPowerEffect field.
        this.convertPowerEffectPool = new GameObjectPool(this.ConvertPowerEffect.EffectPrefab, this.ConvertPowerEffect.PoolSize, this.PoolParent);
    }
    void DisposeConvertPowerPool()
    {
        this.convertPowerEffectPool.Dispose();
    }
    public void ReleaseConvertPower(GameObject obj)
    {
        this.convertPowerEffectPool.ReleaseObject(obj);
    }
    public GameObject GetConvertPower()
    {
        return this.convertPowerEffectPool.GetObject();
    }
    #endregion

    #region StatusEffect
    /// <summary>
    /// Maps each of the six eStatusEffectType values to the pool built from its matching field; for
    /// example, EnmeyUp maps to EnemyStatusUP.
    /// </summary>
    void SetupStatusEffects()
    {
        this.statusEffectPool = new Dictionary<eStatusEffectType, GameObjectPool>();
        this.statusEffectPool.Add(eStatusEffectType.PlayerUp, new GameObjectPool(this.PlayerStatusUP.EffectPrefab, this.PlayerStatusUP.PoolSize, this.PoolParent));
        this.statusEffectPool.Add(eStatusEffectType.PlayerUpOnce, new GameObjectPool(this.PlayerStatusUpOnce.EffectPrefab, this.PlayerStatusUpOnce.PoolSize, this.PoolParent));
        this.statusEffectPool.Add(eStatusEffectType.PlayerDown, new GameObjectPool(this.PlayerStatusDown.EffectPrefab, this.PlayerStatusDown.PoolSize, this.PoolParent));
        this.statusEffectPool.Add(eStatusEffectType.EnmeyUp, new GameObjectPool(this.EnemyStatusUP.EffectPrefab, this.EnemyStatusUP.PoolSize, this.PoolParent));
        this.statusEffectPool.Add(eStatusEffectType.EnemyUpOnce, new GameObjectPool(this.EnemyStatusUPOnce.EffectPrefab, this.EnemyStatusUPOnce.PoolSize, this.PoolParent));
        this.statusEffectPool.Add(eStatusEffectType.EnemyDown, new GameObjectPool(this.EnemyStatusDown.EffectPrefab, this.EnemyStatusDown.PoolSize, this.PoolParent));
    }
    /// <summary>
    /// The dictionary is emptied but kept, so GetStatusEffect throws KeyNotFoundException until the
    /// next Setup.
    /// </summary>
    void DisposeStatusEffects()
    {
        foreach (var pool in this.statusEffectPool.Values)
        {
            pool.Dispose();
        }

        this.statusEffectPool.Clear();
    }
    /// <summary>
    /// The type must match the one used when the instance was taken, so the instance returns to the
    /// right pool.
    /// </summary>
    public void ReleaseStatusEffect(eStatusEffectType type, GameObject obj)
    {
        this.statusEffectPool[type].ReleaseObject(obj);
    }

    public GameObject GetStatusEffect(eStatusEffectType type)
    {
        return this.statusEffectPool[type].GetObject();
    }
    #endregion

    #region MonsterConditions

    void SetupMonsterConditionEffect()
    {
        // Built from the serialized MonsterConditions field.
        this.monsterConditionsPool = new GameObjectPool(this.MonsterConditions.EffectPrefab, this.MonsterConditions.PoolSize, this.PoolParent);
    }
    void DisposeMonsterConditionEffects()
    {
        this.monsterConditionsPool.Dispose();
    }
    public void ReleaseMonsterConditionEffect(GameObject obj)
    {
        this.monsterConditionsPool.ReleaseObject(obj);
    }
    public GameObject GetMonsterConditionEffect()
    {
        return this.monsterConditionsPool.GetObject();
    }
    #endregion

    #region HealEffect
    void SetupHealEffect()
    {
        // Built from the serialized healEffect field; this pool is separate from the Heal
        // damage-effect pool.
        this.healEffectPool = new GameObjectPool(this.healEffect.EffectPrefab, this.healEffect.PoolSize, this.PoolParent);
    }
    void DisposeHealEffect()
    {
        this.healEffectPool.Dispose();
    }

    public GameObject GetHealEffect()
    {
        return this.healEffectPool.GetObject();
    }
    public void ReleaseHealEffect(GameObject obj)
    {
        this.healEffectPool.ReleaseObject(obj);
    }
    #endregion

    #region HealBoxEffect

    void SetupHealBoxEffect()
    {
        // Built from the serialized healBoxEffect field.
        this.healBoxEffectPool = new GameObjectPool(this.healBoxEffect.EffectPrefab, this.healBoxEffect.PoolSize, this.PoolParent);
    }
    void DisposeHealBoxEffect()
    {
        this.healBoxEffectPool.Dispose();
    }

    public GameObject GetHealBoxEffect()
    {
        return this.healBoxEffectPool.GetObject();
    }
    public void ReleaseHealBoxEffect(GameObject obj)
    {
        this.healBoxEffectPool.ReleaseObject(obj);
    }
    #endregion

    #region SkillBoxEffect

    void SetupSkillBoxEffect()
    {
        // Built from the serialized skillBoxEffect field.
        this.skillBoxEffectPool = new GameObjectPool(this.skillBoxEffect.EffectPrefab, this.skillBoxEffect.PoolSize, this.PoolParent);
    }
    void DisposeSkillBoxEffect()
    {
        this.skillBoxEffectPool.Dispose();
    }

    public GameObject GetSkillBoxEffect()
    {
        return this.skillBoxEffectPool.GetObject();
    }
    public void ReleaseSkillBoxEffect(GameObject obj)
    {
        this.skillBoxEffectPool.ReleaseObject(obj);
    }
    #endregion

    #region CriticalEffect

    void SetupCriticalEffect()
    {
        // Built from the serialized criticalEffect field.
        this.criticalEffectPool = new GameObjectPool(this.criticalEffect.EffectPrefab, this.criticalEffect.PoolSize, this.PoolParent);
    }
    void DisposeCriticalEffect()
    {
        this.criticalEffectPool.Dispose();
    }

    public GameObject GetCriticalEffect()
    {
        return this.criticalEffectPool.GetObject();
    }
    public void ReleaseCriticalEffect(GameObject obj)
    {
        this.criticalEffectPool.ReleaseObject(obj);
    }
    #endregion

    #region DefeatedEffect

    /// <summary>
    /// Gives each monster size S, M, L and LL its own pool, so a defeat of size L takes an instance
    /// made from DefeatSizeL.
    /// </summary>
    void SetupDefeatedEffect()
    {
        this.defeatedEffectPool = new Dictionary<MonsterModel.eMonsterSize, GameObjectPool>();
        this.defeatedEffectPool.Add(MonsterModel.eMonsterSize.S, new GameObjectPool(this.DefeatSizeS.EffectPrefab, this.DefeatSizeS.PoolSize, this.PoolParent));
        this.defeatedEffectPool.Add(MonsterModel.eMonsterSize.M, new GameObjectPool(this.DefeatSizeM.EffectPrefab, this.DefeatSizeM.PoolSize, this.PoolParent));
        this.defeatedEffectPool.Add(MonsterModel.eMonsterSize.L, new GameObjectPool(this.DefeatSizeL.EffectPrefab, this.DefeatSizeL.PoolSize, this.PoolParent));
        this.defeatedEffectPool.Add(MonsterModel.eMonsterSize.LL, new GameObjectPool(this.DefeatSizeLL.EffectPrefab, this.DefeatSizeLL.PoolSize, this.PoolParent));
    }

    /// <summary>
    /// Sets the dictionary to null after disposing, so GetDefeatedEffect and ReleaseDefeatedEffect
    /// throw NullReferenceException until SetupDefeatedEffect runs.
    /// </summary>
    void DisposeDefeatedEffect()
    {
        foreach (GameObjectPool pool in this.defeatedEffectPool.Values)
        {
            pool.Dispose();
        }
        this.defeatedEffectPool.Clear();
        this.defeatedEffectPool = null;
    }

    /// <summary>
    /// The size selects the pool; all four sizes have one after setup.
    /// </summary>
    public GameObject GetDefeatedEffect(MonsterModel.eMonsterSize size)
    {
        return this.defeatedEffectPool[size].GetObject();
    }
    public void ReleaseDefeatedEffect(MonsterModel.eMonsterSize size, GameObject obj)
    {
        this.defeatedEffectPool[size].ReleaseObject(obj);
    }

    #endregion

    #region AngryEffect

    private void SetupAngryEffect()
    {
        this.angryEffectPool = new GameObjectPool(this.angryEffect.EffectPrefab, this.angryEffect.PoolSize, this.PoolParent);
    }

    /// <summary>
    /// Sets the pool to null, so GetAngryEffect and ReleaseAngryEffect fail until Setup. Unlike the
    /// combo and grave stone pairs, ReleaseAngryEffect has no null check.
    /// </summary>
    private void DisposeAngryEffect()
    {
        this.angryEffectPool.Dispose();
        this.angryEffectPool = null;
    }

    public GameObject GetAngryEffect()
    {
        return this.angryEffectPool.GetObject();
    }

    public void ReleaseAngryEffect(GameObject obj)
    {
        this.angryEffectPool.ReleaseObject(obj);
    }

    #endregion

    #region ComboEffect

    private void SetupComboEffect()
    {
        // Built from the public ComboEffect field.
        this.comboEffectPool = new GameObjectPool(this.ComboEffect.EffectPrefab, this.ComboEffect.PoolSize, this.PoolParent);
    }

    /// <summary>
    /// Sets the pool to null; GetComboEffect then throws until SetupComboEffect runs again.
    /// </summary>
    private void DisposeComboEffect()
    {
        this.comboEffectPool.Dispose();
        this.comboEffectPool = null;
    }

    public GameObject GetComboEffect()
    {
        return this.comboEffectPool.GetObject();
    }

    public void ReleaseComboEffect(GameObject obj)
    {
        // A release after Clear is ignored rather than failing; the object is neither returned nor
        // destroyed here.
        if (this.comboEffectPool != null)
        {
            this.comboEffectPool.ReleaseObject(obj);
        }

    }
    #endregion

    #region GraveStoneHelp

    /// <summary>
    /// Public, unlike the other setups, so this pool can be rebuilt on its own; Setup calls it as
    /// well.
    /// </summary>
    public void SetupGraveStoneHelp()
    {
        this.graveStoneHelpPool = new GameObjectPool(this.graveStoneHelpPrefab.EffectPrefab, this.graveStoneHelpPrefab.PoolSize, this.PoolParent);        
    }

    /// <summary>
    /// Public as well; Clear calls it, and it leaves the pool null.
    /// </summary>
    public void DisposeGraveStoneHelp()
    {
        this.graveStoneHelpPool.Dispose();
        this.graveStoneHelpPool = null;
    }

    /// <summary>
    /// Throws NullReferenceException after DisposeGraveStoneHelp until the pool is set up again.
    /// </summary>
    public GameObject GetGraveStoneHelp()
    {
        return this.graveStoneHelpPool.GetObject();
    }

    public void ReleaseGraveStoneHelp(GameObject obj)
    {
        // Skipped when the pool has been disposed and set to null; the object is left as it is.
        if (this.graveStoneHelpPool != null)
        {
            this.graveStoneHelpPool.ReleaseObject(obj);
        }
    }
    #endregion
}
