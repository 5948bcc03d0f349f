/*
 * Lowers the ball count of living opposing targets that are MonsterCardController instances,
 * through a MonsterStatusAppendBallCount condition credited to the actor.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ボールを減らす
/// </summary>
public class EnemySkillDecreaseBall : MonsterSkillComponent
{
    public override int ID
    {
        get { return 5007; }
    }

    public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
    {
        List<MonsterController> targets = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside );
        foreach( MonsterController target in targets )
        {
            DecreaseBall( target, actor );
        }
    }

    private void DecreaseBall( MonsterController target, MonsterController actor )
    {
        if ( target != null && target.IsAlive() == true )
        {
            // Controller types other than MonsterCardController are skipped silently.
            MonsterCardController mcc = target as MonsterCardController;
            if ( mcc != null )
            {
                MonsterStatusAppendBallCount st = new MonsterStatusAppendBallCount();
                // The count is stored negated, so Args1 2 gives AppendBallCount -2, and a negative
                // Args1 would add balls.
                st.AppendBallCount = -Args1;
                target.PushExecSkill( this );
                target.ApplyCondition( actor, st, false );
                target.PopExecSkill();
            }
        }
    }
}
