/*
 * Holds one monster's stats. Factory and Rebuild build them from master data, and
 * CopyAndAppendPlusStatus copies them from another model. Rebuild sets the identity fields first,
 * then lets LevelUp derive the level from experience. It then computes MasterStatus on the
 * GammaHelper curve against MaxLevel, adds the plus and BP bonuses in PlusStatus, and puts their
 * sum in LatestStatus. LevelUp, UpdateMonsterStatus and the Get*Value methods fetch the master
 * through PlayerManager.GetMonsterMaster(ID), so ID must be set before they run. Every level
 * refresh rebuilds RuntimeStatus, the battle HP that Damage and Recovery change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



//=====================================================================================================
//モンスターの基本情報
//=====================================================================================================
[Serializable]
public class MonsterModel
{
	/// <summary>
	/// Rebuild casts the master's integer Size to this enum; Dummy takes value 0, so S is 1 and LL
	/// is 4.
	/// </summary>
	public enum eMonsterSize{
		Dummy,
		S,
		M,
		L,
		LL,
	}

	/// <summary>
	/// Rebuild sets attackPlus and hpPlus to the same plus value and defencePlus to 0. Plus exposes
	/// attackPlus, and UpdateMonsterStatus applies it to all three stats.
	/// </summary>
	protected int attackPlus;
	protected int hpPlus;
	protected int defencePlus;
	/// <summary>
	/// Each bp point adds a flat 10 to both PlusStatus.HP and PlusStatus.Attack; for example, bp 3
	/// adds 30 to each.
	/// </summary>
	protected int bp;
	protected int skillRank;

	/// <summary>
	/// Callers outside the class and its subclasses get instances through Factory. The constructor
	/// gives a non-null condition list and Tribe(0), while the status objects stay null until
	/// Rebuild or CopyAndAppendPlusStatus fills them.
	/// </summary>
	protected MonsterModel()
	{
		this.StatusConditions = new List<RuntimeStatusCondition> ();
		this.Tribe = new MonsterTribe (0);
	}

	public int ID{ get; protected set; }				//モンスターID
	public int InventoryID{ get; protected set; }		//インベントリの配列ID
	[HideInInspector] public string Name{ get; protected set; }
	public MonsterTribe Tribe{ get; protected set; }			//種族
	public eMonsterSize Size{ get; protected set; }				//大きさ
	[HideInInspector] public int Level{ get; protected set; }
	[HideInInspector] public int SheetID{ get; protected set; }
	[HideInInspector] public int Exp{ get; protected set; }
	public List<RuntimeStatusCondition> StatusConditions{ get; protected set; }
	public MonsterStatusModel MasterStatus{ get; protected set; }	//API経由で取得した状態
	public MonsterStatusModel LatestStatus{ get; protected set; }	//API経由で取得した状態
	public int Cost{ get; protected set; }
	public int SkillID{ get; protected set; }
	public int AbilityID{ get; protected set; }
	public MonsterSkill SkillInstance{ get; protected set; }
	/// <summary>
	/// UpdateMonsterStatus (on every level refresh) and CopyRuntimeStatusFromMaster set this;
	/// Damage and Recovery need it to be non-null.
	/// </summary>
	public MonsterStatusModel RuntimeStatus{ get; protected set; }	//ゲーム中に変動する状態
	public int Plus{ get{ return this.attackPlus; } }
	public MonsterStatusModel PlusStatus{ get; protected set; }		//API経由で取得した、特定のモンスターに+値を足した状態
	public int BP{ get{ return this.bp; } }			//BPボーナス
	public int SkillRank{ get{ return this.skillRank; } }	//スキルレベル
	public int Attribute{ get; protected set; }		//属性
	public int AttributeLevel{ get; protected set; }	//属性レベル

	//==================================================================================================================
	public void CopyAndAppendPlusStatus( MonsterModel source )
	{
		this.ID = source.ID;
		this.Name = source.Name;
		this.Size = source.Size;
		this.Level = source.Level;

		// The clones give this model its own status objects, so the additions below leave the
		// source untouched; MemberwiseClone copies every field because MonsterStatusModel holds
		// only ints.
		this.PlusStatus = source.PlusStatus.Clone() as MonsterStatusModel;
		this.MasterStatus = source.MasterStatus.Clone()as MonsterStatusModel;
		this.LatestStatus = source.LatestStatus.Clone()as MonsterStatusModel;
		// Here MasterStatus becomes base plus bonus, whereas Rebuild keeps them apart; for
		// example, base Attack 100 with PlusStatus.Attack 20 gives 120.
		this.MasterStatus.HP += this.PlusStatus.HP;
		this.MasterStatus.Attack += this.PlusStatus.Attack;
		this.MasterStatus.Defence += this.PlusStatus.Defence;

		this.SheetID = source.SheetID;
		this.Tribe = source.Tribe;
		this.Cost = source.Cost;
		this.SkillID = source.SkillID;
		this.AbilityID = source.AbilityID;
		this.skillRank = source.SkillRank;
		this.Attribute = source.Attribute;
		this.AttributeLevel = source.AttributeLevel;
		this.StatusConditions = new List<RuntimeStatusCondition>();
		// The skill is rebuilt from the master fetched by the source's ID, so SkillInstance and
		// its rank-adjusted cost come out fresh rather than shared with the source.
		this.BuildSkill( PlayerManager.GetMonsterMaster( source.ID ), this.skillRank );
	}


	//マスターデータ情報を元にMonsterModelを生成する
	public static MonsterModel Factory( MonsterModelMaster master, int exp, int plus, int bp, int skillRank, int attributeLevel )
	{
		MonsterModel model = new MonsterModel();

		// Any rank below 1, including 0 and negative values, is raised to 1 before BuildSkill
		// computes the skill cost.
		if( skillRank < 1 ){
			skillRank = 1;
		}
		
		model.Rebuild( master, exp, plus, bp, skillRank, attributeLevel );

		return model;
	}

	//スキルレベル情報を対象外に、マスター情報、レベルを元にMonsterModelを生成する
	public static MonsterModel Factory( MonsterModelMaster master,  int level , int skillRank )
	{
		MonsterModel model = new MonsterModel();

		if( skillRank < 1 ){
			skillRank = 1;
		}

		// The master's values first (UpdateMonsterStatus reads model.ID and MasterStatus), then the level's.
		model.Rebuild( master, 0, 0, 0, skillRank, 0 );
		// Level overrides the level 1 that Rebuild derived from zero experience, and Exp stays 0.
		// Because PlusStatus now exists, UpdateMonsterStatus also recomputes it with Plus 0 and bp
		// 0, so it holds the level's GetPlusAttack results at zero plus.
		model.Level = level;
		model.UpdateMonsterStatus( model, level );

		return model;
	}
	
	//==================================================================================================================
	//引数のインスタンスに、生成したステータスを代入
	public void Rebuild( MonsterModelMaster masterMonster, int exp, int plus, int b_plus, int skillRank, int attributeLevel )
	{
		// ID must be set before LevelUp below, because LevelUp fetches the master by ID.
		this.ID = masterMonster.ID;
		this.Name = masterMonster.Name;
		this.Size = ( MonsterModel.eMonsterSize )masterMonster.Size;

		//----------------------------------------------------------------------
		this.MasterStatus = new MonsterStatusModel();
		
		
		// LevelUp climbs from the current Level and adds exp to the existing Exp, which a fresh
		// model starts at 0. Example: if level 2 needs a total of 100 and level 3 needs 200, exp
		// 150 ends at level 2.
		this.Level = 1;
		LevelUp( exp );
		// LevelUp's UpdateMonsterStatus has already set these values through the PlayerManager
		// lookup; this pass sets them again from the masterMonster argument at the final level.
		float gammaRate = GammaHelper.GetGammaRate( this.Level, masterMonster.PlayeredModel.MaxLevel );
		this.MasterStatus.HP = GammaHelper.GetGammaValue( gammaRate, masterMonster.PlayeredModel.HP );
		this.MasterStatus.Attack = GammaHelper.GetGammaValue( gammaRate, masterMonster.PlayeredModel.Attack );
		this.MasterStatus.Defence = GammaHelper.GetGammaValue( gammaRate, masterMonster.PlayeredModel.Defence );
		
		this.Tribe = new MonsterTribe( masterMonster.Tribe );

		// Rebuild gives every model a cost of 10, whatever the master data says.
		this.Cost = 10;

		this.SheetID = masterMonster.SheetID;
		
		this.hpPlus = plus;
		this.attackPlus = plus;
		this.defencePlus = 0;

		this.BuildSkill( masterMonster, skillRank );

		this.bp = b_plus;

		this.PlusStatus = new MonsterStatusModel();
		// The bonus is based on MasterStatus at the level just reached, so it must run after the
		// gamma values above are set.
		this.PlusStatus.HP = MonsterPlusHelper.GetPlusAttack( this.hpPlus, this.MasterStatus.HP ) + b_plus * 10;
		this.PlusStatus.Attack = MonsterPlusHelper.GetPlusAttack( this.attackPlus, this.MasterStatus.Attack ) + b_plus * 10;
		this.PlusStatus.Defence = 0;

		// API+マスターの値を足してモンスターのスキル使用時の値を出力する、2重API取得を防ぐためにマスターの値として処理を流す
		this.LatestStatus = new MonsterStatusModel();
		// Example: MasterStatus.HP 500 with PlusStatus.HP 60 gives LatestStatus.HP 560; Defence is
		// not summed here.
		this.LatestStatus.HP = this.MasterStatus.HP + this.PlusStatus.HP;
		this.LatestStatus.Attack = this.MasterStatus.Attack + this.PlusStatus.Attack;

		
		this.Attribute = masterMonster.PlayeredModel.Attribute;
		this.AttributeLevel = attributeLevel;
	}
	
	/// <summary>
	/// Reads the skill and ability IDs from the master and stores the rank. When SkillFactory
	/// returns no skill for SkillID, SkillInstance is null and no cost is computed.
	/// </summary>
	private void BuildSkill( MonsterModelMaster master, int skillRank )
	{
		SkillID = master.PlayeredModel.SkillID;
		AbilityID = master.PlayeredModel.AbilityID;
		this.skillRank = skillRank;
		
		var factory = SkillFactory.GetInstance();
		SkillInstance = factory.GetPlayerSkill( SkillID );
		
		// コストの算出
		if( SkillInstance != null ){
			// The rank-adjusted cost overwrites Cost on the instance returned by the factory.
			int cost = MonsterSkillRankMaster.GetSkillCost( SkillInstance.Cost, skillRank, SkillInstance.MinusPoint );
			SkillInstance.Cost = cost;
		}
	}
	
	//モンスターステータスをレベルによって補正する
	private void UpdateMonsterStatus( MonsterModel model, int level ){
		
		// Every call in this class passes this, so model and this are the same object and the
		// PlusStatus update below affects the same monster.
		MonsterModelMaster master = PlayerManager.GetMonsterMaster( model.ID );
		
		float gammaRate = GammaHelper.GetGammaRate( level, master.PlayeredModel.MaxLevel );
		
		model.MasterStatus.HP = GammaHelper.GetGammaValue( gammaRate, master.PlayeredModel.HP );
		model.MasterStatus.Attack = GammaHelper.GetGammaValue( gammaRate, master.PlayeredModel.Attack );
		model.MasterStatus.Defence = GammaHelper.GetGammaValue( gammaRate, master.PlayeredModel.Defence );
		
		// A new full-HP RuntimeStatus replaces the old one, so any level refresh restores HP and
		// discards earlier damage.
		model.RuntimeStatus = new MonsterStatusModel();
		model.RuntimeStatus.HP = model.MasterStatus.HP;
		model.RuntimeStatus.Attack = model.MasterStatus.Attack;
		model.RuntimeStatus.Defence = model.MasterStatus.Defence;

		// PlusStatus is still null during the LevelUp call inside a first Rebuild, which computes
		// the bonus itself afterwards.
		if (this.PlusStatus != null) {
			this.PlusStatus.HP = MonsterPlusHelper.GetPlusAttack (this.Plus, this.MasterStatus.HP) + this.bp * 10;
			this.PlusStatus.Attack = MonsterPlusHelper.GetPlusAttack (this.Plus, this.MasterStatus.Attack) + this.bp * 10;
			this.PlusStatus.Defence = MonsterPlusHelper.GetPlusAttack (this.Plus, this.MasterStatus.Defence);
		}
	}

	protected void SetMasterStatus( IDictionary status ){
		MasterStatus = new MonsterStatusModel();
		// The double cast unboxes each value as Int64 and then narrows it to int; a value boxed as
		// any other type throws InvalidCastException.
		MasterStatus.HP = ( int )( Int64 )status[ "HP" ];
		MasterStatus.Attack = ( int )( Int64 )status[ "Attack" ];
		MasterStatus.Defence = ( int )( Int64 )status[ "Defence" ];
		// Tribe is replaced as well, from the dictionary's "Tribe" entry.
		int type = ( int )( Int64 )status[ "Tribe" ];
		Tribe = new MonsterTribe( type );
	}
	
	//インベントリのインデックスを更新する
	public void UpdateInventoryIndex( int newIndex )
	{
		InventoryID = newIndex;
	}
	
	//全回復
	public void Recovery(){
		// Restores HP to the unmodified MasterStatus.HP, without PlusStatus.
		this.RuntimeStatus.HP = this.MasterStatus.HP;
	}
	
	public void Damage( int dmg ){
		this.RuntimeStatus.HP -= dmg;
		// Clamping keeps HP within 0 to MasterStatus.HP. Example: HP 30 taking 50 gives -20, which
		// becomes 0; HP 90 with a maximum of 100 taking -20 gives 110, which becomes 100.
		this.RuntimeStatus.HP = UnityEngine.Mathf.Clamp( this.RuntimeStatus.HP, 0, MasterStatus.HP );
	}

	public bool LevelUp( int addExp ){
		MonsterModelMaster master = PlayerManager.GetMonsterMaster( ID );
		bool isLevelUp = false;
		
		// Once Exp has reached MaxExp, addExp is ignored and the level snaps to MaxLevel; the
		// method returns false because nothing was gained.
		if( master.PlayeredModel.MaxExp <= this.Exp ){ //最大Expを超えている場合
			this.Level = master.PlayeredModel.MaxLevel;
			
			UpdateMonsterStatus( this, this.Level );
			
			return false;
		}
		
		this.Exp += addExp;
		
		// Example: MaxExp 1000 with Exp 950 and addExp 100 gives 1050, which is capped at 1000
		// with the level set to MaxLevel.
		if( master.PlayeredModel.MaxExp < this.Exp ){ //最大Expを超えてしまったので、最大値で調整
			this.Exp = master.PlayeredModel.MaxExp;
			this.Level = master.PlayeredModel.MaxLevel;
			
			UpdateMonsterStatus( this, this.Level );
			
			return true;
		}
		
		MonsterFactory factory = MonsterFactory.GetInstance();
		
		// Moves up one level at a time while the total experience for the next level is covered,
		// and stops at MaxLevel even if more thresholds are met.
		while( factory.GetNextLevelTotalExp( master, this.Level + 1 ) <= this.Exp ){
			if( this.Level < master.PlayeredModel.MaxLevel ){
				this.Level++;
				isLevelUp = true;
			}else{
				break;
			}
		}
		
		// The status is refreshed even when no level was gained, which also resets RuntimeStatus
		// to full HP.
		UpdateMonsterStatus( this, this.Level );
		
		return isLevelUp;
	}
	
	//----------------------------------------------------------
	//レベルアップテーブルを作成
	public void CreateLevelUpTable(){
		MonsterModelMaster master = PlayerManager.GetMonsterMaster( ID );
		MonsterFactory factory = MonsterFactory.GetInstance();
		
		int preLevel = 1;

		for( int max = master.PlayeredModel.MaxLevel, lv = 0; lv <= max; lv++ )
		{
			int newExpValue = factory.GetNextLevelTotalExp( master, lv );
		}
	}//func
	
	//----------------------------------------------------------
	//指定したレベルでの、このモンスターのアタックの値を取得する
	public int GetAttackValue( int level )
	{
		MonsterModelMaster master = PlayerManager.GetMonsterMaster( ID );
		
		// Uses the same gamma curve as MasterStatus but without plus or BP bonuses, and leaves the
		// model unchanged.
		int value = GammaHelper.GetGammaValue( GammaHelper.GetGammaRate( level, master.PlayeredModel.MaxLevel ), master.PlayeredModel.Attack );
		
		return value;
	}
	
	//指定したレベルでの、このモンスターのHPの値を取得する
	public int GetHPValue( int level )
	{
		MonsterModelMaster master = PlayerManager.GetMonsterMaster( ID );
		
		int value = GammaHelper.GetGammaValue( GammaHelper.GetGammaRate( level, master.PlayeredModel.MaxLevel ), master.PlayeredModel.HP );
		
		return value;
	}

	//指定したレベルと+の値でのHPの値を取得する
	public int GetHPValue( int level, int plus )
	{
		MonsterModelMaster master = PlayerManager.GetMonsterMaster( ID );
		
		int value = GammaHelper.GetGammaValue( GammaHelper.GetGammaRate( level, master.PlayeredModel.MaxLevel ), master.PlayeredModel.HP );
		// Unlike PlusStatus.HP, this adds no BP term, only the GetPlusAttack bonus for the given
		// plus value.
		int addValue =  MonsterPlusHelper.GetPlusAttack( plus, value );
		
		return value + addValue;
	}
	
	public void CopyRuntimeStatusFromMaster()
	{
		// The clone keeps later Damage calls from changing MasterStatus itself.
		this.RuntimeStatus = this.MasterStatus.Clone() as MonsterStatusModel;
	}
}
