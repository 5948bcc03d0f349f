/*
 * Ball-type drop. When its effects are shown it raises OnHealEvent at once with BallCount (2), or
 * 3 for a Dragon-tribe active card, and sends a fast skill-box trailer to the turn object.
 */
using UnityEngine;

public class DropBallController : DropItemController
{
	private const int BallCount = 2;
	private const int DragonPrivilege = 1;

	public const int BallThreshould = 5;
	
	protected override void SetHealRate() { healRate = BallCount; }
	
	protected override void Release() 
	{
		var factory = AbstractFactory<GimmickFactory>.GetInstance();
		if(factory != null)
			factory.ReleaseBallObject(gameObject);
	}

	public override void ShowEffects()
	{
		var mc = playerTeam.ActiveCard();

		var effect = AbstractFactory<EffectFactory>.GetInstance().GetSkillBoxEffect();
		var trailer = effect.GetComponent<DamageTrailer>();
		trailer.SourcePosition = dummyParentObject;
		trailer.TargetPosition = playerTeam.GetTurnObject();
		// The pooled trailer's duration is cut to 0.2 seconds here and restored in the finish
		// handler, so the effect goes back to the pool with its usual duration.
		var defaultTime = trailer.Duration;
		trailer.Duration = 0.2f;
		var tribe = mc.Status.Tribe.Tribe == eMonsterTribe.Dragon ? DragonPrivilege : 0;
		this.OnHealEvent(BallCount + tribe, mc.GetTeamIndex());

		trailer.OnFinishedSimulateEvent = () =>
		{
			AbstractFactory<EffectFactory>.GetInstance().ReleaseSkillBoxEffect(effect);
			trailer.Duration = defaultTime;
			trailer.OnFinishedSimulateEvent = null;
		};
		effect.SetActive(true);
		trailer.StartSimulate();
	}

	/// <summary>
	/// healRate is BallCount (2), which is below 30, so the rank is 0.
	/// </summary>
	protected override int GetRank(int rate)
	{
		if(rate < 30) return 0;
		if(rate < 50) return 1;

		return 2;
	}
}
