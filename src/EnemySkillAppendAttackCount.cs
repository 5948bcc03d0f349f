/*
 * Adds Args1 turns through AppendTurn to each living target on the actor's own side. No condition
 * object is built and no PushExecSkill/PopExecSkill bracket is used, unlike most skills here.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySkillAppendAttackCount : MonsterSkillComponent
{
    public override int ID
    {
        get { return 5008; }
    }

    public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
    {
        List<MonsterController> targets = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside );
        foreach( MonsterController target in targets )
        {
            AppendAttackCount( target );
        }
    }

    private void AppendAttackCount( MonsterController target )
    {
        if ( target != null && target.IsAlive() == true )
        {
            // Targets that are not EnemyController instances are skipped silently.
            EnemyController ec = target as EnemyController;
            if ( ec != null )
            {
                ec.AppendTurn( Args1 );
            }
        }
    }
}
