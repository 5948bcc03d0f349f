/*
 * Parses a dungeon start response into scalar fields for bonus state, key, stamina and friend
 * points, plus one normal Round and a list of bonus Rounds. ConvertToModel drives the parse.
 * ConvertRounds turns each bonus entry into a Round through ConvertWave, and ConvertWave builds
 * Waves whose monsters are EnemyModels. ToString dumps the parsed waves, and GetDummyWave builds a
 * fixed five-monster wave without any server data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// ダンジョンデータレスポンスモデル
/// </summary>
[Serializable]
public class GetDungeonDataReceived : WWWReceivedBaseModel
{
    //----- フィールド -----//

    /// <summary>
    /// ボーナスラウンド数
    /// </summary>
    private int bonus_round_count;

    /// <summary>
    /// ボーナス種別
    /// </summary>
    /// <see cref="BonusType"/>
    private int bonus_type;

    /// <summary>
    /// ゲームキー
    /// </summary>
    private string dungeon_key;

    /// <summary>
    /// ダンジョンID
    /// </summary>
    private int dungeon_id;

    /// <summary>
    /// フラグ
    /// </summary>
    private int is_bonus;

    /// <summary>
    /// スタミナ
    /// </summary>
    private int stamina;

    /// <summary>
    /// ボーナスラウンド
    /// </summary>
    private List<Round> bonus_waves;

    /// <summary>
    /// ウェーブ
    /// </summary>
    private Round waves;

    /// <summary>
    /// 通常時のウェーブ数
    /// </summary>
    private int wave_count;

    /// <summary>
    /// ボーナスリセットフラグ
    /// </summary>
    private int is_bonus_reset;

    /// <summary>
    /// スタミナの最終回復日時
    /// </summary>
    private long previous_recovery_time;

    /// <summary>
    /// 残り救助ポイント
    /// </summary>
    private int friend_point;

    //--- プロパティ ---//

    /// <summary>
    /// ボーナスラウンド数
    /// </summary>
    public int BonusRoundCount
    {
        get { return bonus_round_count; }
    }

    /// <summary>
    /// ボーナス種別
    /// </summary>
    public int BonusType
    {
        get { return bonus_type; }
    }

    /// <summary>
    /// ゲームキー
    /// </summary>
    public string DungeonKey
    {
        get { return dungeon_key; }
    }

    /// <summary>
    /// ダンジョンID
    /// </summary>
    public int DungeonID
    {
        get { return dungeon_id; }
    }

    /// <summary>
    /// ボーナスタイムならtrueを返す。
    /// </summary>
    public bool IsBonus
    {
        // Only a value of exactly 1 counts as bonus; 0 or any other number gives false.
        get { return is_bonus == 1; }
    }

    /// <summary>
    /// スタミナ
    /// </summary>
    public int Stamina
    {
        get { return stamina; }
    }

    /// <summary>
    /// ボーナスラウンドウェーブ
    /// </summary>
    public List<Round> BonusRounds
    {
        // Null when the response had no bonus_waves array.
        get { return bonus_waves; }
    }

    /// <summary>
    /// 通常ウェーブ
    /// </summary>
    public Round NormalRound
    {
        // After conversion this is never null, but its Waves list is null when the body has no
        // waves array.
        get { return waves; }
        private set { waves = value; }
    }

    /// <summary>
    /// ウェーブ数
    /// </summary>
    public int WaveCount
    {
        get { return wave_count; }
    }

    /// <summary>
    /// ボーナスリセットフラグ
    /// </summary>
    public bool IsBonusReset
    {
        get { return is_bonus_reset == 1; }
    }
    /// <summary>
    /// スタミナの最終回復日時
    /// </summary>
    public long Previous_recovery_time
    {
        get { return previous_recovery_time; }
    }
    /// <summary>
    /// 残り救助ポイント
    /// </summary>
    public int FriendPoint
    {
        get { return friend_point; }
    }

    /// <summary>
    /// モデルデータへの変換。
    /// </summary>
    protected override void ConvertToModel(IDictionary body)
    {
        is_bonus_reset = GetInteger(body, "is_bonus_reset");
        bonus_round_count = GetInteger(body, "bonus_round_count");
        bonus_type = GetInteger(body, "bonus_type");

        bonus_waves = new List<Round>();
        IList bonusRounds = GetList(body, "bonus_waves");
        // ConvertRounds returns null for a missing array, so in that case BonusRounds ends up
        // null, not empty.
        bonus_waves = ConvertRounds(bonusRounds);

        dungeon_key = GetString(body, "dungeon_key");
        dungeon_id = GetInteger(body, "dungeon_id");
        is_bonus = GetInteger(body, "is_bonus");
        stamina = GetInteger(body, "stamina");

        wave_count = GetInteger(body, "wave_count");
        previous_recovery_time = GetLong(body, "previous_recovery_time");
        friend_point = GetInteger(body, "friend_point");

        IList waves = GetList(body, "waves");
        // The local waves list shadows the field, hence the explicit this.
        this.waves = ConvertWave(waves);
    }

    /// <summary>
    /// Convert the rounds.
    /// </summary>
    /// <returns>The rounds.</returns>
    /// <param name="roundList">Round list.</param>
    private List<Round> ConvertRounds(IList roundList)
    {
        // ラウンドリストが無い場合はnullを返す。
        if (roundList == null)
        {
            return null;
        }

        var ret = new List<Round>();
        for (int i = 0; i < roundList.Count; ++i)
        {
            // A non-list entry becomes null here and still yields a Round with null Waves, so the
            // result keeps one Round per input entry: two entries, one of them a number, give two
            // Rounds.
            IList root = roundList[i] as IList;

            Round round = this.ConvertWave(root);
            ret.Add(round);
        }
        return ret;
    }

    /// <summary>
    /// Convert the waves.
    /// </summary>
    /// <returns>The waves.</returns>
    /// <param name="root">Root.</param>
    private Round ConvertWave(IList root)
    {
        // Expects a list of waves, each a list of monster dictionaries: [[m1, m2], [m3]] becomes
        // one Round holding two Waves with 2 and 1 monsters.
        Round ret = new Round();
        if (root == null)
        {
            // A missing list gives a Round whose Waves stays null, never a null Round.
            return ret;
        }

        if (root != null)
        {
            ret.Waves = new List<Wave>();

            for (int i = 0; i < root.Count; ++i)
            {
                // Unlike in ConvertRounds, wave entries that are not lists are dropped, so later
                // waves move up in the list.
                IList list = root[i] as IList;
                if (list != null)
                {
                    Wave wave = new Wave();
                    wave.ConvertToModel(list);
                    ret.Waves.Add(wave);
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// 出力文字列
    /// </summary>
    public override string ToString()
    {
        // Returns an empty string until both the normal round and the bonus rounds are set, for
        // example before conversion or for a response without bonus_waves.
        if (waves == null || bonus_waves == null)
        {
            return string.Empty;
        }

        StringBuilder builder = new StringBuilder();

        builder.AppendLine("NormalDungeon");
        foreach (var wave in this.waves.Waves)
        {
            builder.AppendLine(wave.ToString());
        }

        builder.AppendLine("BonusDungeons:");
        builder.AppendLine("BonusRounds:" + this.bonus_waves.Count);

        {
            // i numbers rounds from 1 across the whole list, and j restarts at 1 for each round,
            // so two rounds of three waves print Round1, Wave1 to Wave3, then Round2, Wave1 to
            // Wave3.
            int i = 1;
            int j = 1;
            foreach (Round round in this.bonus_waves)
            {
                builder.AppendLine("Round" + i++);
                j = 1;
                // waves
                foreach (Wave wave in round.Waves)
                {
                    builder.AppendLine("Wave" + j++);
                    builder.AppendLine(wave.ToString());
                }
            }
        }

        return builder.ToString();
    }

    /// <summary>
    /// Gets the dummy wave.
    /// </summary>
    /// <returns>The dummy wave.</returns>
    public static Wave GetDummyWave()
    {
        Wave ret = new Wave();

        // Dictionary<string, int> implements the non-generic IDictionary, so each entry passes the
        // cast in Wave.ConvertToModel.
        List<Dictionary<string, int>> monsterList = new List<Dictionary<string, int>>();
        for (int i = 0; i < 5; ++i)
        {
            Dictionary<string, int> monster = new Dictionary<string, int>();
            monster.Add("attack", 100);
            monster.Add("defence", 200);
            monster.Add("drop_type", 2);
            monster.Add("drop_value", 0);
            monster.Add("hp", 10000);
            monster.Add("level", 2);
            monster.Add("monster_id", 100700);
            monster.Add("plus", 1);
            monster.Add("position_id", 0);
            monster.Add("selif_start_id", 0);
            monster.Add("selif_clear_id", 0);

            // Copying the template gives each of the five monsters its own dictionary, and the
            // copies differ only in position_id, 1 to 5.
            Dictionary<string, int> another = new Dictionary<string, int>(monster);
            // Add throws on an existing key, so the old position_id is removed first.
            another.Remove("position_id");
            another.Add("position_id", i + 1);
            monsterList.Add(another);
        }


        ret.ConvertToModel(monsterList);

        return ret;
    }

    /// <summary>
    /// One sequence of waves; Waves is a public field and is null when the Round was built from a
    /// missing list.
    /// </summary>
    public class Round
    {
        /// <summary>
        /// ウェーブのリスト
        /// </summary>
        public List<Wave> Waves;

        public Round() { }

        /// <summary>
        /// ウェーブを生成
        /// </summary>
        /// <param name="waves"></param>
        public void ConvertToModel(IList waves)
        {
            // Only resets Waves to an empty list; Rounds with content come from ConvertWave in the
            // enclosing class.
            Waves = new List<Wave>();
        }
    }
    /// <summary>
    /// ウェーブ
    /// <remarks>
    /// サーバからの返却用タイプ
    /// </remarks>
    /// </summary>
    public class Wave
    {
        /// <summary>
        /// モンスター情報
        /// </summary>
        private List<EnemyModel> monsters;

        public Wave()
        { }

        /// <summary>
        /// モンスターたち
        /// </summary>
        public List<EnemyModel> Monsters { get { return this.monsters; } }

        /// <summary>
        /// モデルに変換する
        /// </summary>
        public void ConvertToModel(IList list)
        {
            this.monsters = new List<EnemyModel>();

            if (this.monsters == null)
            {
                return;
            }

            // list must not be null; each element is cast to IDictionary and passed on even if the
            // cast yields null.
            for (int i = 0; i < list.Count; ++i)
            {
                IDictionary root = list[i] as IDictionary;

                EnemyModel model = new EnemyModel();
                model.ConvertToModel(root);

                this.monsters.Add(model);
            }
        }

        public override string ToString()
        {
            string str = string.Empty;

            if (this.monsters != null)
                foreach (EnemyModel model in this.monsters)
                {
                    // Each monster's text is followed by a newline; a Wave without monsters prints
                    // as an empty string.
                    str += model.ToString() + "\n";
                }

            return str;
        }
    }
}
