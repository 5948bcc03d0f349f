/*
 * Applies a MonsterStatusAttackQuota carrying Args1 to each living opposing target, credited to
 * the actor, with isAwake false.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySkillAppendAttackQuota : MonsterSkillComponent
{
    public override int ID
    {
        get { return 5018; }
    }

    public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
    {
        List<MonsterController> targets = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside );
        foreach( MonsterController target in targets )
        {
            AppendAttackQuota( target, actor );
        }
    }

    private void AppendAttackQuota( MonsterController mc, MonsterController actor )
    {
        if ( mc != null && mc.IsAlive() == true )
        {
            // This component stays pushed on the target only while ApplyCondition runs and is
            // popped right after; keep the pair together when changing the steps between them.
            mc.PushExecSkill( this );
            MonsterStatusAttackQuota st = new MonsterStatusAttackQuota();
            st.AttackQuota = Args1;
            mc.ApplyCondition( actor, st, false );
            mc.PopExecSkill();
        }
    }
}
