/*
 * Applies a MonsterStatusWhole condition, credited to the acting monster, to each target that
 * GetAbilityTargetControllers picks from the actor's own team through SkillTarget. PreCheckAbility
 * and ExecSkill run the same loop. The only difference is the isAwake flag passed to
 * ApplyCondition: true in the pre-check and false in execution.
 */
using System.Collections.Generic;
using UnityEngine;

public class AbilityWhole : MonsterAbilityComponent
{
    public override int ID
    {
        get { return 1002; }
    }

    public override void PreCheckAbility( Ability ability, MonsterController actor, MonsterTeamController insideTeam )
    {
        List<MonsterController> targets = GetAbilityTargetControllers( actor, insideTeam, SkillTarget );
        foreach( MonsterController target in targets )
        {
            Whole( target, true, actor );
        }
    }

    public override void ExecSkill( Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
    {
        List<MonsterController> targets = GetAbilityTargetControllers( actor, insideTeam, SkillTarget );
		foreach( MonsterController target in targets )
        {
            Whole( target, false, actor );
        }
    }

    private void Whole( MonsterController mc, bool isAwake, MonsterController actor )
    {
        // Null and dead targets are skipped in both passes, so neither pass applies the condition
        // to them.
        if( mc == null || mc.IsDead() )
            return;

        mc.PushExecSkill( this );
        MonsterStatusWhole st = new MonsterStatusWhole();
        mc.ApplyCondition( actor, st, isAwake );
        mc.PopExecSkill();
    }

}
