/*
 * Applies MonsterStatusAppendChargeFeverCount to each living opposing target, credited to the
 * actor. ExecSkill gathers the targets, and DecreaseChargeFever guards and applies per target.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySkillDecreaseChargeFeverCount : MonsterSkillComponent
{
    public override int ID
    {
        get { return 5011; }
    }

    public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
    {
        List<MonsterController> targets = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside );
        foreach( MonsterController target in targets )
        {
            DecreaseChargeFever( target, actor );
        }
    }

    private void DecreaseChargeFever( MonsterController mc, MonsterController actor )
    {
        if ( mc != null && mc.IsAlive() == true )
        {
            mc.PushExecSkill( this );
            MonsterStatusAppendChargeFeverCount st = new MonsterStatusAppendChargeFeverCount();
            // The count is stored negated: Args1 3 gives AppendChargeCount -3.
            st.AppendChargeCount = -Args1;
            mc.ApplyCondition( actor, st, false );
            mc.PopExecSkill();
        }
    }
}
