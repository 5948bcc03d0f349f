/*
 * Gives each living monster on the actor's own side a MonsterStatusLifeSteal built from two
 * percentages in the skill data.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySkillAppendLifeSteal : MonsterSkillComponent
{
    public override int ID
    {
        get { return 5038; }
    }

    public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
    {
        List<MonsterController> targets = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside );
        foreach( MonsterController target in targets )
        {
            AppendLifeSteal( target, actor );
        }
    }

    private void AppendLifeSteal( MonsterController target, MonsterController actor )
    {
        if ( target == null || target.IsDead() )
            return;

        target.PushExecSkill( this );
        MonsterStatusLifeSteal st = new MonsterStatusLifeSteal();
        // Both percentages become fractions, with Args1 feeding Rate and Args2 feeding Factor. For
        // example, Args1 30 gives Rate 0.3 and Args2 50 gives Factor 0.5.
        st.Factor = Args2 * 0.01f;
        st.Rate = Args1 * 0.01f;
        target.ApplyCondition( actor, st, false );
        target.PopExecSkill();
    }
}
