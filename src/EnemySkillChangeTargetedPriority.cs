/*
 * Applies MonsterStatusTargetedPriority, with Factor set to Args1, to each living opposing target.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySkillChangeTargetedPriority : MonsterSkillComponent
{
    public override int ID
    {
        get { return 5034; }
    }
    
    public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
    {
        List<MonsterController> targets = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside );
        foreach( MonsterController target in targets )
        {
            ChangePriority( target, false, actor );
        }
    }
    
    /// <summary>
    /// isAwake is forwarded to ApplyCondition, but ExecSkill, the only caller here, always passes
    /// false.
    /// </summary>
    private void ChangePriority( MonsterController mc, bool isAwake, MonsterController actor )
    {
        if ( mc == null || mc.IsDead() ) return;
        
        mc.PushExecSkill( this );
        MonsterStatusTargetedPriority st = new MonsterStatusTargetedPriority();
		st.Factor = Args1;
        mc.ApplyCondition( actor, st, isAwake );
        mc.PopExecSkill();
    }
}
