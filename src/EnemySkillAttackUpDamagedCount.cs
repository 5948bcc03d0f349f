/*
 * Powers up living monsters on the actor's own side by a factor that compounds with the actor's
 * DamagedCount. The actor is expected to be an EnemyController, since the cast result is used
 * directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySkillAttackUpDamagedCount : MonsterSkillComponent
{
    public override int ID
    {
        get { return 1024; }
    }
    public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
    {
        EnemyController ec = actor as EnemyController;
        
        // DamagedCount is read once before the loop, so every target gets the same exponent.
        int damagedCount = ec.DamagedCount;
        List<MonsterController> targets = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside );
        foreach( MonsterController target in targets )
        {
            AttackUp( target, damagedCount, actor );
        }
    }

    private void AttackUp( MonsterController mc, int damagedCount, MonsterController actor )
    {
        if ( mc != null && mc.IsAlive() == true )
        {
            mc.PushExecSkill( this );
            MonsterStatusPowerup st = new MonsterStatusPowerup();
            // Args1 is a per-hit percent, compounded: Args1 10 with 3 hits gives 1.1^3 ≈ 1.331,
            // and 0 hits give a factor of 1.
            st.Factor = Mathf.Pow( ( 100 + Args1 ) * 0.01f, damagedCount );
            mc.ApplyCondition( actor, st, false );
            mc.PopExecSkill();
        }
    }
}
