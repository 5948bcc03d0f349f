/***********************************************
 				プレイヤースキル
***********************************************/
using UnityEngine;
using System;
using System.Collections.Generic;

using MonsterList = System.Collections.Generic.List<MonsterController>;

///-----------------------------------------------
/// <summary>
/// スキルなし
/// </summary>
public class NoneSkill : MonsterSkillComponent {
	/// <summary>
	/// Returns -1, unlike every other skill ID in this file; combined with the empty ExecSkill,
	/// running this component leaves both teams untouched.
	/// </summary>
	public override int ID { get { return -1; } }
	
	public override void ExecSkill (
		MonsterSkillBase	skillInfo,
		MonsterController	actor,
		MonsterTeamController	insideTeam,
		MonsterTeamController	outsideTeam
	){
	}
}
///-----------------------------------------------
/// <summary>
/// 必殺ゲージ増加スキル
/// </summary>
public class PlayerSkillAddCombo : MonsterSkillComponent {
	public override int ID { get { return 4036;} }
	
	public override void ExecSkill (MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam) {		
		// Targets come from the actor's own side, so Args1 energy is charged into allied cards
		// rather than enemies.
		MonsterList targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
		
		var player = insideTeam as PlayerTeamController;
		// The active card's energy is recorded before charging so the later comparison can tell
		// whether this skill actually changed it; it stays 0 when the inside team is not a
		// PlayerTeamController.
		int prevChargedEnergy = 0;
		if(player != null) {
			prevChargedEnergy = player.ActiveCard().ChargedEnergy;
		}
		
		
		// Only living MonsterCardController targets are charged; other controller types in the
		// list are skipped.
		foreach(MonsterController mc in targetList) {
			var card = mc as MonsterCardController;
			if(card != null && card.IsAlive()) {
				card.ChargeEnergy(Args1);
			}
		}
		
		// The chucker point reset and sound happen only if the active card's energy changed, for
		// example when the active card was alive and in range; charging only other cards leaves
		// both untouched.
		if(player != null && prevChargedEnergy != player.ActiveCard().ChargedEnergy){
			player.ResetChuckerPoint();
			AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE_PM_015_50, false );
		}
	}
}

///-----------------------------------------------
/// <summary>
/// 全キャラの「動物」を１％攻撃するスキル＋指定倍の追撃
/// </summary>
public class PlayerSkillAnimalKillerPer : MonsterSkillComponent {
	public override int ID { get { return 1008;} }
	
	public override void ExecSkill (MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam) {
		// For each enemy in range, damage is a percentage of the actor's attack, with an extra
		// percentage added when the target's tribe is Animal.
		MonsterList targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside);
		foreach(MonsterController mc in targetList) {
			// The actor's effective attack is recomputed on each pass, but its inputs do not
			// change inside the loop, so every target sees the same value.
			int attack = (int)Utility.RoundUp(actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor, 3);
			// Args1 is a percentage: with attack 1000 and Args1 = 1 the base damage is 1000 * 0.01
			// = 10 before rounding through Utility.RoundUp.
			int damage = (int)Utility.RoundUp(attack * (Args1 * 0.01f), 3);
			if(mc.Status.Tribe.Tribe==eMonsterTribe.Animal) {
				// Animal targets take an extra Args2 percent of the same attack: with attack 1000
				// and Args2 = 50, an Animal takes 10 + 500 = 510, while any other tribe takes 10.
				damage += (int)Utility.RoundUp(attack * (Args2 * 0.01f), 3);
			}
			// The final flag is false here, so no penetration is requested; PreDamage queues the
			// amount for this single slot and Damage then applies it, so the two calls must stay
			// in this order.
			outsideTeam.PreDamage(damage, mc.GetTeamIndex(), eAttackRange.Single, false);
			outsideTeam.Damage(mc.GetTeamIndex(), eAttackRange.Single);
			
			ShowPlayerAttackEffect(actor, mc);
		}
	}
}
///-----------------------------------------------
/// <summary>
/// 全キャラの「動物」を１％貫通攻撃するスキル＋指定倍の追撃
/// </summary>
public class PlayerSkillPenetrateAnimalKillerPer : MonsterSkillComponent {
	public override int ID { get { return 1009;} }
	
	public override void ExecSkill (MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam) {
		// Same percentage formula as the Animal-killer skill with ID 1008; the only difference is
		// that PreDamage is called with the penetrate flag set to true.
		MonsterList targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside);
		foreach(MonsterController mc in targetList) {
			int attack = (int)Utility.RoundUp(actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor, 3);
			int damage = (int)Utility.RoundUp(attack * (Args1 * 0.01f), 3);
			if(mc.Status.Tribe.Tribe==eMonsterTribe.Animal) {
				damage += (int)Utility.RoundUp(attack * (Args2 * 0.01f), 3);
			}
			// Passing true requests penetrating damage for this single target before Damage
			// applies it.
			outsideTeam.PreDamage(damage, mc.GetTeamIndex(), eAttackRange.Single, true);
			outsideTeam.Damage(mc.GetTeamIndex(), eAttackRange.Single);
			
			ShowPlayerAttackEffect(actor, mc);
		}
	}
}
///-----------------------------------------------
/// <summary>
/// 全キャラの「動物」を定数攻撃するスキル＋指定倍の追撃
/// </summary>
public class PlayerSkillAnimalKillerStability : MonsterSkillComponent {
	public override int ID { get { return 1010;} }
	
	public override void ExecSkill (MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam) {
		// Deals fixed damage that does not depend on the actor's attack: Args1 to every enemy in
		// range, plus Args2 when the target is an Animal.
		MonsterList targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside);
		foreach(MonsterController mc in targetList) {
			// Example: with Args1 = 100 and Args2 = 400, a non-Animal takes 100 and an Animal
			// takes 500.
			int damage = Args1;
			if(mc.Status.Tribe.Tribe==eMonsterTribe.Animal) {
				damage += Args2;
			}
			outsideTeam.PreDamage(damage, mc.GetTeamIndex(), eAttackRange.Single, false);
			outsideTeam.Damage(mc.GetTeamIndex(), eAttackRange.Single);
			
			ShowPlayerAttackEffect(actor, mc);
		}
	}
}
///-----------------------------------------------
/// <summary>
/// 全キャラの「動物」を定数貫通攻撃するスキル＋指定倍の追撃
/// </summary>
public class PlayerSkillPenetrateAnimalKillerStability : MonsterSkillComponent {
	public override int ID { get { return 1011;} }
	
	public override void ExecSkill (MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam) {
		// Fixed-damage variant of the skill with ID 1010, sent with the penetrate flag set to
		// true.
		MonsterList targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside);
		foreach(MonsterController mc in targetList) {
			int damage = Args1;
			if(mc.Status.Tribe.Tribe==eMonsterTribe.Animal) {
				damage += Args2;
			}
			outsideTeam.PreDamage(damage, mc.GetTeamIndex(), eAttackRange.Single, true);
			outsideTeam.Damage(mc.GetTeamIndex(), eAttackRange.Single);
			
			ShowPlayerAttackEffect(actor, mc);
		}
	}
}
///-----------------------------------------------
/// <summary>
/// スキル発動時にアイテム出現スキル
/// </summary>
public class PlayerSkillAppearanceOfItemBox : MonsterSkillComponent {
	public override int ID { get { return 4019;} }
	
	public override void ExecSkill (MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam) {
		// The player team is needed to spawn boxes, and a single enemy target is used to choose
		// where they appear.
		var player = insideTeam as PlayerTeamController;
		// Only one outside target is chosen, and the boxes are spawned at its MonsterBasePosition,
		// so all Args1 boxes share that position.
		var mc = GetOutsideTargetController(actor, insideTeam, outsideTeam);
		ShowPlayerAttackEffect(actor, mc);
		// Args1 sets how many boxes are created; zero or a negative value creates none.
		for(int i = 0; i < Args1; i++){
			// Args2 values below 4 are used as the drop type unchanged, and any value of 4 or more
			// maps to type 5; for example, 2 becomes 2 and 4 becomes 5.
			var dropItemType = (DropItemModel.eDropItemType)(Args2 < 4 ? Args2 : 5);
			player.CreateItemBox(mc.MonsterBasePosition, dropItemType);
		}
	}
}

///-----------------------------------------------
/// <summary>
/// スキル発動時に相手の残りターン数を伸ばす
/// </summary>
public class PlayerSkillAppendAttackCount : MonsterSkillComponent {
	public override int ID { get { return 4013;} }
	
	public override void ExecSkill (MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam) {
		// Every enemy in range is passed on; liveness and type checks happen inside
		// AppendAttackCount.
		MonsterList targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside);
		foreach(var enemy in targetList){
			AppendAttackCount(actor, enemy);
		}

	}
	
	/// <summary>
	/// Adds Args1 turns to a living enemy; the effect is shown for any living target, even one that
	/// is not an EnemyController and so receives no added turns.
	/// </summary>
	void AppendAttackCount(MonsterController actor, MonsterController enemy){
		if(enemy!=null && enemy.IsAlive()){
			EnemyController ec = enemy as EnemyController;
			if(ec!=null) {
				ec.AppendTurn(Args1);
			}
            ShowPlayerAttackEffect(actor, enemy);
		}
	}
}

///-----------------------------------------------
/// <summary>
/// スキル発動時にボールを追加するスキル
/// </summary>
public class PlayerSkillAppendBall : MonsterSkillComponent {
	public override int ID { get { return 4020;} }
	
	public override void ExecSkill (MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam) {
		// Extra balls are granted to allies in range, one condition for each eligible target.
		MonsterList targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
		foreach(var monster in targetList) {
			AppendBall(monster, actor);
		}
	}
	
	/// <summary>
	/// Only living MonsterCardController targets receive the condition; the cast result is used
	/// only as a type check, and the condition is applied through the base reference.
	/// </summary>
	void AppendBall(MonsterController target, MonsterController actor){
		if(target != null && target.IsAlive()) {
			MonsterCardController mc = target as MonsterCardController;
			if(mc != null) {
				var status = new MonsterStatusAppendBallCount();
				status.AppendBallCount = Args1;
				// PushExecSkill and PopExecSkill bracket ApplyCondition so that the condition is
				// applied while this skill is pushed on the target; keep the two calls paired.
				target.PushExecSkill(this);
				target.ApplyCondition(actor, status, false);
				target.PopExecSkill();
			}
		}
	}
}

///-----------------------------------------------
/// <summary>
/// スキル発動時にフィーバーゲージ上昇量を付与する
/// 鶏の燭台
/// </summary>
public class PlayerSkillAppendChargeFeverCount : MonsterSkillComponent{

	public override int ID {
		get {
			return 4022;
		}
	}

	public override void ExecSkill (
		MonsterSkillBase	skillInfo,
		MonsterController	actor,
		MonsterTeamController	insideTeam,
		MonsterTeamController	outsideTeam
	) {
		// Applies a fever-gauge bonus condition of Args1 to each ally in range.
		MonsterList targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
		foreach(var mc in targetList) {
			AppendFeverGauge(mc, actor);
		}
	}

	/// <summary>
	/// Null and dead allies are skipped; for the rest, the condition is applied between
	/// PushExecSkill and PopExecSkill using the raw Args1 value, with no percent scaling.
	/// </summary>
	void AppendFeverGauge(MonsterController mc, MonsterController actor) {
		if(mc != null && mc.IsAlive()) {
			mc.PushExecSkill(this);
			var status = new MonsterStatusAppendChargeFeverCount();
			status.AppendChargeCount = Args1;
			mc.ApplyCondition(actor, status, false);
			mc.PopExecSkill();
		}
	}
}

///-----------------------------------------------
/// <summary>
/// 取得するケーキの数が上がるスキル
/// スキル発動時に +Args1 個取得できる
/// </summary>
public class PlayerSkillAppendHealBallCount : MonsterSkillComponent {

	public override int ID {
		get {
			return 4037;
		}
	}

	public override void ExecSkill (
		MonsterSkillBase	skillInfo,
		MonsterController	actor,
		MonsterTeamController	insideTeam,
		MonsterTeamController	outsideTeam
	) {
		// Gives each ally in range a condition that raises its cake (heal ball) pickup count by
		// Args1.
		MonsterList targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
		foreach(var mc in targetList) {
			AppendHealBallCount(mc, actor);
		}
	}

	/// <summary>
	/// Returns early for null or dead targets, so Push and Pop are never called unpaired.
	/// </summary>
	void AppendHealBallCount(MonsterController target, MonsterController actor) {
		if(target == null || target.IsDead()) {
			return;
		}
		target.PushExecSkill(this);
		var status = new MonsterStatusAppendHealBallCount();
		status.AppendHealCount = Args1;
		target.ApplyCondition(actor, status, false);
		target.PopExecSkill();
	}

}

///-----------------------------------------------
/// <summary>
/// 回復量の割合が上がるスキル
/// スキル発動時に +Args1 % 回復できる
/// </summary>
public class PlayerSkillAppendHealHpRate : MonsterSkillComponent {

	public override int ID {
		get {
			return 4038;
		}
	}

	public override void ExecSkill (
		MonsterSkillBase	skillInfo,
		MonsterController	actor,
		MonsterTeamController	insideTeam,
		MonsterTeamController	outsideTeam
	) {
		// Gives each ally in range a condition carrying Args1 as the added heal rate, stored
		// unscaled rather than divided by 100.
		MonsterList targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
		foreach(var mc in targetList) {
			AppendHealHpRate(mc, actor);
		}
	}

	/// <summary>
	/// Same guard and Push/Apply/Pop sequence as the other append skills; only the condition type
	/// and field differ.
	/// </summary>
	void AppendHealHpRate(MonsterController target, MonsterController actor) {
		if(target == null || target.IsDead()) {
			return;
		}
		target.PushExecSkill(this);
		var status = new MonsterStatusAppendHealHpRate();
		status.AppendHealRate = Args1;
		target.ApplyCondition(actor, status, false);
		target.PopExecSkill();
	}
}

///-----------------------------------------------
/// <summary>
/// 取得できるスキルポイントが上がるスキル
/// スキル発動時に +Args1 pt 取得できる
/// </summary>
public class PlayerSkillAppendHealSkillPoint : MonsterSkillComponent {
	public override int ID { get { return 4029;} }
	
	public override void ExecSkill (MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam) {
		// Gives allies in range a condition carrying Args1 extra skill points per pickup.
		MonsterList targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
		foreach(var monster in targetList) {
			AppendHealSkillPoint(monster, actor);
		}
	}
	
	void AppendHealSkillPoint(MonsterController mc, MonsterController actor){
		if(mc != null && mc.IsAlive()) {
			mc.PushExecSkill(this);
			var status = new MonsterStatusAppendHealSkillPoint();
			status.AppendHealCount = Args1;
			mc.ApplyCondition(actor, status, false);
			mc.PopExecSkill();
		}
	}
}

///-----------------------------------------------
/// <summary>
/// ドロップアイテムの数を増加させるスキル
/// </summary>
public class PlayerSkillAppendItemBoxCount : MonsterSkillComponent {
	public override int ID { get { return 4030;} }
	
	public override void ExecSkill (MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam) {
		// Each living ally in range gets a condition that raises the drop-item box count.
		MonsterList targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
		foreach(var mc in targetList){
			AppendItemBox(mc, actor);
		}

	}
	
	void AppendItemBox(MonsterController mc, MonsterController actor){
		if(mc != null && mc.IsAlive()) {
			mc.PushExecSkill(this);
			var status = new MonsterStatusAppendItemBoxCount();
			status.AppendItemBoxCount = Args1;
			// Args1 is stored as a raw count, while Args2 is treated as a percentage: Args2 = 30
			// gives an AppendRate of 0.3.
			status.AppendRate = Args2 * 0.01f;
			mc.ApplyCondition(actor, status, false);
			mc.PopExecSkill();
		}
	}
}

///-----------------------------------------------
/// <summary>
/// 味方に吸収効果を与える
/// </summary>
public class PlayerSkillAppendLifeSteal : MonsterSkillComponent {

	public override int ID {
		get {
			return 4044;
		}
	}

	public override void ExecSkill (
		MonsterSkillBase	skillInfo,
		MonsterController	actor,
		MonsterTeamController	insideTeam,
		MonsterTeamController	outsideTeam
	) {
		// Grants a life-steal condition to each ally in range.
		MonsterList targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
		foreach(var mc in targetList) {
			AppendLifeSteal(mc, actor);
		}
	}

	/// <summary>
	/// Both arguments are percentages but are crossed over: Args1 becomes Rate and Args2 becomes
	/// Factor, so Args1 = 20 and Args2 = 50 give Rate 0.2 and Factor 0.5.
	/// </summary>
	void AppendLifeSteal(MonsterController target, MonsterController actor) {
		if(target == null || target.IsDead()) {
			return;
		}
		target.PushExecSkill(this);
		var status = new MonsterStatusLifeSteal();
		status.Factor = Args2 * 0.01f;
		status.Rate = Args1 * 0.01f;
		target.ApplyCondition(actor, status, false);
		target.PopExecSkill();
	}
}

///-----------------------------------------------
/// <summary>
/// 残っているボール数で火力が上がるスキル
/// </summary>
public class PlayerSkillAttackUpConsumeBall : MonsterSkillComponent{
	public override int ID { get { return 4026;} }
	
	public override void ExecSkill (
		MonsterSkillBase	skillInfo,
		MonsterController	actor,
		MonsterTeamController	insideTeam,
		MonsterTeamController	outsideTeam
	) {
		// The skill assumes the inside team is a PlayerTeamController, because it reads and
		// consumes that team's balls.
		PlayerTeamController player = insideTeam as PlayerTeamController;
		// The remaining ball count is read before any change so every ally is buffed using the
		// same count, taken before the balls are spent below.
		int ballCount = player.RemainingBallCount;
		
		MonsterList targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
		foreach(var mc in targetList) {
			AttackUp(mc, ballCount, actor);
		}
		
		// After the buffs are applied, all remaining balls are consumed by passing the current
		// count, so the next activation starts from whatever the team gets afterwards.
		player.ConsumeBall(player.RemainingBallCount);
	}
	
	void AttackUp(MonsterController mc, int ballCount, MonsterController actor) {
		if(mc != null && mc.IsAlive()) {
			mc.PushExecSkill(this);
			var status = new MonsterStatusPowerup();
			// The boost grows linearly with the number of balls: with Args1 = 10 and 3 balls the
			// Factor is (100 + 30) * 0.01 = 1.3, and with 0 balls it is 1.0.
			status.Factor = (100 + Args1*ballCount)*0.01f;
			mc.ApplyCondition(actor, status, false);
			mc.PopExecSkill();
		}
	}
}

///-----------------------------------------------
/// <summary>
/// 墓石の数で火力が上がるスキル
/// </summary>
public class PlayerSkillAttackUpGraveStoneCount : MonsterSkillComponent {
	public override int ID { get { return 4035;} }
	
	public override void ExecSkill (MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam) {
		var player = insideTeam as PlayerTeamController;
		// The grave stone count is read once and shared by every ally's buff.
		int stoneCount = player.GetGraveStoneCount();

		MonsterList targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
		foreach(var mc in targetList) {
			PowerUp(mc, stoneCount, actor);
		}
	}
	
	void PowerUp(MonsterController target, int stoneCount, MonsterController actor) {
		if(target == null || target.IsDead()) {
			return;
		}
		target.PushExecSkill(this);
		var status = new MonsterStatusPowerup();
		// The boost compounds for each stone: with Args1 = 10 and 2 stones the Factor is 1.1^2 =
		// 1.21, and with no stones it is 1.0.
		status.Factor = (Mathf.Pow((100 + Args1)*0.01f, stoneCount));
		target.ApplyCondition(actor, status, false);
		target.PopExecSkill();
	}
}

///-----------------------------------------------
/// <summary>
/// ドロップアイテム（ケーキ以外）の数で火力が上がるスキル
/// </summary>
public class PlayerSkillAttackUpItemBoxCount : MonsterSkillComponent {
	public override int ID { get { return 4024;} }
	
	public override void ExecSkill (MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam) {
		var player = insideTeam as PlayerTeamController;
		// The count of usable drop items on the field, taken once, drives the attack boost for
		// every ally.
		int boxCount = player.GetEnableDropItemList().Count;
		
		MonsterList targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
		foreach(var mc in targetList){
			AttackUp(mc, boxCount, actor);
		}
	}
	
	void AttackUp(MonsterController mc, int boxCount, MonsterController actor){
		if(mc != null && mc.IsAlive()) {
			mc.PushExecSkill(this);
			var status = new MonsterStatusPowerup();
			// The boost is linear: with Args1 = 5 and 4 items the Factor is (100 + 20) * 0.01 =
			// 1.2.
			status.Factor = (100 + Args1*boxCount)*0.01f;
			mc.ApplyCondition(actor, status, false);
			mc.PopExecSkill();
		}
	}
}

///-----------------------------------------------
/// <summary>
/// 装備品扱いのオブジェクトを全て殴って、合計ダメージで相手を殴る
/// </summary>
public class PlayerSkillBeatenUp : MonsterSkillComponent {
	public override int ID { get { return 1026;} }
	
	public override void ExecSkill (MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam) {
		// Adds up the effective attack of every living ally, each rounded through Utility.RoundUp,
		// into one damage value.
		int totalAttack = 0;
		// Example: allies with effective attack 300 and 500 give a totalAttack of 800, which each
		// enemy target then receives in full.
		foreach(MonsterController mc in insideTeam.AlivedMonsterList){
			totalAttack += (int)Utility.RoundUp(mc.Status.RuntimeStatus.Attack*mc.StatusFactor.AttackFactor, 3);
		}
		
		MonsterList targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside);
		foreach(MonsterController mc in targetList) {
			// Args3 = 1 turns on penetrating damage; any other value does not.
			bool penetrate = (Args3 == 1);
			outsideTeam.PreDamage(totalAttack, mc.GetTeamIndex(), eAttackRange.Single, penetrate);
			outsideTeam.Damage(mc.GetTeamIndex(), eAttackRange.Single);
			ShowPlayerAttackEffect(actor, mc);
		}
	}
}
///-----------------------------------------------
/// <summary>
/// ドロップするアイテムを変えるスキル
/// </summary>
public class PlayerSkillChangeDropItemBoxType : MonsterSkillComponent {
	public override int ID { get { return 4031;} }
	
	public override void ExecSkill (MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam) {
		// Puts a condition on allies in range that changes the type of items they drop.
		MonsterList targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
		foreach(var mc in targetList){
			ChangeItemBoxType(mc, actor);
		}
	}
	
	void ChangeItemBoxType(MonsterController mc, MonsterController actor){
		if(mc != null && mc.IsAlive()) {
			mc.PushExecSkill(this);
			var status = new MonsterStatusDropItemBoxType();
			// Uses the same mapping as the other drop-type skills: Args1 below 4 is kept as the
			// type, and 4 or more becomes type 5.
			status.itemType = (DropItemModel.eDropItemType)(Args1 < 4 ? Args1 : 5);
			// The flag is set to false, marking this condition as coming from a player skill
			// rather than an enemy one.
			status.IsEnemySkillEffect = false;
			mc.ApplyCondition(actor, status, false);
			mc.PopExecSkill();
		}
	}
}
///-----------------------------------------------
/// <summary>
/// スキル発動時にドロップアイテムを指定タイプに変更する
/// </summary>
public class PlayerSkillChangeItemBoxType : MonsterSkillComponent {
	
	public override int ID {get { return 4025; }}
	
	public override void ExecSkill (
		MonsterSkillBase	skillInfo,
		MonsterController	actor,
		MonsterTeamController	insideTeam,
		MonsterTeamController	outsideTeam
	) {
		var player = insideTeam as PlayerTeamController;
		// Acts on items already on the field, unlike the drop-type condition skill with ID 4031,
		// which changes future drops.
		var itemList = player.GetEnableDropItemList();
		var dropItemType = (DropItemModel.eDropItemType)(Args1 < 4 ? Args1 : 5);
		// The loop runs over a copy made by ToArray, so it stays valid even if ChangeDropItemType
		// changes the list it came from.
		foreach(var item in itemList.ToArray()){
			player.ChangeDropItemType(item, dropItemType);
		}
	}
}

///-----------------------------------------------
/// <summary>
/// ターゲットにされやすくするスキル
/// 鶏の服
/// </summary>
public class PlayerSkillChangeTargetedPriority : MonsterSkillComponent {
	public override int ID { get { return 4028;} }
	
	public override void ExecSkill (MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam) {
		MonsterList targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
		foreach(var mc in targetList){
			ChangePriority(mc, actor);
		}
	}
	
	void ChangePriority(MonsterController mc, MonsterController actor){
		if(mc != null && mc.IsAlive()) {
			mc.PushExecSkill(this);
			var status = new MonsterStatusTargetedPriority();
			// The priority factor is stored as the raw Args1 value, with no percent scaling,
			// unlike the shield and defence skills.
			status.Factor = Args1;
			mc.ApplyCondition(actor, status, false);
			mc.PopExecSkill();
		}
	}
}
///-----------------------------------------------
/// <summary>
/// プレイヤーのフィーバーゲージ上昇量を上げるスキル＋バトルに必殺ゲージを持ち込めるスキル
/// 伊吹丸（本体）　姫垣これくしょん
/// </summary>
public class PlayerSkillChargeFeverCount : MonsterSkillComponent {
	public override int ID { get { return 4023;} }
	
	public override void ExecSkill (
		MonsterSkillBase	skillInfo,
		MonsterController	actor,
		MonsterTeamController	insideTeam,
		MonsterTeamController	outsideTeam
	) {
		// Adds Args1 straight to the player's fever points; it assumes the inside team is a
		// PlayerTeamController, and no targets or conditions are involved.
		var player = insideTeam as PlayerTeamController;
		player.ChargeFeverPoint(Args1);
	}
}

///-----------------------------------------------
/// <summary>
/// 相手に会心の一撃が当たるスキル
/// 一つ目の引数に与えられたプラス要素以外はすべてマイナス要素となる
/// </summary>
public class PlayerSkillCriticalHit : MonsterSkillComponent
{
	
	public override int ID { get { return 1031; } }

	public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		MonsterList targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside);
		
		// The roll and the damage are computed once, before the loop, so every target takes the
		// same hit and either all of them are critical or none are.
		int attack = (int)Utility.RoundUp(actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor, 3);
		// Random.Range with int bounds returns 0 to 99, so Args3 acts as the critical chance in
		// percent: Args3 = 25 makes 25 of the 100 outcomes pick Args2.
		int random = UnityEngine.Random.Range(0, 100);
		int logPct = random < Args3 ? Args2 : Args1;
		// With attack 200, Args1 = 80 and Args2 = 300, the hit is 160 normally and 600 on a
		// critical, before rounding.
		int damage = (int)Utility.RoundUp(attack * (logPct * 0.01f), 3);
		foreach (MonsterController mc in targetList)
		{
			outsideTeam.PreDamage(damage, mc.GetTeamIndex(), eAttackRange.Single, false);
			outsideTeam.Damage(mc.GetTeamIndex(), eAttackRange.Single);

			ShowPlayerAttackEffect(actor, mc);
		}
	}
}

///-----------------------------------------------
/// <summary>
/// 相手に貫通会心の一撃が当たるスキル
/// 一つ目の引数に与えられたプラス要素以外はすべてマイナス要素となる
/// </summary>
public class PlayerSkillPenetrateCriticalHit : MonsterSkillComponent
{

	public override int ID { get { return 1032; } }

	public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		// Same single roll as the skill with ID 1031, taken before the targets are gathered; the
		// damage is then sent with penetration.
		int attack = (int)Utility.RoundUp(actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor, 3);
		int random = UnityEngine.Random.Range(0, 100);
		int logPct = random < Args3 ? Args2 : Args1;
		int damage = (int)Utility.RoundUp(attack * (logPct * 0.01f), 3);
		
		MonsterList targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside);
		foreach(MonsterController mc in targetList)
		{
			outsideTeam.PreDamage(damage, mc.GetTeamIndex(), eAttackRange.Single, true);
			outsideTeam.Damage(mc.GetTeamIndex(), eAttackRange.Single);

			ShowPlayerAttackEffect(actor, mc);
		}
	}
}

///-----------------------------------------------
/// <summary>
/// 相手に定数の会心の一撃が当たるスキル
/// 一つ目の引数に与えられたプラス要素以外はすべてマイナス要素となる
/// </summary>
public class PlayerSkillCriticalHitStability : MonsterSkillComponent
{

	public override int ID { get { return 1033; } }

	public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		MonsterList targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside);
		int random = UnityEngine.Random.Range(0, 100);
		// Fixed-value critical: Args1 is the normal damage and Args2 the critical damage, with no
		// dependence on attack; one roll covers all targets.
		int damage = random < Args3 ? Args2 : Args1;
		foreach (MonsterController mc in targetList)
		{
			outsideTeam.PreDamage(damage, mc.GetTeamIndex(), eAttackRange.Single, false);
			outsideTeam.Damage(mc.GetTeamIndex(), eAttackRange.Single);
			
			ShowPlayerAttackEffect(actor, mc);
		}
	}
}

///-----------------------------------------------
/// <summary>
/// 相手に貫通定数の会心の一撃が当たるスキル
/// 一つ目の引数に与えられたプラス要素以外はすべてマイナス要素となる
/// </summary>
public class PlayerSkillPenetrateCriticalHitStability : MonsterSkillComponent
{

	public override int ID { get { return 1034; } }

	public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		MonsterList targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside);
		int random = UnityEngine.Random.Range(0, 100);
		// Same fixed-value roll as the skill with ID 1033, but PreDamage is called with
		// penetration turned on.
		int damage = random < Args3 ? Args2 : Args1;
		foreach (MonsterController mc in targetList)
		{
			outsideTeam.PreDamage(damage, mc.GetTeamIndex(), eAttackRange.Single, true);
			outsideTeam.Damage(mc.GetTeamIndex(), eAttackRange.Single);
			
			ShowPlayerAttackEffect(actor, mc);
		}
	}
}

///-----------------------------------------------
/// <summary>
/// 全キャラの防御力をさげるスキル
/// </summary>
public class PlayerSkillDefDown : MonsterSkillComponent {
	public override int ID { get { return 4004;} }
	
	public override void ExecSkill (MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam) {
		MonsterList targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside);
		foreach(MonsterController mc in targetList){
			Defdown(actor, mc);
		}
	}
	
	/// <summary>
	/// Applies a defence condition with Factor Args1 percent, so Args1 = 80 gives 0.8; the hit
	/// effect is shown only for living targets that received it.
	/// </summary>
	void Defdown(MonsterController actor, MonsterController mc){
		if(mc!=null && mc.IsAlive()) {
			mc.PushExecSkill(this);
			var status = new MonsterStatusDefence();
			status.Factor = Args1*0.01f;
			mc.ApplyCondition(actor, status, false);
			mc.PopExecSkill();
			ShowPlayerAttackEffect(actor, mc);
		}
	}
}

///-----------------------------------------------
/// <summary>
/// 被ダメージを軽減するスキル
/// </summary>
public class PlayerSkillReduceDamage : MonsterSkillComponent {
	public override int ID { get { return 2001;} }
	
	public override void ExecSkill (MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam) {
		MonsterList targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
		foreach(var mc in targetList){
			ReduceDamage(mc, actor);
		}
	}
	
	/// <summary>
	/// Gives each living ally a shield condition whose Factor is Args1 percent; for example, Args1
	/// = 30 gives 0.3.
	/// </summary>
	void ReduceDamage(MonsterController mc, MonsterController actor){
		if(mc!=null && mc.IsAlive()) {
			mc.PushExecSkill(this);
			var status = new MonsterStatusShield();
			status.Factor = Args1*0.01f;
			mc.ApplyCondition(actor, status, false);
			mc.PopExecSkill();
		}
	}
}
