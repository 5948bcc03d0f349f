/*
 * Powers up living monsters on the actor's own side by a factor that grows linearly with the
 * player team's enabled drop items.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySkillAttackUpItemBoxCount : MonsterSkillComponent
{
    public override int ID
    {
        get { return 1022; }
    }
    public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
    {
        PlayerTeamController playerTeam = outsideTeam as PlayerTeamController;
        // There is no early exit: with zero boxes the factor is 1.0 and the condition is still
        // applied. outsideTeam is expected to be a PlayerTeamController.
        int boxCount = playerTeam.GetEnableDropItemList().Count;

        List<MonsterController> targets = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside );
        foreach( MonsterController target in targets )
        {
            AttackUp( target, boxCount, actor );                        
        }                
    }

    private void AttackUp( MonsterController mc, int boxCount, MonsterController actor )
    {
        if ( mc != null && mc.IsAlive() == true )
        {
            mc.PushExecSkill( this );
            MonsterStatusPowerup st = new MonsterStatusPowerup();
            // Args1 5 with 4 boxes gives (100 + 20) * 0.01 = 1.2.
            st.Factor = ( 100 + Args1 * boxCount ) * 0.01f;
            mc.ApplyCondition( actor, st, false );
            mc.PopExecSkill();
        }
    }
}
