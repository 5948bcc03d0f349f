/*
 * Mana-type drop. When its effects are shown it sends a skill-box trailer to the active card. When
 * the trailer lands, it raises OnHealEvent with healRate plus DragonPrivilege: 5, or 7 for a
 * Dragon-tribe card.
 */
using UnityEngine;

public class DropManaController : DropItemController
{
	private const int ManaCount = 5;
	private const int DragonPrivilege = 2;

	protected override void SetHealRate() { healRate = ManaCount; }
	
	protected override void Release() 
	{
		var factory = AbstractFactory<GimmickFactory>.GetInstance();
		if(factory != null)
			factory.ReleaseManaObject(gameObject);
	}

	public override void ShowEffects()
	{
		var mc = playerTeam.ActiveCard();

		var effect = AbstractFactory<EffectFactory>.GetInstance().GetSkillBoxEffect();
		var trailer = effect.GetComponent<DamageTrailer>();
		trailer.SourcePosition = dummyParentObject;
		trailer.TargetPosition = mc.MonsterBasePosition;
		var tribe = mc.Status.Tribe.Tribe == eMonsterTribe.Dragon ? DragonPrivilege : 0;

		trailer.OnFinishedSimulateEvent += () =>
		{
			this.OnHealEvent(healRate + tribe, mc.GetTeamIndex());
			AbstractFactory<EffectFactory>.GetInstance().ReleaseSkillBoxEffect(effect);
			// Clearing the handler stops the pooled effect's trailer from running this heal again
			// the next time the effect is used.
			trailer.OnFinishedSimulateEvent = null;
		};
		effect.SetActive(true);
		trailer.StartSimulate();
	}

	protected override int GetRank(int rate)
	{
		if(rate < 30) return 0;
		if(rate < 50) return 1;

		return 2;
	}
}
