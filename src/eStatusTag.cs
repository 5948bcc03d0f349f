/// <summary>
/// Status tags numbered by position from PowerupAddition = 0 with no explicit values, so Count, at
/// 42, equals the number of tags.
/// </summary>
public enum eStatusTag
{
	PowerupAddition,
	Defence,
	Powerup,
	Shield,
	Penetrate,
	Attribute,
	EffectAttribute,
	AttackValue,
	Stun,
	Critical,
	MultiAttack,
	Whole,
	LifeSteal,
	Nature,
	MaxHp,
	AttackQuota,
	AppendBallCount,
	BallType,
	AppendHealSkillPoint,
	AppendHealBallCount,
	AppendHealHpRate,
	AppendChargeFeverCount,

	FeverTime,
	AppendItemBoxCount,
	ReviveAllCount,
	AppendTurn,
	TargetedPriority,
	ProtectStatusAilment,
	DropItemBoxType,
	AppendGraveStoneEndurance,
	PowerupByCritical,
	HealsAllMembers,
	AppendTurnAtDamaged,
	CanNotHeal,
	ForceBallCount,
	Invincible,

	DelayBarrier,
	GreaterDamageBarrier, // 半減バリア	
	LesserDamageBarrier,
	GravityBarrier,

	MaxFeverCount,

	SuperShield,
	/// <summary>
	/// Count must stay last: a tag added after it is not counted, and any tag added before it
	/// raises Count.
	/// </summary>
	Count,
}
