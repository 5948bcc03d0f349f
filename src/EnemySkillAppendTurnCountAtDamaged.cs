/*
 * Applies MonsterStatusAppendTurnAtDamaged, with AppendCount set to Args1, to each living monster
 * on the actor's own side. ExecSkill collects the targets, and AppendStatus guards and applies per
 * target.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySkillAppendTurnCountAtDamaged : MonsterSkillComponent
{
    public override int ID
    {
        get { return 5022; }
    }
    
    public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
    {
        List<MonsterController> targets = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside );
        foreach( MonsterController target in targets )
        {
            AppendStatus( target, actor );
        }
    }
    private void AppendStatus( MonsterController target, MonsterController actor )
    {
        // Returning before PushExecSkill keeps the push and pop paired for null or dead targets.
        if ( target == null || target.IsDead() )
            return;
        
        target.PushExecSkill( this );
        MonsterStatusAppendTurnAtDamaged st = new MonsterStatusAppendTurnAtDamaged();
        st.AppendCount = Args1;
        target.ApplyCondition( actor, st, false );
        target.PopExecSkill();        
    }
    
}
