/*
 * Calls Death directly on every living opposing target. No condition is built, and no
 * PushExecSkill/PopExecSkill bracket wraps the call.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySkillDeath : MonsterSkillComponent
{
    public override int ID
    {
        get { return 5030; }
    }
    public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
    {
        List<MonsterController> targets = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside );
        foreach( MonsterController target in targets )
        {
            if ( target != null && target.IsAlive() == true )
            {
                target.Death();
            }
        }
    }
}
