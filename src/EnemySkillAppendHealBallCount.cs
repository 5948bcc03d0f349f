/*
 * Gives each living opposing target a MonsterStatusAppendHealBallCount whose AppendHealCount is
 * Args1, applied by the actor with isAwake false. Args1 is assigned without negation, unlike the
 * Decrease skills, which store -Args1.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySkillAppendHealBallCount : MonsterSkillComponent
{
    public override int ID
    {
        get { return 5027; }
    }

    public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
    {
        List<MonsterController> targets = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside );
        foreach( MonsterController target in targets )
        {
            AppendHealBallCount( target, actor );
        }
    }

    private void AppendHealBallCount( MonsterController target, MonsterController actor )
    {
        // Null or dead targets return before anything is pushed, so a push is always followed by
        // its pop.
        if ( target == null || target.IsDead() )
            return;

        target.PushExecSkill( this );
        MonsterStatusAppendHealBallCount st = new MonsterStatusAppendHealBallCount();
        st.AppendHealCount = Args1;
        target.ApplyCondition( actor, st, false );
        target.PopExecSkill();
    }
}
