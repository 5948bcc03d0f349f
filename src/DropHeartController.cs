/*
 * Heart-type drop that sends heal trailers to the player team. It raises OnHealEvent for each
 * target when that target's trailer lands. Amounts gain DragonPrivilege (4) when the active card
 * is of the Dragon tribe.
 */
using UnityEngine;
using System.Linq;

public class DropHeartController : DropItemController
{
	public const int ComboFactor	= 2;
	private const int SingleHealRate= 24;
	private const int AllHealRare	= 8;
	private const int DragonPrivilege = 4;

	private const int HealRate		= 10 ;

	protected override void SetHealRate() { healRate = HealRate; }
	
	protected override void Release() 
	{
		var factory = AbstractFactory<GimmickFactory>.GetInstance();
		if(factory != null)
			factory.ReleaseHeartObject(gameObject);
	}
	
	public override void ShowEffects()
	{
		var mc = playerTeam.ActiveCard();
		var tribe = mc.Status.Tribe.Tribe == eMonsterTribe.Dragon ? DragonPrivilege : 0;

		// If the active card is at full HP, or its status heals all members, every alive monster
		// gets 8 (12 for Dragon). Otherwise only the active card gets 24 (28 for Dragon).
		if(mc.Status.MasterStatus.HP <= mc.Status.RuntimeStatus.HP || mc.StatusFactor.HealsAllMembers)
		{
			// ToArray takes a snapshot of the list, so changes to AlivedMonsterList during the
			// loop do not affect it.
			var aliveList = playerTeam.AlivedMonsterList.ToArray();
			foreach(var monster in aliveList)
				this.ShowTrailer(monster, AllHealRare + tribe);
		}
		else
			this.ShowTrailer(mc, SingleHealRate + tribe);
	}
	
	private void ShowTrailer(MonsterController mc, int heal)
	{
		var effect = AbstractFactory<EffectFactory>.GetInstance().GetHealBoxEffect();
		var trailer = effect.GetComponent<DamageTrailer>();
		trailer.SourcePosition = dummyParentObject;
		trailer.TargetPosition = mc.MonsterBasePosition;
		
		trailer.OnFinishedSimulateEvent += () =>
		{
			this.OnHealEvent(heal, mc.GetTeamIndex());
			AbstractFactory<EffectFactory>.GetInstance().ReleaseHealBoxEffect(effect);
			trailer.OnFinishedSimulateEvent = null;
		};
		effect.SetActive(true);
		trailer.StartSimulate();
	}

	protected override int GetRank(int rate)
	{
		if(rate < 30) return 0;
		if(rate < 70) return 1;

		return 2;
	}
}
