/*
 * Powers up living monsters on the actor's own side by a factor that grows linearly with the
 * number of dead monsters on that side.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySkillAttackUpDeadEnemyCount : MonsterSkillComponent
{
    public override int ID
    {
        get { return 1025; }
    }
    public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
    {
        // The dead count is taken once from insideTeam.DeadMonsterList, so all targets share it.
        int deadMonsterCount = insideTeam.DeadMonsterList.Count;
        List<MonsterController> targets = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside );
        foreach( MonsterController target in targets )
        {
            AttackUp( target, deadMonsterCount, actor );
        }
    }

    private void AttackUp( MonsterController mc, int deadMonsterCount, MonsterController actor )
    {
        if ( mc != null && mc.IsAlive() == true )
        {                        
            mc.PushExecSkill( this );
            MonsterStatusPowerup st = new MonsterStatusPowerup();
            // The growth is linear, unlike the Pow-based skills. Args1 20 with 2 dead gives (100 +
            // 40) * 0.01 = 1.4, and with none dead the factor is 1.0.
            st.Factor = ( 100 + Args1 * deadMonsterCount ) * 0.01f;
            mc.ApplyCondition( actor, st, false );
            mc.PopExecSkill();
        }
    }
    
}
