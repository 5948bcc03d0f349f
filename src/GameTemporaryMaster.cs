/*
 * Takes a snapshot of a battle in progress so it can be written to local storage and resumed. The
 * Set methods copy live state from the player team, the enemy team and the fever controller into
 * plain data classes. Save and Load pass the whole object to SerializeHelper under a fixed file
 * name. The player monster, enemy and layout box lists are cleared before each refill, so calling
 * a Set method again replaces the old data instead of appending to it. Save does nothing while the
 * game tutorial is running.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// ゲーム進行中にしか使われない
/// ゲーム内での状態すべて
/// The save is XmlSerializer's, which writes and reads back only properties with public setters.
/// </summary>
public class GameTemporaryMaster
{
    public const string Name = "game_temporary.bin";

    /// <summary>
    /// ゲームの状態をローカルへ保存する
    /// ゲームの状態クラスへ、データを流し込むメソッド群
    /// </summary>
    #region ゲームの状態をローカルへ保存定義
    // プレイヤめもめも
    public void SetPlayerStatus(PlayerTeamController _playerTeam)
    {
        this.Player.PlayerMonsters.Clear();

		// A null card is skipped and adds no entry. The loop below ignores the bool this returns.
		Func<MonsterCardController, bool> func = (card) => {
			// カードがnullの場合登録を無視する
			if(card == null) {
				return false;
			}

			var mdata = new PlayerMonsterData();
			mdata.Save(card);

			// Finds the grave stones that target this card by UniqueIndex. Exactly one match
			// stores that stone's endurance. Zero matches, or more than one, fall back to the
			// card's current Life.
			var graveStoneList = _playerTeam.GraveStoneList.Where( (GimmickGraveStoneController a) => a.TargetUniqueIndex == card.UniqueIndex ).ToList ();
				// 墓石が見つかった場合
				if( graveStoneList.Count() == 1 )
				{
					// 墓石耐久を保存
					mdata.GraveStoneLife = graveStoneList[0].GraveStoneEndurance;
				}
				else
				{
					// 墓石が見つからなかった場合は、モンスターの体力をセットする（イレギュラー）
					mdata.GraveStoneLife = card.Life;
				}

			this.Player.PlayerMonsters.Add(mdata);

			return true;
		};
		// The list follows AllCards order with null slots left out, so a position in
		// PlayerMonsters may not equal the card's slot in the team.
		foreach (var card in _playerTeam.AllCards) {
			func(card);
		}

        // helper
        // ヘルパーがいない可能性もあるよ
        if( _playerTeam.Helper != null )
        {
            this.Player.HelperIsSupport = _playerTeam.Helper.IsSupport;
            this.Player.HelperIsHelp = _playerTeam.Helper.IsHelp;
            this.Player.HelperTradeIndex = _playerTeam.Helper.TradeCardIndex;
            this.Player.HelperIsActive = _playerTeam.Helper.IsActive;
            this.Player.HelperChargedCost = _playerTeam.Helper.ChargedHelperCost;
        }
        else
        {
            // Without a helper, every helper field is reset to false or 0, so no value from an
            // earlier snapshot survives.
            this.Player.HelperIsSupport = false;
            this.Player.HelperIsHelp = false;
            this.Player.HelperTradeIndex = 0;
            this.Player.HelperIsActive = false;
            this.Player.HelperChargedCost = 0;
        }

        // activeindex
        this.Player.ActiveIndex = _playerTeam.ActiveIndex;

        // layout
        Layouts.Save(_playerTeam);
    }
    // てきめも
    public void SetEnemyStatus(EnemyTeamController _enemyTeam)
    {
        this.EnemyMonsters.Clear();
        // Only non-null controllers produce an entry, and entries follow GetControllers order.
        foreach (var controller in _enemyTeam.GetControllers())
        {
            if (controller == null)
            {
                continue;
            }
            EnemyController machineMonster = controller as EnemyController;

            EnemyMonsterData t = new EnemyMonsterData();
            t.Save(machineMonster);
            this.EnemyMonsters.Add(t);
        }


    }
    public void ResetEnemyStatus()
    {
        this.EnemyMonsters.Clear();
    }
    // めもめも
    public void SetFeverStatus(FeverController _feverController)
    {
        // FeverPoint comes from the stock count. During fever time it is overwritten with 0 and
        // IsStandby is forced to true, so for example a stock of 5 mid-fever is stored as 0 with
        // standby set.
        Fever.FeverPoint = _feverController.FeverStockCount();
        Fever.FeverThreshold = _feverController.FeverThreshold;
        Fever.IsStandby = _feverController.IsFeverStandby;
        if (_feverController.IsFeverTime())
        {
            Fever.FeverPoint = 0;
            Fever.IsStandby = true;
        }
    }
    public void SetGameStatus(bool _isGameOver, bool _isGameClear, bool _isBonusGame, int _feverPoint)
    {
        this.IsGameClear = _isGameClear;
        this.IsGameOver = _isGameOver;
        this.IsBonusGame = _isBonusGame;
    }
    #endregion

    // ゲーム実態状態を持ったクラス群

    // プレイヤー
    [Serializable]
    public class PlayerData
    {
        /// <summary>
        /// The helper fields mirror the team's helper and are zero or false when there is none.
        /// ActiveIndex is the team's active index at the moment of saving.
        /// </summary>
        public List<PlayerMonsterData> PlayerMonsters = new List<PlayerMonsterData>();
        public int HelperChargedCost = 0;
        public bool HelperIsSupport = false;
        public bool HelperIsActive = false;
        public int HelperTradeIndex = 0;
        public bool HelperIsHelp = false;
        public int ActiveIndex = 0;
    }
    [Serializable]
    public class PlayerMonsterData
    {
        public int HP { get; set; }
        public int SkillPoint { get; set; }
        public int UniqueIndex { get; set; }
        public int DamagedCount { get; set; }
        public int DamagedValue { get; set; }
        public int DeadCount { get; set; }
        public List<MonsterStatusObject> Statistics = new List<MonsterStatusObject>();

        // 墓石耐久
        public int GraveStoneLife { get; set; }

        /// <summary>
        /// Copies the runtime HP and counters from the card and replaces Statistics with one
        /// serialized entry per current status condition. GraveStoneLife is not set here;
        /// SetPlayerStatus sets it after this call.
        /// </summary>
        public void Save( MonsterCardController card )
        {
            this.HP = card.Status.RuntimeStatus.HP;
            this.SkillPoint = card.SkillPoint;
            this.UniqueIndex = card.UniqueIndex;
            this.DamagedCount = card.DamagedCount;
            this.DamagedValue = card.DamagedValue;
            this.DeadCount = card.DeadCount;

            this.Statistics.Clear();
            foreach (RuntimeStatusCondition src in card.Status.StatusConditions)
            {
                this.Statistics.Add(src.Serialize());
            }
        }

    }
    [Serializable]
    public class EnemyMonsterData
    {
        public int HP { get; set; }
        public int Turn { get; set; }
        public int TeamIndex { get; set; }
        public int DamagedCount { get; set; }
        public int DamagedValue { get; set; }
        public int DeadCount { get; set; }
        public List<MonsterStatusObject> Statistics = new List<MonsterStatusObject>();
        // ストーリー演出のために必要なもの
        public int ThinkScriptCounter { get; set; }
        public bool IsAngry { get; set; }
        public int ElapsedTotalTurn { get; set; }
		// 攻撃回数を増やすかどうか
		public bool IsAppendedAttackCount { get; set; }

        /// <summary>
        /// Follows the same pattern as the player copy. It also stores the remaining turns, the
        /// team index, and the think-script, anger and extra-attack state the enemy needs to carry
        /// on after a resume.
        /// </summary>
        public void Save(EnemyController ec)
        {
            this.HP = ec.Status.RuntimeStatus.HP;
            this.Turn = ec.RemainningTurn();
            this.TeamIndex = ec.GetTeamIndex();
            this.DamagedCount = ec.DamagedCount;
            this.DamagedValue = ec.DamagedValue;
            this.DeadCount = ec.DeadCount;
            this.ThinkScriptCounter = ec.ThinkScriptCounter;
            this.IsAngry = ec.IsAngry;
            this.ElapsedTotalTurn = ec.ElapsedTotalTurn;
			this.IsAppendedAttackCount = ec.IsAppendedAttackCount;

            this.Statistics.Clear();
            foreach (RuntimeStatusCondition src in ec.Status.StatusConditions)
            {
                this.Statistics.Add(src.Serialize());
            }
        }
    }
    [Serializable]
    public class FeverData
    {
        public int FeverPoint;
        public int FeverThreshold;
        public bool IsStandby;
    }
    [System.Serializable]
    public class LayoutData
    {
        public List<BoxData> Boxes = new List<BoxData>();

        public void Save(PlayerTeamController _playerTeam)
        {
            this.Boxes.Clear();
            // GetEnableDropItemList is a delegate invoked at save time. Each item it returns
            // becomes one box holding the item's drop type as an int and its endurance.
            foreach (var t in _playerTeam.GetEnableDropItemList.Invoke())
            {
                BoxData d = new BoxData();
                d.Type = (int)t.Item.DropType;
                d.Endurance = t.Endurance;

                Boxes.Add(d);
            }

        }
    }
    [System.Serializable]
    public class BoxData
    {
        public int Type;
        public int Endurance;
    }

    // プレイヤー、敵、フィーバー
    public PlayerData Player = new PlayerData();
    public System.Collections.Generic.List<EnemyMonsterData> EnemyMonsters = new System.Collections.Generic.List<EnemyMonsterData>();
    public FeverData Fever = new FeverData();

    // プロパティ
    public bool InGame { get; set; }                // ゲームを加えるか加えないかの2択
    // ゲームの結果
    public bool IsGameClear { get; set; }
    public bool IsGameOver { get; set; }
    public bool IsBonusGame { get; set; }

    public int AreaId { get; set; }
    public int DungeonType { get; set; }
    public int DungeonId { get; set; }
    public string MasterJson { get; set; }      // その状態の識別子で、使われる状態
    /// <summary>
    /// Records in one call which area, dungeon and dungeon type the snapshot belongs to, together
    /// with the JSON passed in.
    /// </summary>
    public void SetMasterJson(int _areaId , int _dungeonId , int _dungeonType, string _json)
    {
        this.AreaId = _areaId;
        this.DungeonId = _dungeonId;
        this.DungeonType = _dungeonType;
        this.MasterJson = _json;
    }
    // ループが持っている状態
    public int WaveIndex { get; set; }
    public int RoundIndex { get; set; }
    public int BonusStone { get; set; }
    // ループが持っている状態を設定
    //ゲームの進行状態があるかないのか
    public void SetInGame(bool enabled) { this.InGame = enabled; }

    // レイアウト 何置いたっけ
    public GameTemporaryMaster.LayoutData Layouts = new LayoutData();


    // KPIモデル管理クラス
    public KPIModel KPIModel = new KPIModel();
    // ローカルストレージ
    // 保存、読み込み、剔出
    public void Save()
    {
		// Nothing is written during the game tutorial, so a file that already exists keeps its
		// earlier contents.
		if (AbstractManager<TutorialManager>.GetInstance ().IsGameTutorial ()) {
			return;
		}
        SerializeHelper.Save( this, Name );
    }
    static public GameTemporaryMaster Load()
    {
        GameTemporaryMaster _gtm = null;

        // _gtm starts as null and is returned in whatever state SerializeHelper.Load leaves it.
        SerializeHelper.Load( out _gtm, Name );

        return _gtm;
    }
    public static void Delete()
    {
        // Delete and Exists use the same Name constant as Save and Load, so they act on the saved
        // snapshot file.
        FileManager.Delete(Name);
    }
    public static bool Exists()
    {
        return FileManager.Exists(Name);
    }
}
