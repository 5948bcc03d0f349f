/// <summary>
/// Adds Args1 skill points to every other living monster on the player team, leaving out the actor
/// itself. A negative Args1 removes that many points instead, through ConsumeSkillPoint with its
/// third argument set to true.
/// </summary>
public class PlayerSkillDistributeSkillGauge : MonsterSkillComponent
{
	public override int ID
	{
		get
		{
			return 4016;
		}
	}

	public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		PlayerTeamController playerTeamController = insideTeam as PlayerTeamController;
		foreach (MonsterController current in playerTeamController.AlivedMonsterList)
		{
			if (current.GetTeamIndex() != actor.GetTeamIndex())
			{
				if (this.Args1 >= 0)
				{
					playerTeamController.HealSkillPoint(current.GetTeamIndex(), this.Args1);
				}
				else
				{
					playerTeamController.ConsumeSkillPoint(current.GetTeamIndex(), -this.Args1, true);
				}
			}
		}
	}
}
