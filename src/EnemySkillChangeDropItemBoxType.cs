/*
 * Attaches a MonsterStatusDropItemBoxType, with its type taken from Args1, to each living opposing
 * target. Unlike EnemySkillChangeItemBoxType, which rewrites the drop items already on the field,
 * this skill only places a condition on the targets.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySkillChangeDropItemBoxType : MonsterSkillComponent
{
    public override int ID
    {
        get { return 5019; }
    }

    public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
    {
        List<MonsterController> targets = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside );
        foreach( MonsterController target in targets )
        {
            ChangeBoxType( target, actor );
        }
    }

    private void ChangeBoxType( MonsterController mc, MonsterController actor )
    {
        if ( mc != null && mc.IsAlive() == true )
        {
            mc.PushExecSkill( this );
            MonsterStatusDropItemBoxType st = new MonsterStatusDropItemBoxType();
            // Args1 below 4 is cast to the drop type; 4 and above fall back to Random.
            st.itemType = Args1 < 4 ? (DropItemModel.eDropItemType)Args1 : DropItemModel.eDropItemType.Random;
            // Every condition this skill builds is flagged as an enemy-skill effect.
            st.IsEnemySkillEffect = true;
            mc.ApplyCondition( actor, st, false );
            mc.PopExecSkill();
        }
    }
}
