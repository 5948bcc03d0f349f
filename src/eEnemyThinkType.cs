/// <summary>
/// Enemy decision conditions numbered by position from None = 0, many as Lesser/Greater or
/// Equal/NotEqual pairs over one quantity, with Count last.
/// </summary>
public enum eEnemyThinkType
{
	/// <summary>
	/// None is 0, the value an unset field of this type holds.
	/// </summary>
	None,

	Finish,

	LesserHPEnemy,
	GreaterHPEnemy,
	LesserHPPlayer,
	GreaterHPPlayer,
	LesserMana,
	GreaterMana,

	LesserLevelEnemy,
	GreaterLevelEnemy,

	EqualCounter,
	LesserCounter,
	GreaterCounter,
	NotEqualCounter,

	Random,

	IsTargetting,

	EqualTurn,
	LesserTurn,
	GreaterTurn,

	Single,
	Angry,
	SomeoneLesserHPEnemy,
	SomeoneGreaterHPEnemy,
	SomeoneLesserHPPlayer,
	SomeoneGreaterHPPlayer,

	EqualDamageCounter,//エメラルドスキル用に追加
	LesserDamageCounter,//エメラルドスキル用に追加
	GreaterDamageCounter,//エメラルドスキル用に追加
	NotEqualDamageCounter,//エメラルドスキル用に追加

	EqualPlayerDeadCount,
	LesserPlayerDeadCount,
	GreaterPlayerDeadCount,
	NotEqualPlayerDeadCount,

	StatusDownEnemy,//エメラルドスキル用に追加
	StatusUpEnemy,//エメラルドスキル用に追加
	StatusDownPlayer,//エメラルドスキル用に追加
	StatusUpPlayer,//エメラルドスキル用に追加

	EnableSkillPlayer,//エメラルドスキル用に追加

	// 珠ボックス数
	BoxEqual,
	LesserBox,
	GreaterBox,
	NotEqualBox,

	EqualEnemyDeadCount,
	LesserEnemyDeadCount,
	GreaterEnemyDeadCount,
	NotEqualEnemyDeadCount,

	SomeoneIsAngry,

	LesserAnimalTribeCount,
	GreaterAnimalTribeCount,

	LesserFishTribeCount,
	GreaterFishTribeCount,

	LesserWizardTribeCount,
	GreaterWizardTribeCount,

	LesserDragonTribeCount,
	GreaterDragonTribeCount,

	LesserEatTribeCount,
	GreaterEatTribeCount,

	LesserExecSkillCount,
	GreaterExecSkillCount,

	LesserBreakedGraveStoneCount,
	GreaterBreakedGraveStoneCount,

	LesserFeverPoint,
	GreaterFeverPoint,

	PowerUpSelf,
	PowerDownSelf,

	DefUpSelf,
	DefDownSelf,

	LesserFeverCount,
	GreaterFeverCount,

	/// <summary>
	/// Implicit values reach GreaterFeverCount = 68, so this explicit 71 leaves 69 and 70 unnamed;
	/// inserting three members above this line would push GreaterFeverCount to 71, the same value
	/// as this member.
	/// </summary>
	LesserAverageCombo = 71, // 平均コンボ以下
	GreaterAverageCombo, // 平均コンボ以上

	EqualTotalDamaged,
	LesserTotalDamaged,
	GreaterTotalDamaged,
	NotEqualTotalDamaged,

	LesserFullSkillMonsterCount,
	GreaterFullSkillMonsterCount,

	LesserFeverRate,
	GreaterFeverRate,

	EqualGraveStoneCount,
	LesserGraveStoneCount,
	GreaterGraveStoneCount,
	NotEqualGraveStoneCount,

	/// <summary>
	/// Count is 85, one past NotEqualGraveStoneCount = 84, and not the member total of 83, because
	/// 69 and 70 are skipped.
	/// </summary>
	Count
}
