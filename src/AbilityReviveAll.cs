/*
 * During the pre-check, gives the actor a revive-all count of Args1 and switches the ability's
 * timing to death. When it runs with the actor dead and a positive count, every other inside-team
 * card is recovered. Gravestones of other monsters are destroyed, and the count drops by one.
 */
using UnityEngine;

/// <summary>
/// 全滅回復
/// </summary>
public class AbilityReviveAll : MonsterAbilityComponent 
{
	public AbilityReviveAll()
	{
	}

	public override int ID
	{
		get { return 3004; }
	}

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
		// 全滅回復:全滅回復時の復活数付与
		actor.PushExecSkill(this);
		var condition = new MonsterStatusReviveAllCount();
		condition.ReviveCount = Args1;
		actor.ApplyCondition(actor, condition, true);
		actor.PopExecSkill();
		
		// ExecSkill does nothing unless the actor is dead, so it relies on this timing.
		ExecTiming = Ability.eExecTiming.Dead ;//死亡時に1回
	}
	
	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		var playerTeam = insideTeam as PlayerTeamController;
		
		if (actor.IsDead() && actor.StatusFactor.ReviveAllCount > 0)
		{
			// actorを復活させるわけではない。actor以外を復活させる。
			foreach (MonsterController mc in insideTeam.GetControllers())
			{
				var card = mc as MonsterCardController;
				
				if (card.UniqueIndex != actor.UniqueIndex){
					card.Recovery();
				}
			}
			
			foreach (GimmickGraveStoneController gc in playerTeam.GraveStoneList)
			{
				if (gc.TargetUniqueIndex != actor.UniqueIndex)
				{
					playerTeam.DestroyGraveStone(gc.TargetUniqueIndex);
				}
			}

			var condition = new MonsterStatusReviveAllCount();
			// Reapplies the condition with one fewer revive, e.g. 2 becomes 1; once it reaches 0,
			// later deaths do nothing.
			condition.ReviveCount = actor.StatusFactor.ReviveAllCount -1;
			actor.ApplyCondition(actor, condition, true);
		}
	}
}
