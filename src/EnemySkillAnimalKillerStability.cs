/*
 * Same flow as the percentage variant but with flat numbers, and the actor's attack is never read.
 * Every opposing target takes Args1 damage, and Animal-tribe targets take Args2 more, e.g. 500 +
 * 200 = 700.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySkillAnimalKillerStability : MonsterSkillComponent
{
    public override int ID
    {
        get { return 1011; }
    }
    public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
    {
        int attack = Args1;//攻撃力
        int targetTeamIndex = 0;
        List<MonsterController> targets = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside );
        foreach( MonsterController target in targets )
        {
            int damage = attack;
            if ( target.Status.Tribe.Tribe == eMonsterTribe.Animal ) 
                damage += Args2;//動物に追加ダメージ
            // ignoreWhole is true only when Args3 is 1; the damage and the effect both use the
            // current target's team index.
            bool ignoreWhole = Args3 == 1;            

            targetTeamIndex = target.GetTeamIndex();
            outsideTeam.PreDamage( damage, target.GetTeamIndex(), eAttackRange.Single, ignoreWhole );
            ShowEnemyAttackEffects( actor, eAttackRange.Single, insideTeam, outsideTeam, targetTeamIndex );
        }
    }   

}
