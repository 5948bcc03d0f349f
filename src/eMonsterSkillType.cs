/// <summary>
/// Thousands mark the group: 1000s attack, 2000s defense, 3000s recovery, 4000s support.
/// </summary>
public enum eMonsterSkillType
{
	/// <summary>
	/// None is 0 and Finish is 1, below every real skill range.
	/// </summary>
	None,

	// これ見たターンが終了

	Finish,

	// 攻撃スキル

	LifeSteal = 1001, // 自身への吸収ダメージ

	/// <summary>
	/// Numbers differ from the enemy enum for the same names, so never convert between the two by
	/// casting.
	/// </summary>
	DirectAttackPer = 1002, // 直接攻撃Per

	PenetrateDirectAttackPer = 1003, // 貫通型直接攻撃Per

	DirectAttackStability = 1004, // 直接攻撃Else

	PenetrateDirectAttackStability = 1005, // 貫通型直接攻撃Else

	Gravity = 1006, // 重力操作

	RandomDamage = 1007, // ランダム

	AnimalKillerPer = 1008, // 動物絶対殺すPer

	PenetrateAnimalKillerPer = 1009, // 貫通型動物絶対殺すPer

	AnimalKillerStability = 1010, // 動物絶対殺すElse

	PenetrateAnimalKillerStability = 1011, // 貫通型動物絶対殺すElse

	FishKillerPer = 1012, // 魚絶対殺すPer

	PenetrateFishKillerPer = 1013, // 貫通型魚絶対殺すPer

	FishKillerStability = 1014, // 魚絶対殺すElse

	PenetrateFishKillerStability = 1015, // 貫通型魚絶対殺すElse

	WizardKillerPer = 1016, // 魔法使い絶対殺すPer

	PenetrateWizardKillerPer = 1017, // 貫通型魔法使い絶対殺すPer

	WizardKillerStability = 1018, // 魔法使い絶対殺すElse

	PenetrateWizardKillerStability = 1019, // 貫通型魔法使い絶対殺すElse

	DragonKillerPer = 1020, // ドラゴン絶対殺すPer

	PenetrateDragonKillerPer = 1021, // 貫通型ドラゴン絶対殺すPer

	DragonKillerStability = 1022, // ドラゴン絶対殺すElse

	PenetrateDragonKillerStability = 1023, // 貫通型ドラゴン絶対殺すElse

	EffectAttribute = 1024, // 特定属性攻撃

	GravityLifeSteal = 1025, // 重力操作＋ドレイン

	BeatenUp = 1026, // 毎ターンドカドカ攻撃

	MultiTargetAttackPer = 1027, // 複数対象直接攻撃Per

	DirectAttackItemBoxCount = 1028, // アイテム数を参照して直接攻撃の威力が変化する

	MultiAttack = 1029, // 多段攻撃

	DirectAttackFeverStock = 1030, // 敵の炎ターンの数を参照して直接攻撃の威力が変化する

	CriticalHit = 1031, // クリティカル攻撃Per

	PenetrateCriticalHit = 1032, // 貫通型クリティカル攻撃Per

	CriticalHitStability = 1033, // クリティカル攻撃Else

	PenetrateCriticalHitStability = 1034, // 貫通型クリティカル攻撃Else

	DirectAttackItemBoxCountPer = 1035, // アイテムを参照して威力挙がる

	EatKillerPer = 1036, // 食べると特攻Per

	PenetrateEatKillerPer = 1037, // 貫通型食べると特攻Per

	EatKillerStability = 1038, // 食べると特攻Else

	PenetrateEatKillerStability = 1039, // 貫通型食べると特攻Else

	/*
	 * 防御スキル
	 */
	ReduceDamage = 2001, // ダメージを軽減する

	ReduceDamageItemBoxCount = 2002, //  数を参照してダメージを軽減する

	ReduceDamageTeamTribe = 2003, // 敵の種族数を参照してダメージを軽減する

	ReduceDamageGraveStoneCount = 2004, // 墓石が壊されるとダメージが小さくなる

	GravityBarrier = 2005, // 重力バリア

	GreaterDamageBarrier = 2006, // 半減バリア

	LesserDamageBarrier = 2007, // 最大HPの1/8以下の攻撃を40%以下にする

	SuperShield = 2008, // シールドを複数展開

	/*
	 * 回復スキル
	 */
	Heal = 3000, // 回復

	HealPer = 3001, // %割合回復

	Revival = 3002, // 復活

	SelfDamageGravity = 3003, // 自爆＋重力操作

	/// <summary>
	/// Shares the value 3007 with the enemy enum's HealGraveStoneCount, unlike most members here.
	/// </summary>
	HealGraveStoneCount = 3007, // 墓石が壊されるとき回復量が上がる

	SelfDamageGravityOfMax = 3008, // 自爆＋重力操作の最大

	Nature = 3009, // カウンターターンが終わるとスキルが自動で発動

	RecoveryAndRevive = 3010, // 回復+復活

	/*
	 * その他・補助スキル
	 */
	Stun = 4001, // スタン

	BallRush = 4002, // ボール連打

	ReleaseStatistics = 4003, // 解析

	DefDown = 4004, // 防御力減少

	RecoveryStatistics = 4005, // 解析回復

	TargetPowerDown = 4006, // 行動主が上げていた場合、攻撃力を下げる

	ChangeHeight = 4007, // 操作盤をランダムで変える

	AttackUp = 4010, // 攻撃力アップ

	CriticalUp = 4011, // クリティカルダメージアップ

	PenetrateAttackCondition = 4012, // いかなる状況にも攻撃は突破する

	AppendAttackCount = 4013, // 攻撃回数を増やす

	BreakGimmicks = 4014, // ギミックを破壊する

	GimmickStop = 4015, // 指定したギミックを停止させる

	DistributeSkillGauge = 4016, // スキルポイント分散

	SlowGimmickTime = 4017, // ギミックのスロー

	BlackHole = 4018, // ブラックホール

	AppearanceOfItemBox = 4019, // アイテムボックス出現率変更

	AppendBall = 4020, // 指定のボールを指定のポジションに追加する

	EmergencyHeal = 4021, // 緊急回復

	AppendChargeFeverCount = 4022, // スキル追加ターン

	ChargeFeverCount = 4023, // 炎ターンのチャージ

	AttackUpItemBoxCount = 4024, // アイテムボックスが多い分攻撃力アップ

	ChangeItemBoxType = 4025, // アイテムボックス属性変更スキル

	AttackUpConsumeBall = 4026, // ボール数を参照して攻撃力アップ

	ProtectStatusAilment = 4027, // 状態異常を防ぐ

	ChangeTargetedPriority = 4028, // 単体ターゲット優先設定

	AppendHealSkillPoint = 4029, // 撃つと気力回復量増加

	AppendItemBoxCount = 4030, // アイテムボックスを追加する

	ChangeDropItemBoxType = 4031, // ドロップするアイテムボックスの属性を変更する

	AppendWhole = 4032, // ボールの威力を増やして行くシリーズ

	HardenGraveStone = 4033, // 墓石の耐久度を上げる

	GraveStoneBreakBall = 4034, // 墓石破壊時のボールの威力上昇

	AttackUpGraveStoneCount = 4035, // 攻撃スキル時、墓石が壊されていると威力が上昇

	AddCombo = 4036, // 自分をコンボとしてカウントする

	AppendHealBallCount = 4037, // 撃つとボール回復量増加

	AppendHealHpRate = 4038, // 撃つとHP回復量増加

	ForceBallCount = 4039, // ボールを強制付加

	HealsAllMembers = 4040, // 味方全員を回復

	DestroyItemBox = 4041, // アイテムボックスを破壊

	PowerUpPerDamage = 4042, // ダメージを受けるごとに攻撃力上昇

	MultiplyBallCount = 4043, // ボール数から回復量を参照する

	/// <summary>
	/// The comment notes that LifeStealValue's sign flips when this acts as healing.
	/// </summary>
	AppendLifeSteal = 4044, // 与えさせる（回復のLifeSteal追加となる場合はLifeStealValueの符号を変更する）

	/*
	 *
	 * 行動スキル（固有スキル・お助けマン用）
	 *
	 */
	Angry = 99999,
}
