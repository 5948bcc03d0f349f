/*
 * While the acting monster is alive, execution adds Args1 fever points to its team. The team must
 * be a PlayerTeamController, because the cast result is used directly.
 */
using UnityEngine;

public class AbilityChargeFeverCount : MonsterAbilityComponent
{
	public override int ID
	{
		get
		{
			return 4015;
		}
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		if (actor.IsAlive())
		{
			PlayerTeamController playerTeamController = insideTeam as PlayerTeamController;
			playerTeamController.ChargeFeverPoint(this.Args1);
		}
	}
}
