/*
 * Splits a monster's runtime status conditions into good and bad lists and drives two effect
 * controllers, one for each list. ShowConditionEffects picks effect types by whether the monster
 * is an enemy and moves both effect roots to the monster's base position. It then shows or hides
 * each side depending on whether its list is empty.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MonsterConditionsController : MonoBehaviour
{
	[SerializeField]
	private MonsterConditionEffectController goodIconController;

	[SerializeField]
	private MonsterConditionEffectController badIconController;

	/// <summary>
	/// Hiding in Awake keeps icons and effects off until the first ShowConditionEffects call.
	/// </summary>
	private void Awake()
	{
		this.HideAllEffects();
	}

	public void ShowConditionEffects(MonsterController monster)
	{
		if (monster == null)
		{
			return;
		}
		List<RuntimeStatusCondition> statusConditions = monster.Status.StatusConditions;
		if (statusConditions == null)
		{
			return;
		}
		// A condition that is neither good nor bad lands in neither list and shows nothing.
		List<RuntimeStatusCondition> list = statusConditions.Where((RuntimeStatusCondition s) => s.Statistics.IsGood()).ToList<RuntimeStatusCondition>();
		List<RuntimeStatusCondition> list2 = statusConditions.Where((RuntimeStatusCondition s) => s.Statistics.IsBad()).ToList<RuntimeStatusCondition>();
		bool flag = monster is EnemyController;
		this.goodIconController.EffectType = (flag ? EffectFactory.eStatusEffectType.EnmeyUp : EffectFactory.eStatusEffectType.PlayerUp);
		this.badIconController.EffectType = (flag ? EffectFactory.eStatusEffectType.EnemyDown : EffectFactory.eStatusEffectType.PlayerDown);
		// Without a base position, both roots stay where they were last placed.
		if (monster.MonsterBasePosition != null)
		{
			this.goodIconController.SetEffectRootPosition(monster.MonsterBasePosition.transform.position);
			this.badIconController.SetEffectRootPosition(monster.MonsterBasePosition.transform.position);
		}
		if (list == null || list.Count == 0)
		{
			this.HideGoodEffects();
		}
		else
		{
			this.ShowGoodEffects(list);
		}
		if (list2 == null || list2.Count == 0)
		{
			this.HideBadEffects();
		}
		else
		{
			this.ShowBadEffects(list2);
		}
	}

	private void ShowGoodEffects(List<RuntimeStatusCondition> statusList)
	{
		// Overrides the type chosen in ShowConditionEffects; since the effect is built only once,
		// the type set at its first show is the one that sticks.
		this.goodIconController.EffectType = EffectFactory.eStatusEffectType.PlayerUpOnce;
		this.goodIconController.SetStatus(statusList);
	}

	private void HideGoodEffects()
	{
		this.goodIconController.HideEffect();
		this.goodIconController.HideAllIcons();
	}

	private void ShowBadEffects(List<RuntimeStatusCondition> statusList)
	{
		this.goodIconController.EffectType = EffectFactory.eStatusEffectType.PlayerDown;
		this.badIconController.SetStatus(statusList);
	}

	private void HideBadEffects()
	{
		this.badIconController.HideEffect();
		this.badIconController.HideAllIcons();
	}

	public void HideAllEffects()
	{
		this.HideGoodEffects();
		this.HideBadEffects();
	}

	public void HideAllIcons()
	{
		this.goodIconController.HideAllIcons();
		this.badIconController.HideAllIcons();
	}
}
