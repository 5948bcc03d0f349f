/*
 * Applies MonsterStatusAppendHealHpRate to each living opposing target, with AppendHealRate set to
 * Args1 as a raw integer. No 0.01 scaling is applied, unlike the life-steal and defense skills.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySkillAppendHealHpRate : MonsterSkillComponent
{
    public override int ID
    {
        get { return 5028; }
    }

    public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
    {
        List<MonsterController> targets = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside );
        foreach( MonsterController target in targets )
        {
            AppendHealHpRate( target, actor );
        }
    }

    private void AppendHealHpRate( MonsterController target, MonsterController actor )
    {
        if ( target == null || target.IsDead() )
            return;

        // The status is built and applied between the push and the pop, so ApplyCondition runs
        // with this component pushed on the target.
        target.PushExecSkill( this );
        MonsterStatusAppendHealHpRate st = new MonsterStatusAppendHealHpRate();
        st.AppendHealRate = Args1;
        target.ApplyCondition( actor, st, false );
        target.PopExecSkill();
    }
}
