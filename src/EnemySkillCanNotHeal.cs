/*
 * Applies a parameterless MonsterStatusCanNotHeal to each living opposing target, credited to the
 * actor. None of Args1 to Args3 is read.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySkillCanNotHeal : MonsterSkillComponent
{
    public override int ID
    {
        get { return 5023; }
    }
    
    public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
    {
        List<MonsterController> targets = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside );
        foreach( MonsterController target in targets )
        {
            CanNotHeal( target, actor );
        }
    }
    private void CanNotHeal( MonsterController target, MonsterController actor )
    {
        if ( target == null || target.IsDead() )
            return;
        
        // ApplyCondition sits between PushExecSkill(this) and PopExecSkill; keep the pair around
        // it intact.
        target.PushExecSkill( this );
        MonsterStatusCanNotHeal st = new MonsterStatusCanNotHeal();
        target.ApplyCondition( actor, st, false );
        target.PopExecSkill();        
    }
    
}
