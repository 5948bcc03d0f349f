/*
 * Applies MonsterStatusCritical to each living opposing target, credited to the actor.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySkillCriticalUp : MonsterSkillComponent
{
    public override int ID
    {
        get { return 5025; }
    }

	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
    {
        List<MonsterController> targets = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside );
        foreach( MonsterController target in targets )
        {
            Critical( target, actor );
        }
	}

    private void Critical( MonsterController target, MonsterController actor )
    {
        if ( target == null || target.IsDead() )
            return;
        
        target.PushExecSkill( this );
        MonsterStatusCritical st = new MonsterStatusCritical();
        // Args1 is used unscaled, unlike DefenseUp, which multiplies its argument by 0.01.
        st.Factor = Args1;
        target.ApplyCondition( actor, st, false );
        target.PopExecSkill();
    }

}
