	/// <summary>
	/// スキル効果種別 絶対変えるなよ。
	/// </summary>
	public enum eAbilityType
	{
		/// <summary>0 効果なし</summary>
		None				=0,
		
		//-------------------------------------------
		// 攻撃系
		//-------------------------------------------

		/// <summary>1 必殺技、攻撃の割合ダメージ</summary>
		Finish				=1,
		/// <summary>1000 通常攻撃、攻撃の割合ダメージ	倍率</summary>
		FriendlyFire		=1000,
		/// <summary>1001 チャージ攻撃、さらに攻撃の割合ダメージ 回数</summary>
		Charge				=1001,
		/// <summary>1002 全体攻撃、さらに攻撃の割合ダメージ 倍率</summary>
		Whole				=1002,
		/// <summary>1003 貫通攻撃、攻撃の割合ダメージ 倍率</summary>
		Penetration			=1003,
		/// <summary>1004 クリティカルダメージ、ダメージアップ 倍率</summary>
		CriticalUp			=1004,
		/// <summary>1005 多段攻撃、さらに攻撃の割合ダメージ 倍率</summary>
		MultiAttack			=1005,
		/// <summary>1006 ライフ吸収、さらに攻撃の割合ダメージ</summary>
		LifeSteal			=1006,
		/// <summary>1007 属性追加のダメージ、攻撃と追加の割合ダメージ	倍率、属性</summary>
		AppendAttribute		=1007,

		/// <summary>1008 ランダムダメージ</summary>
		RandomDamage		=1008,
		/// <summary>1009 割合ダメージ（直接攻撃）</summary>
		DirectAttackPer		=1009,
		/// <summary>1010 貫通割合ダメージ（直接攻撃）</summary>
		PenetrateDirectAttackPer =1010,
		/// <summary>1011 割合ダメージ（直接攻撃、ブレ）</summary>
		DirectAttackStability =1011,
		/// <summary>1012 貫通割合ダメージ（直接攻撃、ブレ）</summary>
		PenetrateDirectAttackStability =1012,
		/// <summary>1013 残りHP万分率％ダメージ（直接攻撃、固定値）</summary>
		AttackQuota =1013,
		/// <summary>1014 任意の対象に攻撃 ※送られる対象リストから攻撃</summary>
		SpeciallyAttack =1014,
		/// <summary>1015 割合ダメージ（ランダム対象、直接攻撃、ブレ）</summary>
		DirectAttackRandom =1015,
		/// <summary>1016 割合ダメージ（被ダメ依存、直接攻撃、ブレ）</summary>
		DirectAttackByReceivedDamage =1016,
		
		/// <summary>1017 【攻味x1.0】低火力攻撃（グラビティ再利用）</summary>
		Gravity =1017,
		/// <summary>1018 【攻味x2.0】低火力攻撃を当てた数で回復（グラビティ再利用）</summary>
		GravityLifeSteal =1018,
		
		//-------------------------------------------
		// バリヤー系
		//-------------------------------------------
		
		/// <summary>2001 スキル使用モンスターのHPアップ</summary>
		MaxHpUp				=2001,
		/// <summary>2002 スキル使用モンスターのダメージ低減</summary>
		ReduceDamage		=2002,
		/// <summary>2003 指定種族のダメージ低減</summary>
		ReduceDamageTeamTribe =2003,
		/// <summary>2004 お墓が場にある限改ダメージ低減（最大値あり）</summary>
		ReduceDamageGraveStoneCount =2004,
		/// <summary>2005 グラビティのダメージバリア</summary>
		GravityBarrier =2005,
		/// <summary>2006 一度だけ敵から受けるダメージが特定値を超えていたらダメージを無効化。自身が撃破された際に発動する。</summary>
		GreaterDamageBarrier =2006,
		/// <summary>2007 一度だけ敵から受けるダメージが特定値より低ければダメージを無効化。のちに次の攻撃を1.5倍にする。</summary>
		LesserDamageBarrier =2007,
		/// <summary>2008 敵からのダメージを無効化。敵発ダメージ地取得</summary>
		EnemySuperShield =2008,
		//-------------------------------------------
		// 回復系
		//-------------------------------------------
		
		/// <summary>3000 HP万分率回復</summary>
		Heal				=3000,
		/// <summary>3001 HP万分率回復</summary>
		HealPer				=3001,
		/// <summary>3002 HP万分率回復</summary>
		Nature				=3002,
		/// <summary>3003 任意に回復</summary>
		HealBallCountInChucker =3003,
		/// <summary>3004 全体蘇生</summary>
		ReviveAll=3004,
		/// <summary>3006 拡散玉×スキルポイント％数のHP回復</summary>
		HealItemBoxCount = 3006,
		/// <summary>3007 墓石×りｘｎｎｎ％回復</summary>
		HealGraveStoneCount = 3007,
		/// <summary>3008 スキルを使用したモンスターにグラビティを付与する</summary>
		SelfDamageGravity = 3008,
		/// <summary>3009 一番最初に連続で打ったプレイヤーのモンスターにグラビティを付与する</summary>
		SelfDamageGravityOfMax = 3009,
		//-------------------------------------------
		// 支援系（バリヤー回復以外の支援）
		//-------------------------------------------
		
		/// <summary>4001 【使用不可】 ゲージアップ…オーブリクエスト前に処理している。　リクエスト生成で処理エラー出る</summary>
		ChargeSkillGauge		=4001,
		/// <summary>4002 【使用不可】 パワーアップ…オーブリクエスト前に処理している。　リクエスト生成で処理エラー出る</summary>
		DamagedCountToPowerup	=4002,
		/// <summary>4003 【使用不可】 敵スキルパワーダウン…最近、ノーマルスキルのように扱っていて墓をサイキックだと認識ができない為、リーザのスキル入れ替え時使用不可</summary>
		EnemyPowerup			=4003,
		/// <summary>4004 [可] パワーアップ…ブレるリクエスト依存可</summary>
		Powerup					=4004,
		/// <summary>4005 [可] 墓を壊してスライムを撒く</summary>
		ShootGraveStoneBreakBall = 4005,
		/// <summary>4006 [可] ボールの高さを変更する</summary>
		HeightChagne = 4006,
		/// <summary>4007 [可] スキルポイントが増えてオーブが出る。使い回し用</summary>
		AppendHealSkillPoint = 4007,
		/// <summary>4008 [可]ボールが増える。使い回し用</summary>
		AppendBallCount = 4008,
		/// <summary>4009 [可]ボックスが増える。</summary>
		AppendItemBoxCount = 4009,
		/// <summary>4010 [可]指定種族パワーアップ</summary>
		PowerupTeamTribe		=4010,
		/// <summary>4011 [可]拡散発ができるように</summary>
		PowerupBallCountInChucker = 4011,
		/// <summary>4012 [可]フィーバー時間増加</summary>
		AppendChargeFeverCount = 4012,
		/// <summary>4013 [可]フィーバー時間延長</summary>
		ExtendFeverTime = 4013,
		/// <summary>4014 [可]お墓が場にある限りパワーアップ</summary>
		PowerupGraveStoneCount=4014,
		/// <summary>4015 [可]フィーバー増加</summary>
		ChargeFeverCount=4015,
		/// <summary>4016 [可]ターゲット優先度を変更する。</summary>
		ChangeTargetedPriority=4016,
		/// <summary>4017 [可]ダメージを受けるとコンボ数パワーアップ</summary>
		AttackUpPerDamaged=4017,
		/// <summary>4018 [可]お墓の耐久値を増加させる</summary>
		ChangeGraveStoneEndurance=4018,
		/// <summary>4019 [可]回復ボール増加</summary>
		AppendHealBallCount=4019,
		/// <summary>4020 [可]回復ボールのHP回復率増加</summary>
		AppendHealHpRate=4020,
		/// <summary>4021 [可]ドロップするアイテムボックス</summary>
		ChangeDropItemBoxType=4021,
		/// <summary>4022 [可]被ダメージカットスキル</summary>
		EnemyDefenseUp=4022,
		/// <summary>4023 [可]墓石硬化</summary>
		HardenGraveStone=4023,
		/// <summary>4024 [可]スキルポイント全回復</summary>
		HealsAllMembers=4024,
		/// <summary>4025 [可]コンボ加算</summary>
		AddCombo=4025,
		/// <summary>4026 [可]ボール追加（スキルポイント増加者限定）</summary>
		ForceBallCount=4026,
		/// <summary>4027 [可]敵バフ解除</summary>
		ReleaseEnemyGoodStatus=4027,
		/// <summary>4028 [可]状態異常回復</summary>
		RecoveryBadStatus = 4028,
		/// <summary>4029 [可]拡散玉のドロップ率アップ</summary>
		AppearanceOfItemBox = 4029,
		/// <summary>4030 [可]拡散玉が出ないようにする</summary>
		DestroyItemBox = 4030,
		/// <summary>4031 [可]削除済　攻撃回数を増やす</summary>
		AppendAttackCount = 4031,
		/// <summary>4032 [可]スタンさせる</summary>
		Stun = 4032,
		/// <summary>4033 [可]状態異常になりにくくする</summary>
		ProtectStatusAilment = 4033,
		/// <summary>4034 [可]拡散玉の数に反比例して攻撃力が上昇</summary>
		AttackUpItemBoxCount = 4034,
		/// <summary>4035 [可]拡散玉の数に反比例してスキルポイントが低下</summary>
		HealSkillPointItemBoxCount = 4035,
	}
