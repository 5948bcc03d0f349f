/*
 * Base for monster abilities that run at a set timing when a trigger condition passes. Initialize
 * reads an ability master record, stores its timing and builds the condition through the skill
 * factory. IsSuccess hands the check to that condition, so Initialize must run first. The generic
 * ExecSkill downcasts the skill to Ability and forwards it to the abstract overload that
 * subclasses implement. GetAbilityTargetControllers turns a target kind into a list of controllers
 * from the acting monster's own team.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public abstract class MonsterAbilityComponent : MonsterSkillComponent {

	protected AbilityConditionBase condition;            //発動条件
	protected Ability.eExecTiming execTiming;            //発動時、発動前、発動後

	/// <summary>
	/// 発動時、発動前、発動後
	/// </summary>
	/// <value>The exec timing.</value>
	public Ability.eExecTiming ExecTiming{
		get{ return this.execTiming; }
		set{ this.execTiming = value; }
	}

	/// <summary>
	/// アビリティ初期化
	/// </summary>
	/// <param name="ability">アビリティマスターデータ</param>
	public override void Initialize(SkillParameterModelMaster ability){
		base.Initialize (ability);

		// Initialize expects an AbilityParameterMaster; with any other record the as cast gives
		// null and reading ExecTiming would throw.
		var param = ability as AbilityParameterMaster;

		this.execTiming = (Ability.eExecTiming)param.ExecTiming;
		// The condition is only created here; when the factory gives no condition object for the
		// trigger, the field stays null and nothing is initialized.
		this.condition = AbstractFactory<SkillFactory>.GetInstance().GetCondition(param.Trigger);
		if(this.condition != null){
			this.condition.Initialize(param);
		}
	}

	/// <summary>
	/// アビリティ実行前、結果に影響を与える設定を行う
	/// </summary>
	/// <param name="ability">Ability.</param>
	/// <param name="actor">Actor.</param>
	/// <param name="insideTeam">Inside team.</param>
	public virtual void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam){
		
	}

	/// <summary>
	/// アビリティターゲット指定
	/// </summary>
	/// <returns>The ability target controllers.</returns>
	/// <param name="actor">Actor.</param>
	/// <param name="insideTeam">Inside team.</param>
	/// <param name="target">Target.</param>
	protected static List<MonsterController> GetAbilityTargetControllers(MonsterController actor, MonsterTeamController insideTeam, eSkillTarget target){
		// Starts empty, so any target kind without a case below, and any case whose lookup finds
		// nothing, returns an empty list rather than null.
		var result = new List<MonsterController>();

		switch (target) {
			case eSkillTarget.Left:
				result.Add(MonsterSkillComponent.GetLeftController (actor, insideTeam));
				break;
			case eSkillTarget.Right:
				result.Add(MonsterSkillComponent.GetRightController (actor, insideTeam));
				break;
			case eSkillTarget.Self:
				result.Add(actor);
				break;
			case eSkillTarget.Sides:
				result.Add(MonsterSkillComponent.GetLeftController (actor, insideTeam));
				result.Add(MonsterSkillComponent.GetRightController (actor, insideTeam));
				break;
			case eSkillTarget.Wizard:
				// Tribe filters map Wizard to Wizard, Food to Eat, Beast to Animal, Fish to Fish
				// and Dragon to Dragon; a team with no such member gives an empty list.
				result = insideTeam.GetControllers().Where(a => a.Status.Tribe.Tribe == eMonsterTribe.Wizard).ToList();
				break;
			case eSkillTarget.Food:
				result = insideTeam.GetControllers().Where(a => a.Status.Tribe.Tribe == eMonsterTribe.Eat).ToList();
				break;
			case eSkillTarget.Beast:
				result = insideTeam.GetControllers().Where(a => a.Status.Tribe.Tribe == eMonsterTribe.Animal).ToList();
				break;
			case eSkillTarget.Fish:
				result = insideTeam.GetControllers().Where(a => a.Status.Tribe.Tribe == eMonsterTribe.Fish).ToList();
				break;
			case eSkillTarget.Dragon:
				result = insideTeam.GetControllers().Where(a => a.Status.Tribe.Tribe == eMonsterTribe.Dragon).ToList();
				break;
			case eSkillTarget.All:
				// Copies the team's controllers into a new list, so adding or removing entries in
				// the result leaves the enumerable from GetControllers as it was.
				result = new List<MonsterController>(insideTeam.GetControllers());
				break;
			case eSkillTarget.SelfAndRight:
				result.Add(actor);
				result.Add(MonsterSkillComponent.GetRightController (actor, insideTeam));
				break;
			case eSkillTarget.SelfAndLeft:
				result.Add(actor);
				result.Add(MonsterSkillComponent.GetLeftController (actor, insideTeam));
				break;
			case eSkillTarget.SelfAndSides:
				result.Add(actor);
				// The order here is self, right, left, while Sides adds left before right; code
				// that walks the result sees members in this order.
				result.Add(MonsterSkillComponent.GetRightController (actor, insideTeam));
				result.Add(MonsterSkillComponent.GetLeftController (actor, insideTeam));
				break;
			case eSkillTarget.OtherThanSelf:
				// Starts from the living members and drops the actor; Remove does nothing when the
				// actor is not in that list.
				result = insideTeam.AlivedMonsterList;
				result.Remove(actor);
				break;
			case eSkillTarget.Active:
				// Only a player team has an active card, so for any other team type the result
				// stays empty.
				var team = insideTeam as PlayerTeamController;
				if(team != null){
					result.Add((MonsterController)team.ActiveCard());
				}
				break;
			case eSkillTarget.TeamIndexOne:
			{
				// Slots are zero-based, so TeamIndexOne reads slot 0 and TeamIndexFour reads slot
				// 3; an empty or dead slot adds nothing.
				var controller = insideTeam.GetController(0);
				if(controller != null && controller.IsAlive()){
					result.Add(controller);
				}
				break;
			}
			case eSkillTarget.TeamIndexTwo:
			{
				var controller = insideTeam.GetController(1);
				if(controller != null && controller.IsAlive()){
					result.Add(controller);
				}
				break;
			}
			case eSkillTarget.TeamIndexThree:
			{
				var controller = insideTeam.GetController(2);
				if(controller != null && controller.IsAlive()){
					result.Add(controller);
				}
				break;
			}
			case eSkillTarget.TeamIndexFour:
			{
				var controller = insideTeam.GetController(3);
				if(controller != null && controller.IsAlive()){
					result.Add(controller);
				}
				break;
			}
			case eSkillTarget.LeftEnd:
				// Both end targets ask the helpers for a single monster from that end of the team.
				result = GetLeftEndTargetList(1, insideTeam);
				break;
			case eSkillTarget.RightEnd:
				result = GetRightEndTargetList(1, insideTeam);
				break;
			case eSkillTarget.Sun:
				// Sun, Moon, Star and Flower match the Attribute values 1, 2, 3 and 4.
				result = insideTeam.GetControllers()
					.Where(a => a.Status.Attribute == 1).ToList();
				break;
			case eSkillTarget.Moon:
				result = insideTeam.GetControllers()
					.Where(a => a.Status.Attribute == 2).ToList();
				break;
			case eSkillTarget.Star:
				result = insideTeam.GetControllers()
					.Where(a => a.Status.Attribute == 3).ToList();
				break;
			case eSkillTarget.Flower:
				result = insideTeam.GetControllers()
					.Where(a => a.Status.Attribute == 4).ToList();
				break;
			}

		return result;
	}

	/// <summary>
	/// アビリティ発動判定
	/// </summary>
	/// <returns><c>true</c> if this instance is success the specified actor playerTeam enemyTeam; otherwise, <c>false</c>.</returns>
	/// <param name="actor">Actor.</param>
	/// <param name="playerTeam">Player team.</param>
	/// <param name="enemyTeam">Enemy team.</param>
	public bool IsSuccess(MonsterController actor, PlayerTeamController playerTeam, MonsterTeamController enemyTeam){
		// Relies on condition set by Initialize.
		return this.condition.IsSuccess(actor, playerTeam, enemyTeam);
	}

	/// <summary>
	/// アビリティ発動
	/// </summary>
	/// <param name="skillInfo">Skill info.</param>
	/// <param name="actor">Actor.</param>
	/// <param name="insideTeam">Inside team.</param>
	/// <param name="outsideTeam">Outside team.</param>
	public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, 
	                               MonsterTeamController outsideTeam){
		// The cast picks the abstract Ability overload instead of calling this method again; a
		// skill that is not an Ability throws InvalidCastException here.
		this.ExecSkill((Ability)skillInfo, actor, insideTeam, outsideTeam);
	}

	/// <summary>
	/// アビリティ発動
	/// </summary>
	/// <param name="ability">Ability.</param>
	/// <param name="actor">Actor.</param>
	/// <param name="insideTeam">Inside team.</param>
	/// <param name="outsideTeam">Outside team.</param>
	public abstract void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, 
		MonsterTeamController outsideTeam);

	/// <summary>
	/// キャスト
	/// </summary>
	/// <returns>The clone.</returns>
	public MonsterAbilityComponent CastClone(){
		// Casts the inherited Clone result so callers get the ability type without casting it
		// themselves.
		return (MonsterAbilityComponent)this.Clone ();
	}
}
