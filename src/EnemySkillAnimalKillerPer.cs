/*
 * Deals single-target damage to each opposing target, scaled from the actor's attack, with a bonus
 * against Animal-tribe targets. Each hit is queued through outsideTeam.PreDamage and followed by
 * an attack effect for that target's team index.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySkillAnimalKillerPer : MonsterSkillComponent
{
    public override int ID
    {
        get { return 1010; }
    }
    public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
    {
        // baseAttack is runtime Attack times AttackFactor, passed through Utility.RoundUp with 3.
        // Both damage parts are percentages of it: baseAttack 300 with Args1 120 and Args2 50
        // gives about 360, plus about 150 for an Animal.
        int baseAttack = (int)Utility.RoundUp( actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor, 3 );
        int attack = (int)Utility.RoundUp(baseAttack * ( Args1 * 0.01f ), 3);//攻撃力
        int targetTeamIndex = 0;
        List<MonsterController> targets = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside );
        foreach( MonsterController target in targets )
        {
            int damage = attack;
            if ( target.Status.Tribe.Tribe == eMonsterTribe.Animal ) 
                damage += (int)Utility.RoundUp(baseAttack * ( Args2 * 0.01f ), 3);//動物に追加ダメージ
            // Only Args3 equal to 1 sets ignoreWhole; any other value leaves it false.
            bool ignoreWhole = Args3 == 1;            

            targetTeamIndex = target.GetTeamIndex();
            outsideTeam.PreDamage( damage, target.GetTeamIndex(), eAttackRange.Single, ignoreWhole );
            ShowEnemyAttackEffects( actor, eAttackRange.Single, insideTeam, outsideTeam, targetTeamIndex );
        }
    }   
}
