/// <summary>
/// Values are grouped by thousands: 1000s attack, 2000s defense, 3000s recovery, 4000 statistics,
/// 5000s other effects. New members should keep to their group's range.
/// </summary>
public enum eEnemySkillType
{
	/// <summary>
	/// None is 0, so an unset skill field defaults to it.
	/// </summary>
	None,
	// 反撃
	Angry = 1,
	// 待機モーション
	Idle = 2,
	/*
	 * 攻撃力
	 */
	// 攻撃力増加 With level
	AttackUp = 1000,
	// 直接攻撃Per
	DirectAttackPer = 1002,
	// 直接攻撃Else
	DirectStabilityAttack = 1003,
	// 重力操作
	Gravity = 1004,
	// ランダム
	RandomDamage = 1005,
	// 多段攻撃
	MultiAttack = 1006,
	// 無差別攻撃
	IndiscriminateAttack = 1007,
	// 複数対象直接攻撃
	MultiTargetAttackPer = 1008,
	/// <summary>
	/// Stability variant of the per-target multi attack, one above its Per member.
	/// </summary>
	MultiTargetAttackStability = 1009,
	// 動物絶対殺すPer
	AnimalKillerPer = 1010,
	// 動物絶対殺すElse
	AnimalKillerStability = 1011,
	// 魚絶対殺すPer
	FishKillerPer = 1012,
	// 魚絶対殺すElse
	FishKillerStability = 1013,
	// 魔法使い絶対殺すPer
	WizardKillerPer = 1014,
	// 魔法使い絶対殺すElse
	WizardKillerStability = 1015,
	// ドラゴン絶対殺すPer
	DragonKillerPer = 1016,
	// ドラゴン絶対殺すElse
	DragonKillerStability = 1017,
	// 特定属性攻撃
	EffectAttribute = 1018,
	// 吸収
	LifeSteal = 1019,
	// 貫通直接攻撃威力
	PenetrateDirectAttackPer = 1020,
	/// <summary>
	/// Stability variant of penetrating direct attack, one above its Per member.
	/// </summary>
	PenetrateDirectAttackStability = 1021,
	// アイテム数を参照して攻撃力が上がる
	AttackUpItemBoxCount = 1022,
	// アイテム数を参照して直接攻撃の威力を上げる
	DirectAttackItemBoxCount = 1023,
	// 1ターンで受けたダメージを参照して攻撃力が上がる
	AttackUpDamagedCount = 1024,
	// 1ターンで倒した敵の数を参照して攻撃力が上がる
	AttackUpDeadEnemyCount = 1025,
	// 墓石が壊されるとき攻撃力が上がる
	AttackUpGraveStoneCount = 1026,
	// 敵の炎ターンの数を参照して直接攻撃の威力を上げる
	DirectAttackFeverStock = 1030,
	// 食べると特攻
	EatKillerPer = 1031,
	// 食べると確定
	EatKillerStability = 1032,
	/*
	 * 防御力
	 */
	// 防御力増加
	DefenseUp = 2000,
	// シールド
	Shield = 2002,
	// アイテム数を参照して防御力が上がる
	DefenseUpItemBoxCount = 2003,
	// 直前のターンで受けたダメージを参照して防御力が上がる
	DefenseUpDamagedCount = 2004,
	// 直前のターンで倒した敵の数を参照して防御力が上がる
	DefenseUpDeadEnemyCount = 2005,
	// 墓石が壊されるとき防御力が上がる
	DefenseUpGraveStoneCount = 2006,
	// 半減バリア
	GreaterDamageBarrier = 2007,
	// 最大HP1/8以下の攻撃を40％以下にする
	LesserDamageBarrier = 2008,
	// 重力バリア
	GravityBarrier = 2009,
	/*
	 * 回復スキル
	 */
	// 回復
	Heal = 3000,
	// %割合回復
	HealPer = 3001,
	// 自爆？
	SelfDamage = 3004,
	// 残っているボールの割合分ダメージ
	SelfDamagePer = 3005,
	// アイテム数を参照して回復力が上がる
	HealItemBoxCount = 3006,
//  墓石が壊されるとき回復量が上がる
	HealGraveStoneCount = 3007,
	/*
	 * 解析
	 */
	// 解析
	ReleaseStatistics = 4000,
	/*
	 * その他
	 */
	// 毎ターンボードシャッフル
	Shuffle = 5000,
	// 次のターンスキル封印
	Stun = 5001,
	// 特定属性、タイプスキル封印
	TypeStun = 5002,
	// スキルポイントが減る
	SkillGaugeDown = 5004,
	// 主人公の攻撃力ダウン
	TargetPowerDown = 5006,
	// ボール減少
	DecreaseBall = 5007,
	// 追加の攻撃ターン数
	AppendAttackCount = 5008,
	// 復活
	Revival = 5009,
	// ターン数変化
	ChangeTurnCount = 5010,
	// 炎ターン済成数減少
	DecreaseChargeFeverCount = 5011,
	// 炎ターン減少
	DecreaseFeverCount = 5012,
	// 任意の数のアイテムボックスを破壊
	DestroyItemBox = 5013,
	// 任意の数のアイテムボックスを硬化
	HardenItemBox = 5014,
	// 任意の数のアイテムボックスの属性を他の属性に切り替え
	ChangeItemBoxType = 5015,
	// 炎ターンの最大値増加
	AppendMaxFeverCount = 5016,
	// 墓石の耐久度を上げる
	HardenGraveStone = 5017,
	// 攻撃ターン追加
	AppendAttackQuota = 5018,
	// 一部のアイテムの属性を他の属性に切り替え
	ChangeDropItemBoxType = 5019,
	// ドロップ数減少
	DecreaseItemBoxDropCount = 5020,
	// 墓石の耐久度を下げる
	ChangeGraveStoneEndurance = 5021,
	// ダメージを受けたら継続ターンが1秒増える特性
	AppendTurnCountAtDamaged = 5022,
	// 回復が出来なくなる
	CanNotHeal = 5023,
	// ボール強制付加（ターン数依存）
	ForceBallCount = 5024,
	// クリティカルダメージを上昇させる（味方全員）
	CriticalUp = 5025,
	// 撃つと気力回復量増加
	AppendHealSkillPoint = 5026,
	// 撃つとボール回復量増加
	AppendHealBallCount = 5027,
	// 撃つとHP回復量増加
	AppendHealHpRate = 5028,
	// 無敵
	Invincible = 5029,
	// 即死
	Death = 5030,
	// 炎ターンの増加ターンを延長
	ExtendFeverTime = 5031,
	// 悪いステータス異常回復
	RecoveryBadStatus = 5032,
	// 良いステータス異常復旧
	RevertGoodStatus = 5033,
	// 単体ターゲット優先設定
	ChangeTargetedPriority = 5034,
	// アイテムボックスの出現率変更
	AppearanceOfItemBox = 5035,
	// バリア発動まで何ターンかかかる
	DelayBarrier = 5036,
	// プレイヤー軽減
	PlayerReduceDamage = 5037,

	// とられスキル
	AppendLifeSteal = 5038,
}
