/*
 * Powers up living monsters on the actor's own side by a factor compounded once per grave stone on
 * the player team.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySkillAttackUpGraveStoneCount : MonsterSkillComponent
{
    public override int ID
    {
        get { return 1026; }
    }
    public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
    {
        PlayerTeamController playerTeam = outsideTeam as PlayerTeamController;
        // Non-player opposing teams end the skill here without effect.
        if ( playerTeam == null ) return;
        
        int graveStoneCount = playerTeam.GetGraveStoneCount();
        
        // With no grave stones, no target is touched, so this skill never applies a factor of
        // exactly 1.
        if( graveStoneCount <= 0 ) return;
        
        List<MonsterController> targets = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside );
        foreach( MonsterController target in targets )
        {
            AttackUp( target, graveStoneCount, actor );            
        }
    }

    private void AttackUp( MonsterController target, int stoneCount, MonsterController actor )
    {
        if ( target == null || target.IsDead() )
            return;
        
        target.PushExecSkill( this );
        MonsterStatusPowerup st = new MonsterStatusPowerup();
        // Args1 10 with 2 stones gives 1.1^2 = 1.21.
        st.Factor = Mathf.Pow( ( 100 + Args1 ) * 0.01f, stoneCount );
        target.ApplyCondition( actor, st, false );
        target.PopExecSkill();
    }   
}
