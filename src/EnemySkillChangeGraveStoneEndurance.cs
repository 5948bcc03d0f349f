/*
 * Applies MonsterStatusAppendGraveStoneEndurance to each living opposing target, credited to the
 * actor, with isAwake false.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySkillChangeGraveStoneEndurance : MonsterSkillComponent
{
    public override int ID
    {
        get { return 5021; }
    }

    public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
    {
        List<MonsterController> targets = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside );
        foreach( MonsterController target in targets )
        {
            ChangeGraveStoneEndurance( target, actor );
        }
    }

    private void ChangeGraveStoneEndurance( MonsterController mc, MonsterController actor )
    {
        if ( mc != null && mc.IsAlive() == true )
        {
            mc.PushExecSkill( this );
            MonsterStatusAppendGraveStoneEndurance st = new MonsterStatusAppendGraveStoneEndurance();
            // Args1 is stored without negation, so the sign in the skill data is exactly what
            // reaches the condition.
            st.AppendEndurance = Args1;
            mc.ApplyCondition( actor, st, false );
            mc.PopExecSkill();
        }
    }
}
