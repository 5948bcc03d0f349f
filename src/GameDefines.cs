/*
 * Holds game-wide constants and enums together with small static helpers. These convert a friend
 * ID to and from a nine-digit display code by adding an offset and permuting digits, append
 * localized suffixes to amounts, and work out sell, CalcBuyPrice and training gold from monster
 * master prices.
 */
using UnityEngine;
using System.Text;

public static class GameDefines
{
    public const int MaxEnableItemBoxNum = 10;              // モンスターボックスに同梱できるアイテム数の最大値.
    public const int MonsterDefaultCost  = 10;               // 生成時のモンスターのコスト.

    // クレジット消費.
    public const int ContinueStoneCount      = 20;           // コンティニュー時の石の数.
    public const int StaminaStoneCount       = 15;           // スタミナ回復時の石の数.
    public const int BoxExpansionStoneCount  = 25;           // ボックス拡張時の石の数.

    public const int BoxLimitSize = 250;

    public const int BPCorrectionValue = 10;
    public const int StoreBannerWidth  = 625;
    public const int StoreBannerHeight = 200;
    public const int DisableUserId     = -1;

    /// <summary>
    /// Values are set explicitly and jump from 30 to 41, so the set is not contiguous; the numbers
    /// in the trailing comments are a separate running count, not the values.
    /// </summary>
    public enum ClientMissionID
    {
        #region Dungeon
        DontChuckerInBall = 13,				//11.壊されるまではボールを放たない
        DontUseSkill = 14,					//12.壊されるまでスキルを使わない
        InChuckerCount100 = 15,				//13.ボールを弾いた回数が一定以下
        InChuckerCount200 = 16,				//14.ボールを弾いた回数が一定以下
        InChuckerCount400 = 17,				//15.ボールを弾いた回数が一定以下
        FeverCount1 = 18,					//16.フィーバー状態になった回数が一定超
        FeverCount2 = 19,					//17.フィーバー状態になった回数が一定超
        FeverCount3 = 20,					//18.フィーバー状態になった回数が一定超
        BreakedGraveStoneCount1 = 21,		//19.墓を破壊した回数が一定超(デモに報告なし)
        BreakedGraveStoneCount2 = 22,		//20.墓を破壊した回数が一定超(デモに報告なし)
        BreakedGraveStoneCount4 = 23,		//21.墓を破壊した回数が一定超(デモに報告なし)
        ChuckerCombo7 = 24,					//22.最大コンボ数が一定超(デモに報告なし)
        ChuckerCombo10 = 25,				//23.最大コンボ数が一定超(デモに報告なし)
        ChuckerCombo12 = 26,				//24.最大コンボ数が一定超(デモに報告なし)
        ChuckerCombo15 = 27,				//25.最大コンボ数が一定超(デモに報告なし)
        ChuckerCombo18 = 28,				//26.最大コンボ数が一定超(デモに報告なし)
        ChuckerCombo20 = 29,				//27.最大コンボ数が一定超(デモに報告なし)
        ChuckerCombo25 = 30,				//28.最大コンボ数が一定超
        BreakedBox3 = 41,					//29.箱を破壊した数が一定超(デモに報告なし)
        BreakedBox5 = 42,					//30.箱を破壊した数が一定超(デモに報告なし)
        BreakedBox7 = 43,					//31.箱を破壊した数が一定超(デモに報告なし)
        BreakedBox9 = 44,					//32.箱を破壊した数が一定超(デモに報告なし)
        BreakedBox12 = 45,					//33.箱を破壊した数が一定以上
        DamageValue1000 = 46,				//34.累計ダメージ量がフィーバー状態での一度のみの入力で、一定の値を越えていること（デモに報告なし）
        DamageValue5000 = 47,				//35.累計ダメージ量がフィーバー状態での一度のみの入力で、一定の値を越えていること（デモに報告なし）
        DamageValue20000 = 48,				//36.累計ダメージ量がフィーバー状態での一度のみの入力で、一定の値を越えていること（デモに報告なし）
        DamageValue100000 = 49,				//37.累計ダメージ量がフィーバー状態での一度のみの入力で、一定の値を越えていること（デモに報告なし）
        DamageValue300000 = 50,				//38.累計ダメージ量がフィーバー状態での一度のみの入力で、一定の値を越えていること
        SkillCount1 = 51,					//39.スキル発動回数が一定以上（デモに報告なし）
        SkillCount2 = 52,					//40.スキル発動回数が一定以上（デモに報告なし）
        SkillCount3 = 53,					//41.スキル発動回数が一定以上（デモに報告なし）
        SkillCount5 = 54,					//42.スキル発動回数が一定以上（デモに報告なし）
        SkillCount8 = 55,					//43.スキル発動回数が一定以上
        DontCreatedGraveStone = 56,			//44.墓を作らせない
        FeverClear = 57,					//45.フィーバー状態でクリアできること（ダンジョンクリア直後のモデルで判定できたらよい）
        CriticalAttack = 58,				//46.クリティカル攻撃を行うことができたこと
        HasBallCount15 = 59,				//47.所持出来るボールの最大枚数が一定に以上であったこと（デモに報告なし）
        HasBallCount30 = 60,				//48.所持出来るボールの最大枚数が一定に以上であったこと
        AverageInBall5 = 61,				//49.1ターン平均ボール発射回数が一定以上（デモに報告なし）
        AverageInBall7 = 62,				//50.1ターン平均ボール発射回数が一定以上（デモに報告なし）
        AverageInBall9 = 63,				//51.1ターン平均ボール発射回数が一定以上（デモに報告なし）
        AverageInBall12 = 64,				//52.1ターン平均ボール発射回数が一定以上（デモに報告なし）
        AverageInBall15 = 65,				//53.1ターン平均ボール発射回数が一定以上
        ClearTurn16 = 66,					//54.ターン数が一定以下
        ClearTurn12 = 67,					//55.ターン数が一定以下
        ClearTurn8 = 68,					//56.ターン数が一定以下
        ClearTurn4 = 69,					//57.ターン数が一定以下
        ClearTurn1 = 70,					//58.ターン数が一定以下
	    #endregion
    }

    public const int CouplingTicketMonsterID = 900000;                          // 合成用モンスターID.
    public const int BeginnerPlayerRank      = 5;                               // はじめてガイド適用ランク.

	// ボーナス演出関係.
	public const int  BonusDummyEffectStoneCount    = 4;			// ダミー演出を発動させる石の数
	public const int  BonusDummyEffectProbability   = 20;			// ダミー演出を発動させる確率
	
    public static readonly Color TransparentColor = new Color(1f, 1f, 1f, 0f); // 透明色.
    public static readonly float[] GameMessageWaitTimes = new float[] { 2.5f, 1.5f, 0.5f, };  // ダンジョン選択で流れるコメントの切り替わり時間.
    public static readonly int[] TutorialScoutMonsterIds = new int[] { 100111, 101411, 102011 };    // チュートリアルで使う見習い付与モンスターのＩＤ.

    public enum eTier
    {
        Tier1 = 0,
        Tier2 = 1,
        Tier3 = 2,
    }

    /// <summary>
    /// 課金設置基準 16歳未満
    /// </summary>
    public const int PurchaseTier1 = 5000;
    /// <summary>
    /// 課金設置基準 未成年
    /// </summary>
    public const int PurchaseTier2 = 20000;
    /// <summary>
    /// 課金設置基準 16歳未満
    /// </summary>
    public const int PurchaseTierAge1 = 16; // 16歳未満（16歳は含まれない）
    /// <summary>
    /// 課金設置基準 20歳未満
    /// </summary>
    public const int PurchaseTierAge2 = 20; // 20歳未満（20歳は含まれない）

    // 各テキスト表示の速度.
	public const float TextSpeedHigh   = 0.5f;
    public const float TextSpeedNormal = 1.5f;
    public const float TextSpeedSlow   = 2.5f;
    public const float TextSpeedSkill  = 0.5f;

    // 敵モンスターのスキル発動待機時間.
    public const float EnemyWaitTime = 1.6f;

    #region IdExtractionTable:20140716 テーブル変更(自決)
    // ０から８までのシーケンスになる数列.
    private static readonly int[] IdExtractionTable = new int[] { 0, 7, 2, 1, 4, 6, 5, 8, 3 };

    // フレンドIDから表示用のＩＤに変換するオフセット値.
    private const int FriendIdOffset = 178235649;

    /// <summary>
    /// ４桁のフレンドＩＤを８桁の友達認証コードに変換する.
    /// </summary>
    /// <param name="friendId"></param>
    /// <returns></returns>
	public static int GetFakeId(int friendId)
    {
        // Adding the offset gives nine digits for any friendId from -78235649 up to 821764350.
        // Above that the sum has ten digits, and above 1969247998 it overflows int.
        friendId += FriendIdOffset;

        var str = friendId.ToString();
        var rtn = string.Empty;
        // Output digit i is input digit IdExtractionTable[i], so digits d0…d8 become d0 d7 d2 d1
        // d4 d6 d5 d8 d3. The first digit stays first, so the code keeps nine digits. Any other
        // length leaves rtn empty, and int.Parse then throws FormatException.
        if (str.Length == 9)
        {
            for (int i = 0; i < str.Length; i++)
                rtn += str[IdExtractionTable[i]];
        }

        return int.Parse(rtn);
    }
    #endregion

    #region IdReverseExtractionTable:20140716 テーブル変更(自決)
    // ０から８までのシーケンスになる数列、IdExtractionTableを逆順にしたモノ.
    private static readonly int[] IdReverseExtractionTable = new int[] { 0, 3, 2, 8, 4, 6, 5, 1, 7 };

    /// <summary>
    /// ８桁の友達認証コードを４桁のフレンドＩＤに変換する.
    /// </summary>
    /// <param name="friendId"></param>
    /// <returns></returns>
	public static int GetFriendId(int friendId)
    {
        // IdReverseExtractionTable is the inverse permutation of IdExtractionTable (table[1] = 7
        // pairs with reverse[7] = 1, and so on). Reordering a nine-digit code with it restores the
        // digits as they were before GetFakeId shuffled them.
        var str = friendId.ToString();
        var rtn = string.Empty;
        if (str.Length == 9)
        {
            for (int i = 0; i < str.Length; i++)
                rtn += str[IdReverseExtractionTable[i]];
        }

        // The offset is subtracted after parsing, undoing the addition in GetFakeId. Input of any
        // length other than nine leaves rtn empty, so int.Parse fails here too.
        return int.Parse(rtn) - FriendIdOffset;
    }
    #endregion

    #region ゴールド値の表示.
    public static string GetGoldString(int price)
    {
        // The number is joined to the localized suffix with no separator, so 300 becomes "300"
        // followed by the suffix text; the three helpers below work the same way.
        return price + LocalizedTextManager.GetLocalizedText("GOLD_SUFFIX");
    }
    #endregion

	#region ミッションコイン値の表示.
	public static string GetMissionCoinString(int coins)
	{
		return coins + LocalizedTextManager.GetLocalizedText("MISSION_COIN_SUFFIX");
	}
    #endregion

	#region クレジット値の表示.
    public static string GetStoneString(int stone)
    {
        return stone + LocalizedTextManager.GetLocalizedText("STONE_SUFFIX");
    }
	#endregion
	
	#region モンスター値の表示.
    public static string GetMonsterString(int count)
    {
        return count + LocalizedTextManager.GetLocalizedText("MONSTER_SUFFIX");
    }
    #endregion

    #region モンスターのコスト値を、計算式から求める.

    // 売却時の値段.
    // 売却時値段：CSVのPrice列の値　×　売却レート
    // 売却時に、モンスターボックスにいるモンスターの数を嵩増しする.
    private const float BuillingMonsterFactor     = 1f;      // 売却レートの乗数で、モンスターの数を嵩増しするパラメータ.
    /// <summary>
    /// Used by CalcBuyPrice as the rate applied per plus value.
    /// </summary>
    private const float BuillingMonsterPlusFactor = 0.5f;      // 売却レートの乗数で、＋値を嵩増しするパラメータ.
    /// <summary>
    /// 売却値段を獲得する.
    /// </summary>
    /// <param name="monsters"></param>
    /// <returns></returns>
    public static int CalcSellPrice(params InventoryModel[] monsters)
    {
        var goldCount = 0;

        // A call with no arguments passes an empty array, not null, and returns 0 through the
        // empty loop.
        if (monsters == null) return 0;   // モンスターをまったく渡さないとエラー.

        foreach (var m in monsters)
        {
            var monster = PlayerManager.GetMonsterMaster(m.MonsterID);
            // Each monster adds a tenth of its master price, truncated per monster: prices 155 and
            // 99 give 15 + 9 = 24.
            goldCount += (int)(monster.PlayeredModel.Price * 0.1f);
        }

        return goldCount;
    }

    /// <summary>
    /// 合成時の値段.
    /// </summary>
    /// <param name="monsters">素材にするモンスターのリスト.</param>
    /// <returns>合成値段.</returns>
    public static int CalcBuyPrice(params InventoryModel[] monsters)
    {
        var goldCount = 0;

        if (monsters == null) return 0;   // モンスターをまったく渡さないとエラー.

        foreach (var m in monsters)
        {
            var monster = PlayerManager.GetMonsterMaster(m.MonsterID);
            var price = monster.PlayeredModel.Price;
            // This simplifies to price × (1 + 0.5 × Plus): price 100 gives 100 at Plus 0, 150 at
            // Plus 1 and 200 at Plus 2. Each monster's share is truncated before summing.
            goldCount += (int)(price + (price * BuillingMonsterPlusFactor) + (price * (m.Plus - 1) * BuillingMonsterPlusFactor));
        }

        return goldCount;
    }

    /// <summary>
    /// 調教に必要なコインを取得する.
    /// </summary>
    /// <param name="monsters">素材にするモンスターのリスト.</param>
    /// <returns></returns>
    public static int CalcTrainingPrice(InventoryModel baseMonster, params InventoryModel[] monsters)
    {
        var goldCount = 0;

        if (baseMonster == null || monsters == null) 
            return 0;   // モンスターをまったく渡さないとエラー.

        var monster = PlayerManager.GetMonsterMaster(baseMonster.MonsterID);
        // The cost depends only on the base monster's level and the number of materials: level 5
        // with 3 materials costs 5 × 10 × 3 = 150, and an empty material list costs 0.
        goldCount = baseMonster.Instance.Level * TrainingBasePrice * monsters.Length;
        
        return goldCount;
    }

    // 配分値.
    private const int TrainingBasePrice = 10;       // 調教の基本価格.

    #endregion

    //＋値制限追加 20140213
    public const int MaxMonsterPlus = 300;

    // モンスターIDの上限.
    public const int EnableMonsterMaxID = 900000;

    // 変動パラメータ.
    public const int MaxBallCount = 99;             // 最大所持ボール数.
    public const int MinBallCount = 1;              // 最低所持ボール数.
    public const float MaxStatusFactorRate = 20.0f; // ステータスにかける最大値.

    // ニックネーム文字数上限.
    public const int MinNameLength = 1;             // ニックネームの最短文字数.
    public const int MaxNameLength = 10;             // ニックネームの最長文字数.

    // 会心により、攻撃が何倍になるか.
    public const int CriticalRate = 2;

    public const int FirstBossDungeonId = 3;        // 最初のボスダンジョンのＩＤ.

    // アニモンサーバのドメイン名
    public const string Domain = "http://app.example/";

    public const string AppStoreURL  = "http://goo.gl/CVn5yR";
    public const string GoogleURL    = "http://goo.gl/wQqcwb";
    public const string InviteURL    = "http://friend-invite.app.example/invite.php";
    public const string AppBankTipsURL = "http://tips.example/redirect_ab.php?area_id={0}&type={1}";   // 0:端末OSのタイプ 1：アマゾンかグーグルか.

    public const string MasterFileName = "m1.bin";                              // マスターファイル名.
    public const string DailyFileName  = "m2.bin";                              // ゲーム中に更新されるファイル名.

    /// <summary>
    /// A static field rather than a constant, so reassigning it changes the encoding for every
    /// user.
    /// </summary>
    public static System.Text.Encoding Encode = Encoding.UTF8;

}
