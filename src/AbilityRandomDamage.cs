/*
 * Gives each living selected target an attack multiplier drawn at random between Args1 and Args2
 * percent.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Args1 XmfX倍から
/// Args2 Xmf[X]AからYmf[Y]Bの間で、ランダム発動時に乱数を抽選。
/// レアランクで変化するのは、発動する確率です。
/// </summary>
using System;
public class AbilityRandomDamage : MonsterAbilityComponent 
{
	public AbilityRandomDamage()
	{
	}
	
	public override int ID
	{
		get { return 1008; }
	}
	
	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> targetControllers = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);
		foreach (MonsterController mc in targetControllers)
		{
			AppendRandomDamage(mc, false, actor);
		}
	}
	
	private void AppendRandomDamage(MonsterController mc, bool isAwake, MonsterController actor)
	{
		if (mc == null || mc.IsDead()) { return; }

		// Args1 = 120 and Args2 = 150 give a range of 1.2 to 1.5 for UnityEngine.Random.Range's
		// float overload.
		float minVal = Args1 * 0.01f;
		float maxVal = Args2 * 0.01f;

        //ここでUnity標準の乱数生成器を利用
        float randomVal = UnityEngine.Random.Range(minVal, maxVal);
		Utility.RoundUp(randomVal, 3);

		// The draw happens per call, so each target gets its own value.
		mc.PushExecSkill(this);
		var condition = new MonsterStatusPowerup();
		condition.Factor = randomVal;
		mc.ApplyCondition(actor, condition, isAwake);
		mc.PopExecSkill();
	}
}
