/*
 * Adds Args1 turns to the enemies chosen by the skill target and shows the player attack effect on
 * each living one.
 */
using System.Collections.Generic;
using System.Linq;

public class AbilityAppendAttackCount : MonsterAbilityComponent
{
	public override int ID
	{
		get
		{
			return 4031;
		}
	}

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> list = new List<MonsterController>();
		// Target All takes every controller of the outside team; any other target takes the single
		// outside target.
		switch (this.SkillTarget)
		{
		default:
			list.Add(MonsterSkillComponent.GetOutsideTargetController(actor, insideTeam, outsideTeam));
			break;
		case MonsterSkillComponent.eSkillTarget.All:
			list = outsideTeam.GetControllers().ToList<MonsterController>();
			break;
		}
		foreach (MonsterController current in list)
		{
			this.AppendAttackCount(actor, current);
		}
	}

	private void AppendAttackCount(MonsterController actor, MonsterController enemy)
	{
		if (enemy != null)
		{
			if (enemy.IsAlive())
			{
				// Only enemy controllers gain turns, but the attack effect plays for any living
				// target; null and dead ones are skipped.
				EnemyController enemyController = enemy as EnemyController;
				if (enemyController != null)
				{
					enemyController.AppendTurn(this.Args1);
				}
				MonsterSkillComponent.ShowPlayerAttackEffect(actor, enemy);
			}
		}
	}
}
