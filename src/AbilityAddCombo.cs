/*
 * Charges energy on each living card-type target of this ability. When that changes the player
 * team's active card energy, it resets the chucker point and plays a sound effect.
 */
using System.Collections.Generic;

public class AbilityAddCombo : MonsterAbilityComponent
{
	public override int ID
	{
		get
		{
			return 4025;
		}
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> abilityTargetControllers = MonsterAbilityComponent.GetAbilityTargetControllers(actor, insideTeam, this.SkillTarget);
		PlayerTeamController playerTeamController = insideTeam as PlayerTeamController;
		// Energy of the active card before charging; it stays 0 and goes unread when the inside
		// team is not a player team.
		int num = 0;
		if (playerTeamController != null)
		{
			num = playerTeamController.ActiveCard().ChargedEnergy;
		}
		foreach (MonsterController current in abilityTargetControllers)
		{
			MonsterCardController monsterCardController = current as MonsterCardController;
			if (!(monsterCardController == null))
			{
				if (monsterCardController.IsAlive())
				{
					monsterCardController.ChargeEnergy(this.Args1);
				}
			}
		}
		if (playerTeamController != null)
		{
			// A change is found by comparison alone, e.g. 3 before and 4 after triggers the reset.
			if (num != playerTeamController.ActiveCard().ChargedEnergy)
			{
				playerTeamController.ResetChuckerPoint();
				AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE_PM_015_50, false);
			}
		}
	}
}
