/*
 * Applies MonsterStatusDefence to each living monster on the actor's own side, credited to the
 * actor, with isAwake false.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySkillDefenseUp : MonsterSkillComponent
{
    public override int ID
    {
        get { return 2000; }
    }

    public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
    {
        List<MonsterController> targets = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside );
        foreach( MonsterController target in targets )
        {
            AppendDefence( target, actor );
        }
    }

    private void AppendDefence( MonsterController mc, MonsterController actor )
    {
        if ( mc != null && mc.IsAlive() == true )
        {                        
            mc.PushExecSkill( this );
            MonsterStatusDefence st = new MonsterStatusDefence();
            // Args1 is a percent turned into a fraction, so 30 gives 0.3.
            st.Factor = Args1 * 0.01f;
            mc.ApplyCondition( actor, st, false );
            mc.PopExecSkill();
        }
    }
}
