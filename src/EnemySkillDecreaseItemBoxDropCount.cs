/*
 * Applies MonsterStatusAppendItemBoxCount to each living opposing target, inside a
 * PushExecSkill/PopExecSkill bracket.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySkillDecreaseItemBoxDropCount : MonsterSkillComponent
{
    public override int ID
    {
        get { return 5020; }
    }

    public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
    {
        List<MonsterController> targets = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside );
        foreach( MonsterController target in targets )
        {
            DecreaseItemDropCount( target, actor );
        }
    }

    private void DecreaseItemDropCount( MonsterController mc, MonsterController actor )
    {
        if ( mc != null && mc.IsAlive() == true )
        {
            mc.PushExecSkill( this );
            MonsterStatusAppendItemBoxCount st = new MonsterStatusAppendItemBoxCount();
            // The count is negated, while the rate is a plain percent: Args1 2 and Args2 50 give
            // AppendItemBoxCount -2 and AppendRate 0.5.
            st.AppendItemBoxCount = -Args1;
            st.AppendRate = Args2 * 0.01f;
            mc.ApplyCondition( actor, st, false );
            mc.PopExecSkill();
        }
    }
}
