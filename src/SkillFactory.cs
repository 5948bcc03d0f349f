/*
 * Looks up skill, ability, condition, after-care and status objects by ID. MasterUpdate copies
 * master rows from PlayerManager's SkillMaster into dictionaries keyed by ID. Behaviour components
 * are built on first request by reflection from an enum member's name, cached as prototypes and
 * returned as clones. Initialize, run from Start, creates the component tables and registers the
 * fixed require-end and after-care instances. Start and MasterUpdate must both have run before any
 * lookup that uses their tables.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class SkillFactory : AbstractFactory<SkillFactory> {

	//==============================
	//プライベート定義

	//--------------------
	/// <summary>
	/// 読み込み済みスキルコンポーネントのテーブル
	/// </summary>
	Dictionary<int, MonsterSkillComponent> skillTable;
	/// <summary>
	/// 読み込み済みアビリティコンポーネントのテーブル
	/// </summary>
	Dictionary<int, MonsterAbilityComponent> abilityTable;
	/// <summary>
	/// 読み込み済みモンスタースキルコンポーネントのテーブル
	/// </summary>
	Dictionary<int, MonsterSkillComponent> enemySkillTable;
	/// <summary>
	/// 読み込み済みＡＢコンディションのテーブル
	/// </summary>
	Dictionary<int, AbilityConditionBase> conditionTable;
	/// <summary>
	/// スキル限界時付帯情報テーブル
	/// </summary>
	Dictionary<int, RequireEndSkillComponent> requireEndTable;
    /// <summary>
    /// アフターケアテーブル
    /// </summary>
    Dictionary<int, IAfterCare> afterCareTable;

	/// <summary>
	/// アビリティマスター保持用辞書
	/// </summary>
    SerializableDictionary<int, AbilityModelMaster> abilityMasters;
	/// <summary>
	/// Player and enemy skill masters, keyed by skill ID. They stay null until MasterUpdate finds a
	/// matching list, and the skill getters need them filled first.
	/// </summary>
	SerializableDictionary<int, SkillModelMaster> playerSkillMasters;
	SerializableDictionary<int, SkillModelMaster> enemySkillMasters;
    /// <summary>
    /// フィールドアビリティマスター保持用辞書
    /// </summary>
    SerializableDictionary<int, FieldAbilityMaster> fieldAbilityMasters;
	//--------------------


    RequireEndSkillComponent[] requireEndComponents = {
        new RequireEndAlways(),        
        new RequireEndInstant(),
        new RequireEndStage(),
        new RequireEndTurn(),
        new RequireEndTime(),
        new RequireEndBallCount(),
        new RequireEndDamaged(),
        new RequireEndAttacked(),
        new RequireEndJustBeforeAttack(),
        new RequireEndCycle()
    };
    /// <summary>
    /// Registered under each instance's own ID rather than its array position, so every ID here
    /// must be unique or Initialize throws on Add.
    /// </summary>
    IAfterCare[] afterCares = {
        new AfterCareJump(),    // Jump
        new AfterCareCounterPlus(),
        new AfterCareCounterMinus(),
        new AfterCareCounterEqualZero(),
        new AfterCareCounterEqualOne(),
        new AfterCareResetDamageCounter(),
        new AfterCareResetDamageValue(),
        new AfterCareCounterEqualTwo(),
        new AfterCareCounterEqualThree(),
        new AfterCareCounterEqualFour(),
        new AfterCareCounterEqualFive(),
        new AfterCareCounterEqualSix(),
        new AfterCareCounterEqualSeven(),
        new AfterCareCounterEqualEight(),
        new AfterCareCounterEqualNine(),
        new AfterCareCounterPlusTwo(),
        new AfterCareCounterPlusThree(),
        new AfterCareCounterPlusFour(),
        new AfterCareCounterPlusFive(),
        new AfterCareCounterPlusSix(),
        new AfterCareCounterPlusSeven(),
        new AfterCareCounterPlusEight(),
        new AfterCareCounterPlusNine(),
        new AfterCareCounterMinusTwo(),
        new AfterCareCounterMinusThree(),
        new AfterCareCounterMinusFour(),
        new AfterCareCounterMinusFive(),
        new AfterCareCounterMinusSix(),
        new AfterCareCounterMinusSeven(),
        new AfterCareCounterMinusEight(),
        new AfterCareCounterMinusNine()
    };
	//==============================

	#region 外部インターフェイス関数群
	#region 初期化
	void Start () {
		// The tables are created only when Start runs, so lookups made before then meet null
		// tables.
		Initialize();
	}
	
	/// <summary>
	/// Only requireEndTable and afterCareTable are filled here. The skill, ability, enemy skill and
	/// condition caches start empty and fill on demand.
	/// </summary>
	void Initialize () {
		skillTable = new Dictionary<int, MonsterSkillComponent>();
		abilityTable = new Dictionary<int, MonsterAbilityComponent>();
		enemySkillTable = new Dictionary<int, MonsterSkillComponent>();
		conditionTable = new Dictionary<int, AbilityConditionBase>();
		requireEndTable = new Dictionary<int, RequireEndSkillComponent>();


		// Keyed by each component's ID. GetRequireEndSkillComponent falls back to key 0, so one of
		// these components must report ID 0.
		foreach( RequireEndSkillComponent res in requireEndComponents ) {
			requireEndTable.Add( res.ID, res );
		}

        afterCareTable = new Dictionary<int, IAfterCare>();
        foreach (IAfterCare ac in afterCares) {
            afterCareTable.Add(ac.ID, ac);
        }
	}
	#endregion

	#region アセットロード

	/// <summary>
	/// Each dictionary is rebuilt from scratch when its list is present. A null list keeps the
	/// previous dictionary, and a null SkillMaster changes nothing. Duplicate IDs within a list
	/// make Add throw.
	/// </summary>
	public void MasterUpdate() {
		AllSkillMasters smasters = AbstractManager<PlayerManager>.GetInstance().SkillMaster;
		if (smasters == null) return ;
	
        if (smasters.AbilityMasters != null ) {
            abilityMasters = new SerializableDictionary<int, AbilityModelMaster>();
            foreach (AbilityModelMaster mm in smasters.AbilityMasters) {
                abilityMasters.Add(mm.ID, mm);
            }
        }

        if (smasters.PlayerSkillMasters != null ) {
            playerSkillMasters = new SerializableDictionary<int, SkillModelMaster>();
            foreach (SkillModelMaster mm in smasters.PlayerSkillMasters) {
                playerSkillMasters.Add(mm.ID, mm);
            }
        }

        if (smasters.EnemySkillMasters != null ) {
            enemySkillMasters = new SerializableDictionary<int, SkillModelMaster>();
            foreach (SkillModelMaster mm in smasters.EnemySkillMasters) {
                enemySkillMasters.Add(mm.ID, mm);
            }
        }

		if (smasters.FieldAbilityMasters != null ) {
			fieldAbilityMasters = new SerializableDictionary<int, FieldAbilityMaster>();
			foreach ( FieldAbilityMaster mm in smasters.FieldAbilityMasters ) {
				fieldAbilityMasters.Add(mm.ID, mm);
			}
		}
	}

	/// <summary>
	/// Only skillTable and requireEndTable are emptied and set to null; the other caches and all
	/// masters stay. GetSkillComponent and GetRequireEndSkillComponent then fail until Initialize
	/// runs again.
	/// </summary>
	public void Clear() {
		skillTable.Clear();
		requireEndTable.Clear();

		skillTable = null;
		requireEndTable = null;
	}
	#endregion

	#region スキルインターフェイス
	/// <summary>
	/// スキルモデルを取得する
	/// </summary>
	/// <returns>スキルモデル</returns>
	/// <param name="skillID">スキルマスターのID.</param>
	public MonsterSkill GetPlayerSkill(int skillID) {
		// Each call builds a new MonsterSkill from the player master and hands it
		// GetSkillComponent as the delegate, where GetEnemySkill hands GetEnemySkillComponent.
		// Unknown IDs give null.
		if ( playerSkillMasters.ContainsKey( skillID ) ) {
			return new MonsterSkill( playerSkillMasters[skillID], GetSkillComponent );
		}
		return null;
	}

	/// <summary>
	/// プレイヤー用戦闘処理コンポーネント取得
	/// 内包されていない場合はリフレクションでコンポーネント生成
	/// </summary>
	/// <returns>The skill component.</returns>
	/// <param name="componentID">ComponentID</param>
	public MonsterSkillComponent GetSkillComponent( int componentID ) {
		if ( skillTable.ContainsKey ( componentID ) ) {
			// Every call gets a clone; the cached prototype itself is never returned.
			return skillTable[componentID].CastClone();
		} else if ( Enum.IsDefined( typeof ( eMonsterSkillType ), componentID ) ) {
			// The class name is PlayerSkill plus the member name, so a member named N resolves to
			// PlayerSkillN; if no such class exists, the result is null.
			Type classType = Type.GetType( "PlayerSkill" + ( (eMonsterSkillType)componentID ).ToString() );
			if ( classType != null ) {
				System.Object obj = Activator.CreateInstance( classType );
				if ( obj != null ) {
					MonsterSkillComponent res = (MonsterSkillComponent)obj;
					// The method type is set once on the prototype before caching; later calls
					// clone that prototype without setting it again.
					res.MethodType = MonsterSkillComponent.eAttachMethodType.Skill;
					skillTable.Add ( componentID, res );
					return res.CastClone();
				}
			}
		}
		// Null when the ID is not an eMonsterSkillType member or no class of the derived name
		// exists.
		return null;
	}
	#endregion

	#region スキルマスターインターフェイス
	/// <summary>
	/// スキルマスターを取得する
	/// </summary>
	/// <returns>The skill master.</returns>
	/// <param name="skillID">スキルマスターのID.</param>
	public SkillModelMaster GetSkillMaster( int skillID ) {
		// Reads only the player skill masters, so a skill ID found only among enemy skills returns
		// null.
		if ( playerSkillMasters.ContainsKey( skillID ) ) {
			return playerSkillMasters[skillID];
		}
		return null;
	}
	#endregion

	#region 限界付帯情報インターフェイス
	/// <summary>
	/// 限界付帯情報の取得
	/// </summary>
	/// <returns>The require end skill component.</returns>
	/// <param name="componentID">プレイヤースキルで使われている限界情報のID</param>
	public RequireEndSkillComponent GetRequireEndSkillComponent( int componentID ) {
		if ( requireEndTable.ContainsKey( componentID ) ) {
			// Each call gets a clone. An unknown ID silently falls back to the entry under key 0.
			return requireEndTable[componentID].Clone() as RequireEndSkillComponent;
		}

		return requireEndTable[0].Clone() as RequireEndSkillComponent;
	}
	#endregion

	#region アビリティインターフェイス
	/// <summary>
	/// アビリティコンポーネントを得る
	/// </summary>
	/// <returns>The skill component.</returns>
	/// <param name="componentID">Component I.</param>
	public MonsterAbilityComponent GetAbilityComponent( int componentID ) {
		if ( abilityTable.ContainsKey ( componentID ) ) {
			return abilityTable[componentID].CastClone();
		} else if ( Enum.IsDefined( typeof ( eAbilityType ), componentID ) ) {
			// Same lazy scheme as GetSkillComponent, with the Ability prefix, eAbilityType members
			// and the Ability method type.
			Type classType = Type.GetType( "Ability" + ( (eAbilityType)componentID ).ToString() );
			if ( classType != null ) {
				System.Object obj = Activator.CreateInstance( classType );
				if ( obj != null ) {
					MonsterAbilityComponent res = (MonsterAbilityComponent)obj;
					res.MethodType = MonsterSkillComponent.eAttachMethodType.Ability;
					abilityTable.Add ( componentID, res );
					return res.CastClone();
				}
			}
		}
		return null;
	}

    public Ability GetAbility(int skillID) {
        // Each call wraps the master in a new Ability. Unknown IDs give null, and abilityMasters
        // must already have been loaded by MasterUpdate.
        if (abilityMasters.ContainsKey(skillID)) {
            Ability m = new Ability(abilityMasters[skillID]);
            return m;
        }
        return null;
    }

    public AbilityModelMaster GetAbilityMaster(int skillID) {

        if (abilityMasters.ContainsKey(skillID)) {
            return abilityMasters[skillID];
        }
        return null;
    }
    #endregion
    #region フィールドアビリティインターフェイス

        //idがareaMastersのIDをもつアビリティを渡す
    public List<FieldAbility> GetFieldAbilityList(int areaType, int areaID) {
        // Null only when no field ability list has been loaded; an area with no matches yields an
        // empty list.
        if ( fieldAbilityMasters == null ) {
            return null;
        }

        //入っている物からリストを作る
		var list = fieldAbilityMasters.Where (a => a.Value.AreaType == areaType &&
		                   a.Value.AreaMastersId == areaID ).Select (a => a.Value).ToList ();

        if (list == null) {
            return null;
        }

        // A master is kept only when both its area type and its area master ID match, and each
        // kept master is wrapped in a new FieldAbility.
        List<FieldAbility> abilityList = new List<FieldAbility>();
        
        foreach(FieldAbilityMaster fam in list) {
            FieldAbility ab = new FieldAbility(fam);
            abilityList.Add(ab);
        }

        return abilityList;
    }
    #endregion
    #region アビリティコンディションインターフェイス
    /// <summary>
    /// Unlike the component getters, an unknown or unbuildable ID gives a new AbilityConditionNone
    /// instead of null, and no method type is set on the prototype.
    /// </summary>
    public AbilityConditionBase GetCondition( int conditionID ) {
        if (conditionTable.ContainsKey(conditionID)) {
            return conditionTable[conditionID].CastClone();
        }
        else if (Enum.IsDefined(typeof(eAbilityConditionType), conditionID)) {
            // The class name is AbilityCondition plus the eAbilityConditionType member name.
            Type classType = Type.GetType("AbilityCondition" + ((eAbilityConditionType)conditionID).ToString());
            if (classType != null) {
                System.Object obj = Activator.CreateInstance(classType);
                if (obj != null) {
                    AbilityConditionBase res = (AbilityConditionBase)obj;
                    conditionTable.Add(conditionID, res);
                    return res.CastClone();
                }
            }
        }

        return new AbilityConditionNone();
    }
    #endregion
    #region エネミースキルインターフェイス
    /// <summary>
    /// Mirrors GetPlayerSkill, but reads the enemy masters and hands GetEnemySkillComponent to the
    /// new MonsterSkill.
    /// </summary>
    public MonsterSkill GetEnemySkill( int skillID ) {
		if ( enemySkillMasters.ContainsKey( skillID ) ) {
			return new MonsterSkill( enemySkillMasters[skillID], GetEnemySkillComponent );
		}
		return null;
	}

	/// <summary>
	/// エネミー用戦闘処理コンポーネント取得
	/// 内包されていない場合はリフレクションでコンポーネント生成
	/// </summary>
	/// <returns>The skill component.</returns>
	/// <param name="componentID">ComponentID</param>
	public MonsterSkillComponent GetEnemySkillComponent( int componentID ) {
		if ( enemySkillTable.ContainsKey ( componentID ) ) {
			return enemySkillTable[componentID].CastClone();
		} else if ( Enum.IsDefined( typeof ( eEnemySkillType ), componentID ) ) {
			// Enemy variant of the lazy scheme, using the EnemySkill prefix, eEnemySkillType
			// members and the EnemySkill method type.
			Type classType = Type.GetType( "EnemySkill" + ( (eEnemySkillType)componentID ).ToString() );
			if ( classType != null ) {
				System.Object obj = Activator.CreateInstance( classType );
				if ( obj != null ) {
					MonsterSkillComponent res = (MonsterSkillComponent)obj;
					res.MethodType = MonsterSkillComponent.eAttachMethodType.EnemySkill;
                    enemySkillTable.Add ( componentID, res );
					return res.CastClone();
				}
			}
		}
		return null;
	}
	#endregion
    #endregion

    /// <summary>
    /// Returns the registered instance itself rather than a clone, so every caller shares it;
    /// unknown IDs give null.
    /// </summary>
    public IAfterCare GetAfterCare( int afterCareID ) {
        if ( afterCareTable.ContainsKey( afterCareID ) ) {
            return afterCareTable[afterCareID];
        }
        return null;
    }

    /// <summary>
    /// Static and uncached. Every call creates a new instance by reflection from MonsterStatus plus
    /// the eStatusTag member name, or returns null.
    /// </summary>
    public static IMonsterStatus GetMonsterStatus(int statusId) {
        if (Enum.IsDefined(typeof(eStatusTag), statusId)) {
            Type classType = Type.GetType("MonsterStatus" + ((eStatusTag)statusId).ToString());
            if (classType != null) {
                System.Object obj = Activator.CreateInstance(classType);
                if (obj != null) {
                    return (IMonsterStatus)obj;
                }
            }
        }
        return null; 
    }
}
