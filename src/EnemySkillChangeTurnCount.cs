/*
 * Shifts the turn count of living EnemyController monsters on the actor's own side by Args1,
 * keeping the resulting total within 1 to 99. Other controller types are skipped.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySkillChangeTurnCount : MonsterSkillComponent
{
    public override int ID
    {
        get { return 5010; }
    }

    public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
    {
        List<MonsterController> targets = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside );
        foreach( MonsterController target in targets )
        {
            AppendTurn( target, actor );
        }
    }

    private void AppendTurn( MonsterController target, MonsterController actor )
    {
        if ( target != null && target.IsAlive() == true )
        {
            EnemyController ec = target as EnemyController;
            if ( ec != null )
            {
                // The current total is the base Cost plus turns already appended through
                // StatusFactor.
                int turn = ec.Status.Cost + ec.StatusFactor.AppendTurnCount;
                int result = turn + Args1;
                // Mathf.Clamp bounds the requested total to the 1 to 99 range.
                int resultClamp = Mathf.Clamp( result, 1, 99 );

                MonsterStatusAppendTurn st = new MonsterStatusAppendTurn();
                // TurnCount is the delta that lands the total on the clamped value. Cost 3 with
                // Args1 -5 gives result -2, clamp 1 and TurnCount -2, for a total of 1. Args1 100
                // gives 103, clamp 99 and TurnCount 96.
                st.TurnCount = Args1 - result + resultClamp;
                st.isHideEffect = ( this.EndComponent ).ID == 2 ? true : false;  //終了時間が「出現時」の場合エフェクト非表示

                target.PushExecSkill( this );
                target.ApplyCondition( actor, st, false );
                target.PopExecSkill();
            }
        }
    }
}
