/// <summary>
/// Trigger conditions of abilities; each value is the ID of the AbilityCondition class named
/// after it, which SkillFactory builds by that name.
/// </summary>
public enum eAbilityConditionType
{
	None = 0,
	Attribute = 1,
	LowerEnteringBallCount = 2,
	UpperEnteringBallCount = 3,
	LowerHP = 4,
	UpperHP = 5,
	TargetAttribute = 6,
	Critical = 7,
	AliveCount = 8,
	DeadCount = 9,
	Fever = 10,
	Dead = 11,
	RightMonsterTribe = 12,
	LeftMonsterTribe = 13,
	BothSidesMonsterTribe = 14,
	Random = 15,
	AliveEnemyCount = 16,
	DeadEnemyCount = 17,
	FeverExceptBonus = 18,
}
