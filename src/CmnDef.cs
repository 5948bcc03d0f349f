/// <summary>
/// Holds the program's shared integer codes as compile-time constants, grouped by topic under
/// Japanese headings, with no methods or state. Two-state flags pair a _FALSE or OLD value of 0
/// with a _TRUE, TURE or NEW value of 1, while kind codes mostly count up from 1. Mission type IDs
/// sit in separate bands (31–38, 71–76, 135–144, 150–164, 170–187, 190–199, 450–479 and 500–579),
/// so a new ID should go in its band without reusing a number. The constants are plain ints, so
/// equal numbers in different groups, such as MISSION_TYPE_CHALLENGE and MISSION_TYPE_M_DUNGEON,
/// both 4, are not kept apart by the compiler. Because they are const, assemblies that use them
/// carry copies of the values and must be rebuilt when one changes.
/// </summary>
public static class CmnDef
{
	//---------------------------------------------------------------
	// 汎用

	/// <summary>連携スキルなし</summary>
	public const int ABILITY_COORDINATION_FALSE = 0;
	/// <summary>連携スキルあり</summary>
	public const int ABILITY_COORDINATION_TURE = 1;

	// ショップ割引
	public const int SHOP_DISCOUNT_FALSE = 0;
	/// <summary>
	/// Together with SHOP_DISCOUNT_FALSE this makes a 0/1 flag, and a stored value outside 0 and 1
	/// equals neither constant.
	/// </summary>
	public const int SHOP_DISCOUNT_TRUE = 1;
	
	/// <summary>ユーザー端末種別：iPhone</summary>
	public const int USER_PLATFORM_IPHONE = 1;
	/// <summary>ユーザー端末種別：Android</summary>
	public const int USER_PLATFORM_ANDROID = 2;

	/// <summary>アプリのバージョン（古い）</summary>
	public const int VERSION_OLD = 0;
	/// <summary>アプリのバージョン（新しい）</summary>
	public const int VERSION_NEW = 1;

	/// <summary>スキルの効果（攻撃）</summary>
	public const int SKILL_EFECT_ATTCK = 1;
	/// <summary>スキルの効果（回復）</summary>
	public const int SKILL_EFECT_HEAL = 2;
	/// <summary>スキルの効果（補助）</summary>
	public const int SKILL_EFECT_SUPPORT = 3;
	/// <summary>スキルの効果（なし）</summary>
	public const int SKILL_EFECT_NOTHING = 4;

	/// <summary>育成キャンペーン種別（通常）</summary>
	public const int TRAINING_CAMPAIGN_COMMON = 1;
	/// <summary>育成キャンペーン種別（イベント）</summary>
	public const int TRAINING_CAMPAIGN_EVENT = 2;
	/// <summary>育成キャンペーン種別（特別）</summary>
	public const int TRAINING_CAMPAIGN_SPECIAL = 3;

	// gacha 
	// ガチャ種別
	/// <summary>ガチャ種別（通常）</summary>
	public const int GACHA_TYPE_COMMON = 1;
	/// <summary>ガチャ種別（イベント）</summary>
	public const int GACHA_TYPE_EVENT = 2;
	/// <summary>ガチャ種別 (特別)</summary>
	public const int GATYA_TYPE_SPECIAL = 3;
	/// <summary>ガチャ消費種別（ポイント）</summary>
	public const int GACHA_SPEND_POINT = 1;
	/// <summary>ガチャ消費種別（オーブ）</summary>
	public const int GACHA_SPEND_STONE = 2;
	/// <summary>表示可能フラグ：非表示</summary>
	public const int VIEWABLE_FALSE = 0;
	/// <summary>表示可能フラグ：表示</summary>
	public const int VIEWABLE_TURE = 1;
	/// <summary>モンスタータイプ：ノーマル</summary>
	public const int GACHA_MONSTER_NORMAL = 1;
	/// <summary>モンスタータイプ：レア</summary>
	public const int GACHA_MONSTER_RARE = 2;
	//ダンジョン難易度
	/// <summary>ダンジョン難易度（初心者）</summary>
	public const int DUNGEON_DIFFICULTY_BEGINNERS = 1;
	/// <summary>ダンジョン難易度（中級）</summary>
	public const int DUNGEON_DIFFICULTY_MEDIUM = 2;
	/// <summary>ダンジョン難易度（上級）</summary>
	public const int DUNGEON_DIFFICULTY_HIGH = 3;

	// ゲリラ発見種別
	/// <summary>ゲリラ発見種別：発見者</summary>
	public const int GUERRILLA_DISCOVERER_SELF = 1;
	/// <summary>ゲリラ発見種別：発見者のフレンド</summary>
	public const int GUERRILLA_DISCOVERER_FRIEND = 2;

	/// <summary>インフォメーション種別（通常）</summary>
	public const int INFO_NORMAL = 1;
	/// <summary>インフォメーション種別（イベント）</summary>
	public const int INFO_EVENT = 2;
	/// <summary>インフォメーション種別（重要）</summary>
	public const int INFO_IMPORTANT = 3;
	/// <summary>インフォメーション種別（お詫び）</summary>
	public const int INFO_APOLOGY = 4;

	/// <summary>メールＢＯＸ上限数</summary>
	public const int MAIL_MAX = 50;
	/// <summary>メール削除種別：一部削除可能</summary>
	public const int MAIL_DELETE_IMPERFECT = 0;
	/// <summary>メール削除種別：全削除のみ</summary>
	public const int MAIL_DELETE_COMPLETE = 1;

	/// <summary>メンテナンス種別：定期</summary>
	public const int MAINTENANCE_TYPE_REGULAR = 1;
	/// <summary>メンテナンス種別：不定期</summary>
	public const int MAINTENANCE_TYPE_IRREGULAR = 2;
	/// <summary>メンテナンス種別：緊急</summary>
	public const int MAINTENANCE_TYPE_URGENT = 3;

	/* メンテナンス用
		定期メンテナンス：1
		不定期メンテナンス：2
		緊急メンテナンス：3
	*/

	/* リセット時間
		register : リセット時刻のオフセット時間（GMTからの差）
	*/
	/// <summary>リセット時刻のオフセット時間（GMTからの差） シルバーウィーク中は3、それ以外は0</summary>
	public const int RESET_TIME_OFFSET = 0;

	/* ボーナス種別
		梅ボーナス：1
		竹ボーナス：2
		松ボーナス：3
	*/

	//	"梅"ボーナス：1
	//	"竹"ボーナス：2
	//	"松"ボーナス：3
	//
	/// <summary>ボーナスタイプの梅</summary>
	public const int BONUS_TYPE_UME = 1;
	/// <summary>ボーナスタイプの竹</summary>
	public const int BONUS_TYPE_TAKE = 2;
	/// <summary>ボーナスタイプの松</summary>
	public const int BONUS_TYPE_MATSU = 3;


	/* ダンジョン種別 dungeon_type_masters用
		通常ダンジョン：1
		週替わりダンジョン：2
		ゲリラダンジョン：3
		特別ダンジョン：4
	*/
	/// <summary>ダンジョン種別の通常</summary>
	public const int DUNGEON_KEY_REGULAR = 1;
	/// <summary>ダンジョン種別の週替わり</summary>
	public const int DUNGEON_KEY_WEEKLY = 2;
	/// <summary>ダンジョン種別のゲリラ</summary>
	public const int DUNGEON_KEY_GUERRILLA = 3;
	/// <summary>ダンジョン種別の特別</summary>
	public const int DUNGEON_KEY_SPECIAL = 4;

	/* フレンドリレーションシップ種別 relation_ship_tablesで使用。
		デマンド：1
		フレンド：2
		キャンセル：3
		リクエスト済み：4
	*/
	/// <summary>フレンド関係性種別のデマンド</summary>
	public const int FRIEND_RELATIONSHIP_DEMAND = 1;
	/// <summary>フレンド関係性種別のフレンド</summary>
	public const int FRIEND_RELATIONSHIP_FRIEND = 2;
	/// <summary>フレンド関係性種別のキャンセル</summary>
	public const int FRIEND_RELATIONSHIP_CANCEL = 3;
	/// <summary>フレンド関係性種別のリクエスト済み</summary>
	public const int FRIEND_RELATIONSHIP_REQUESTED = 4;


	/* メール読込状況 user_mail_tablesで使用。
		未読：0
		既読：1
	*/
	/// <summary>メール読込状況の未読</summary>
	public const int MAIL_READ_FALSE = 0;
	/// <summary>メール読込状況の既読</summary>
	public const int MAIL_READ_TRUE = 1;


	/* メール取得状況 user_mail_tablesで使用。
		未取得：0
		取得済み：1
	*/
	/// <summary>メール取得状況の未取得</summary>
	public const int MAIL_GET_FALSE = 0;
	/// <summary>メール取得状況の取得済み</summary>
	public const int MAIL_GET_TURE = 1;


	/* デバッグ権限 user_tablesで使用。
		なし：0
		あり：1
	*/
	/// <summary>デバック権限のなし</summary>
	public const int DEBUG_AUTHORITY_FALSE = 0;
	/// <summary>デバック権限のあり</summary>
	public const int DEBUG_AUTHORITY_TRUE = 1;


	/* SNS連携状態
		なし：0
		あり：1
	*/
	/// <summary>SNS連携状態のなし</summary>
	public const int SNS_CONNECTED_FALSE = 0;
	/// <summary>SNS連携状態のあり</summary>
	public const int SNS_CONNECTED_TRUE = 1;


	/* ロック user_tablesで使用。
		ロック解除：0
		ロック：1
	*/
	/// <summary>ロック状態のなし</summary>
	public const int USER_LOCK_FALSE = 0;
	/// <summary>ロック状態のあり</summary>
	public const int USER_LOCK_TRUE = 1;


	/* BAN user_tablesで使用。
		BANなし：0
		BANあり：1
	*/
	/// <summary>BAN のなし</summary>
	public const int USER_BAN_FALSE = 0;
	/// <summary>BAN のあり</summary>
	public const int USER_BAN_TRUE = 1;


	/* 削除 user_tablesで使用。
		削除なし：0
		削除あり：1
	*/
	/// <summary>削除のなし</summary>
	public const int USER_DELETE_FALSE = 0;
	/// <summary>削除のあり</summary>
	public const int USER_DELETE_TRUE = 1;


	/* トラッキング user_tablesで使用。
		トラッキングなし：0
		トラッキングあり：1
	*/
	/// <summary>トラッキングのなし</summary>
	public const int USER_TRACKING_FALSE = 0;
	/// <summary>トラッキングのあり</summary>
	public const int USER_TRACKING_TRUE = 1;


	/* ミッションタイプ mission_type.mission_tables、user_mission_type_tablesで使用。
		デイリー：1
		ランクアップ：2
		スペシャル：3
	*/
	/// <summary>デイリー ミッションのタイプ</summary>
	public const int MISSION_TYPE_DAILY = 1;
	/// <summary>ランクアップ ミッションのタイプ</summary>
	public const int MISSION_TYPE_RANKUP = 2;
	/// <summary>スペシャル ミッションのタイプ</summary>
	public const int MISSION_TYPE_SPECIAL = 3;

	/* ミッション状態 user_mission_type_tablesで使用。
		チャレンジ：1
		達成：2
		未挑戦：3
		報酬：4
	*/
	/// <summary>ミッション状態のチャレンジ</summary>
	public const int MISSION_STATE_CHALLENGE = 1;
	/// <summary>ミッション状態の達成</summary>
	public const int MISSION_STATE_ACHIEVE = 2;
	/// <summary>ミッション状態の未挑戦</summary>
	public const int MISSION_STATE_CANCEL = 3;
	/// <summary>ミッション状態の報酬</summary>
	public const int MISSION_STATE_REWARD = 4;


	/* ミッション大種別 mission_type.mission_tables、mission_type.mission_dimensions_masteres、user_mission_type_tablesで使用。
		フレンド：1
		招待：2
		スカウト成功：3
		ダンジョン：4
		育成：5
		進化：6
		オーブ：7
		ガチャ：8
		聖樹：9
		スペシャルダンジョン：10
		ゲリラ：11
		スタミナ：12
		拡散：13
		フィーバー：14
	*/
	/// <summary>ミッション大種別のフレンド</summary>
	public const int MISSION_TYPE_M_FRIEND = 1;
	/// <summary>ミッション大種別の招待</summary>
	public const int MISSION_TYPE_M_INVITE = 2;
	/// <summary>ミッション大種別のスカウト成功</summary>
	public const int MISSION_TYPE_M_SCOUT = 3;
	/// <summary>ミッション大種別のダンジョン</summary>
	public const int MISSION_TYPE_M_DUNGEON = 4;
	/// <summary>ミッション大種別の育成</summary>
	public const int MISSION_TYPE_M_TRAINING = 5;
	/// <summary>ミッション大種別の進化</summary>
	public const int MISSION_TYPE_M_EVOLUTION = 6;
	/// <summary>ミッション大種別のオーブ</summary>
	public const int MISSION_TYPE_M_STONE = 7;
	/// <summary>ミッション大種別のガチャ</summary>
	public const int MISSION_TYPE_M_GACHA = 8;
	/// <summary>ミッション大種別の聖樹</summary>
	public const int MISSION_TYPE_M_BONUSGAME = 9;
	/// <summary>ミッション大種別のスペシャルダンジョン</summary>
	public const int MISSION_TYPE_M_DUNGEON_SPECITY = 10;
	/// <summary>ミッション大種別のゲリラ</summary>
	public const int MISSION_TYPE_M_GUERRILLA = 11;
	/// <summary>ミッション大種別のスタミナ</summary>
	public const int MISSION_TYPE_M_STAMINA = 12;
	/// <summary>ミッション大種別の拡散</summary>
	public const int MISSION_TYPE_M_CHUCKER = 13;
	/// <summary>ミッション大種別のフィーバー</summary>
	public const int MISSION_TYPE_M_FEVER = 14;

	/* 引継ぎ種別 引継ぎテーブルで使用。
		発行：1
		変換：2
		キャンセル：3
	*/
	/// <summary>引継ぎ種別の発行</summary>
	public const int TRANSFER_KEY_PUBLISH = 1;
	/// <summary>引継ぎ種別の変換</summary>
	public const int TRANSFER_KEY_CHANGE = 2;
	/// <summary>引継ぎ種別のキャンセル</summary>
	public const int TRANSFER_KEY_CANCEL = 3;

	/* モンスター取得履歴種別 monster_logテーブルで使用。
		to_array_id取得時：取得履歴取得元
		ロスト：1
		取得：2
	*/
	/// <summary>モンスター取得履歴種別のロスト</summary>
	public const int MONSTER_LOG_LOST = 1;
	/// <summary>モンスター取得履歴種別の取得</summary>
	public const int MONSTER_LOG_GET = 2;

	/* プロテクト判定 monster_logテーブルで使用。
		falseの場合は取得履歴を更新
		trueの場合は取得履歴の更新をスキップ
	*/
	/// <summary>プロテクト判定のフォルス</summary>
	public const int MONSTER_PROTECT_FALSE = 0;
	/// <summary>プロテクト判定のトゥルー</summary>
	public const int MONSTER_PROTECT_TRUE = 1;

	/* クライアント端末種別 トークンで使用。
		iOS：1
		Android：2
	*/
	/// <summary>クライアント端末種別のios</summary>
	public const int TOKEN_TYPE_IOS = 1;
	/// <summary>クライアント端末種別のandroid</summary>
	public const int TOKEN_TYPE_ANDROID = 2;

	/* プッシュ通知 端末トークンで使用。
		無効：false
		有効：true
	*/
	/// <summary>プッシュ通知のフォルス</summary>
	public const int PUSH_NOTIFICATION_FALSE = 0;
	/// <summary>プッシュ通知のトゥルー</summary>
	public const int PUSH_NOTIFICATION_TRUE = 1;

	/* スカウト状態 user_buddy_scoutで使用。
		出撃中：1
		成功済み：2
		失敗済み：3
	*/
	/// <summary>スカウトのステータスは出撃中</summary>
	public const int SCOUT_STATUS_STAND = 1;
	/// <summary>スカウトのステータスは成功した</summary>
	public const int SCOUT_STATUS_FINISHED = 2;
	/// <summary>スカウトのステータスは失敗した</summary>
	public const int SCOUT_STATUS_RESIGNATION = 3;
	
	/// <summary>モンスターIDパラメータータイプ</summary>
	public const int PARAM_TYPE_MONSTER_ID = 1;
	/// <summary>モンスタータイプパラメータータイプ</summary>
	public const int PARAM_TYPE_MONSTER_TYPE = 2;
	/// <summary>モンスターレアリティパラメータータイプ</summary>
	public const int PARAM_TYPE_MONSTER_RARITY = 3;
	
	//フレンド数情報
	/// <summary>フレンド数の上限</summary>
	public const int LIMIT_TYPE_LIMIT = 1;
	/// <summary>フレンド数獲得に必要なフレンド数</summary>
	public const int LIMIT_TYPE_REQUIRED = 2;

	//-------------------------------------------------------------
	// ミッション関連
	//-------------------------
	// ここから何回使ったか系
	//-------------------------
	/// <summary>連携した回数</summary>
	public const int MISSION_TYPE_M_COUPLING = 31;
	/// <summary>連携成功した回数</summary>
	public const int MISSION_TYPE_M_COUPLING_DONE = 32;
	/// <summary>スタミナ回復アイテムを使用した回数</summary>
	public const int MISSION_TYPE_M_STAMINA_RECOVERY = 33;
	/// <summary>エネルギーの木　ティア1を達成する</summary>
	public const int MISSION_TYPE_M_TRAINING_TIER1 = 34;
	/// <summary>エネルギーの木　ティア2を達成する</summary>
	public const int MISSION_TYPE_M_TRAINING_TIER2 = 35;
	/// <summary>エネルギーの木　ティア3を達成する</summary>
	public const int MISSION_TYPE_M_TRAINING_TIER3 = 36;
	/// <summary>エネルギーの木　ティア4を達成する</summary>
	public const int MISSION_TYPE_M_TRAINING_TIER4 = 37;
	/// <summary>エネルギーの木　ティア5を達成する</summary>
	public const int MISSION_TYPE_M_TRAINING_TIER5 = 38;
	/// <summary>レビューの入力</summary>
	public const int MISSION_TYPE_REVIEW = 71;
	/// <summary>通常ダンジョンを達成した回数</summary>
	public const int MISSION_TYPE_M_NORMAL_CLEAR_COUNT = 72;
	/// <summary>デイリーダンジョン達成した回数</summary>
	public const int MISSION_TYPE_M_DAILY_CLEAR_COUNT = 73;
	/// <summary>ゲリラ達成した回数。</summary>
	public const int MISSION_TYPE_M_GUERRILLA_CLEAR_COUNT = 74;
	/// <summary>スペシャルダンジョンを達成した回数</summary>
	public const int MISSION_TYPE_M_SPECIAL_CLEAR_COUNT = 75;
	/// <summary>限界突破　※EXPO用　200億ゲージを達成した回数。</summary>
	public const int MISSION_TYPE_M_LIMIT_BREAK = 76;
	//-------------------------
	// ここからアビリティランク到達系
	//-------------------------
	// スキルランク2到達回数。
	public const int MISSION_TYPE_M_SKILL_RANK_2 = 135;
	// スキルランク3到達回数。
	public const int MISSION_TYPE_M_SKILL_RANK_3 = 136;
	// スキルランク4到達回数。
	public const int MISSION_TYPE_M_SKILL_RANK_4 = 137;
	// スキルランク5到達回数。
	public const int MISSION_TYPE_M_SKILL_RANK_5 = 138;
	// スキルランク６到達回数。
	public const int MISSION_TYPE_M_SKILL_RANK_6 = 139;
	//-------------------------
	// ここから強化ランク系
	//-------------------------
	// モンスターレベル10に強化する
	public const int MISSION_TYPE_M_MONSTER_LEVEL_10 = 140;
	// モンスターレベル25に強化する。
	public const int MISSION_TYPE_M_MONSTER_LEVEL_25 = 141;
	// モンスターレベル40に強化する
	public const int MISSION_TYPE_M_MONSTER_LEVEL_40 = 142;
	// モンスターレベル55に強化する。
	public const int MISSION_TYPE_M_MONSTER_LEVEL_55 = 143;
	// モンスターレベル70に強化する
	public const int MISSION_TYPE_M_MONSTER_LEVEL_70 = 144;
	//-------------------------
	// ここから+ランク系
	//-------------------------
	// 合計＋値を５にする
	public const int MISSION_TYPE_M_MONSTER_PLUS_5 = 150;
	// 合計＋値を１０にする
	public const int MISSION_TYPE_M_MONSTER_PLUS_10 = 151;
	// 合計＋値を２０にする
	public const int MISSION_TYPE_M_MONSTER_PLUS_20 = 152;
	// 合計＋値を３０にする
	public const int MISSION_TYPE_M_MONSTER_PLUS_30 = 153;
	// 合計＋値を４０にする
	public const int MISSION_TYPE_M_MONSTER_PLUS_40 = 154;
	// 合計＋値を５０にする
	public const int MISSION_TYPE_M_MONSTER_PLUS_50 = 155;
	// 合計＋値を７０にする
	public const int MISSION_TYPE_M_MONSTER_PLUS_70 = 156;
	// 合計＋値を８０にする
	public const int MISSION_TYPE_M_MONSTER_PLUS_80 = 157;
	// 合計＋値を１００にする
	public const int MISSION_TYPE_M_MONSTER_PLUS_100 = 158;
	// 合計＋値を１２５にする
	public const int MISSION_TYPE_M_MONSTER_PLUS_125 = 159;
	// 合計＋値を１５０にする
	public const int MISSION_TYPE_M_MONSTER_PLUS_150 = 160;
	// 合計＋値を１７５にする
	public const int MISSION_TYPE_M_MONSTER_PLUS_175 = 161;
	// 合計＋値を２００にする
	public const int MISSION_TYPE_M_MONSTER_PLUS_200 = 162;
	// 合計＋値を２５０にする
	public const int MISSION_TYPE_M_MONSTER_PLUS_250 = 163;
	// 合計＋値を３００にする
	public const int MISSION_TYPE_M_MONSTER_PLUS_300 = 164;
	//-------------------------
	// ここから生命の美樹ボーナスポイント系
	//-------------------------
	// 生命の美樹ボーナスポイント１まで獲得する
	public const int MISSION_TYPE_M_MONSTER_BP_1 = 170;
	// 生命の美樹ボーナスポイント３まで獲得する
	public const int MISSION_TYPE_M_MONSTER_BP_3 = 171;
	// 生命の美樹ボーナスポイント５まで獲得する
	public const int MISSION_TYPE_M_MONSTER_BP_5 = 172;
	// 生命の美樹ボーナスポイント１０まで獲得する
	public const int MISSION_TYPE_M_MONSTER_BP_10 = 173;
	// 生命の美樹ボーナスポイント１５まで獲得する
	public const int MISSION_TYPE_M_MONSTER_BP_15 = 174;
	// 生命の美樹ボーナスポイント２０まで獲得する
	public const int MISSION_TYPE_M_MONSTER_BP_20 = 175;
	// 生命の美樹ボーナスポイント２５まで獲得する
	public const int MISSION_TYPE_M_MONSTER_BP_25 = 176;
	// 生命の美樹ボーナスポイント３０まで獲得する
	public const int MISSION_TYPE_M_MONSTER_BP_30 = 177;
	// 生命の美樹ボーナスポイント３５まで獲得する
	public const int MISSION_TYPE_M_MONSTER_BP_35 = 178;
	// 生命の美樹ボーナスポイント４０まで獲得する
	public const int MISSION_TYPE_M_MONSTER_BP_40 = 179;
	// 生命の美樹ボーナスポイント４５まで獲得する
	public const int MISSION_TYPE_M_MONSTER_BP_45 = 180;
	// 生命の美樹ボーナスポイント５０まで獲得する
	public const int MISSION_TYPE_M_MONSTER_BP_50 = 181;
	// 生命の美樹ボーナスポイント５５まで獲得する
	public const int MISSION_TYPE_M_MONSTER_BP_55 = 182;
	// 生命の美樹ボーナスポイント６０まで獲得する
	public const int MISSION_TYPE_M_MONSTER_BP_60 = 183;
	// 生命の美樹ボーナスポイント６５まで獲得する
	public const int MISSION_TYPE_M_MONSTER_BP_65 = 184;
	// 生命の美樹ボーナスポイント７０まで獲得する
	public const int MISSION_TYPE_M_MONSTER_BP_70 = 185;
	// 生命の美樹ボーナスポイント８０まで獲得する
	public const int MISSION_TYPE_M_MONSTER_BP_80 = 186;
	// 生命の美樹ボーナスポイント１００まで獲得する
	public const int MISSION_TYPE_M_MONSTER_BP_100 = 187;
	//-------------------------
	// ここからエネルギーの木倍率系
	//-------------------------
	// エネルギーの木倍率を１.２倍まで獲得する
	public const int MISSION_TYPE_M_TRAINING_MAGNIFICATION_1_POINT_2 = 190;
	// エネルギーの木倍率を１.５倍まで獲得する
	public const int MISSION_TYPE_M_TRAINING_MAGNIFICATION_1_POINT_5 = 191;
	// エネルギーの木倍率を２倍まで獲得する
	public const int MISSION_TYPE_M_TRAINING_MAGNIFICATION_2 = 192;
	// エネルギーの木倍率を３倍まで獲得する
	public const int MISSION_TYPE_M_TRAINING_MAGNIFICATION_3 = 193;
	// エネルギーの木倍率を４倍まで獲得する
	public const int MISSION_TYPE_M_TRAINING_MAGNIFICATION_4 = 194;
	// エネルギーの木倍率を５倍まで獲得する
	public const int MISSION_TYPE_M_TRAINING_MAGNIFICATION_5 = 195;
	// エネルギーの木倍率を７.７倍まで獲得する
	public const int MISSION_TYPE_M_TRAINING_MAGNIFICATION_7_POINT_7 = 196;
	// エネルギーの木倍率を１０倍まで獲得する
	public const int MISSION_TYPE_M_TRAINING_MAGNIFICATION_10 = 197;
	// エネルギーの木倍率を１２倍まで獲得する
	public const int MISSION_TYPE_M_TRAINING_MAGNIFICATION_12 = 198;
	// エネルギーの木倍率を１５倍まで獲得する
	public const int MISSION_TYPE_M_TRAINING_MAGNIFICATION_15 = 199;
	//-------------------------
	// ここからダンジョン難易度系
	//-------------------------
	// ダンジョン難易度10に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_10 = 450;
	// ダンジョン難易度20に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_20 = 451;
	// ダンジョン難易度30に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_30 = 452;
	// ダンジョン難易度40に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_40 = 453;
	// ダンジョン難易度50に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_50 = 454;
	// ダンジョン難易度60に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_60 = 455;
	// ダンジョン難易度70に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_70 = 456;
	// ダンジョン難易度80に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_80 = 457;
	// ダンジョン難易度90に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_90 = 458;
	// ダンジョン難易度100に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_100 = 459;
	// ダンジョン難易度110に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_110 = 460;
	// ダンジョン難易度120に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_120 = 461;
	// ダンジョン難易度130に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_130 = 462;
	// ダンジョン難易度140に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_140 = 463;
	// ダンジョン難易度150に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_150 = 464;
	// ダンジョン難易度160に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_160 = 465;
	// ダンジョン難易度170に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_170 = 466;
	// ダンジョン難易度180に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_180 = 467;
	// ダンジョン難易度190に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_190 = 468;
	// ダンジョン難易度200に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_200 = 469;
	// ダンジョン難易度210に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_210 = 470;
	// ダンジョン難易度220に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_220 = 471;
	// ダンジョン難易度230に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_230 = 472;
	// ダンジョン難易度240に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_240 = 473;
	// ダンジョン難易度250に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_250 = 474;
	// ダンジョン難易度260に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_260 = 475;
	// ダンジョン難易度270に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_270 = 476;
	// ダンジョン難易度280に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_280 = 477;
	// ダンジョン難易度290に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_290 = 478;
	// ダンジョン難易度300に挑戦する。
	public const int MISSION_TYPE_M_DUNGEON_DIFFICULTY_300 = 479;
	//-------------------------
	// ここからユーザーランク系
	//-------------------------
	// ユーザーランクを５にする
	public const int MISSION_TYPE_M_USER_RANK_5 = 500;
	// ユーザーランクを１０にする
	public const int MISSION_TYPE_M_USER_RANK_10 = 501;
	// ユーザーランクを１５にする
	public const int MISSION_TYPE_M_USER_RANK_15 = 502;
	// ユーザーランクを２０にする
	public const int MISSION_TYPE_M_USER_RANK_20 = 503;
	// ユーザーランクを２５にする
	public const int MISSION_TYPE_M_USER_RANK_25 = 504;
	// ユーザーランクを３０にする
	public const int MISSION_TYPE_M_USER_RANK_30 = 505;
	// ユーザーランクを３５にする
	public const int MISSION_TYPE_M_USER_RANK_35 = 506;
	// ユーザーランクを４０にする
	public const int MISSION_TYPE_M_USER_RANK_40 = 507;
	// ユーザーランクを４５にする
	public const int MISSION_TYPE_M_USER_RANK_45 = 508;
	// ユーザーランクを５０にする
	public const int MISSION_TYPE_M_USER_RANK_50 = 509;
	// ユーザーランクを５５にする。
	public const int MISSION_TYPE_M_USER_RANK_55 = 510;
	// ユーザーランクを６０にする。
	public const int MISSION_TYPE_M_USER_RANK_60 = 511;
	// ユーザーランクを６５にする。
	public const int MISSION_TYPE_M_USER_RANK_65 = 512;
	// ユーザーランクを７０にする。
	public const int MISSION_TYPE_M_USER_RANK_70 = 513;
	// ユーザーランクを７５にする。
	public const int MISSION_TYPE_M_USER_RANK_75 = 514;
	// ユーザーランクを８０にする。
	public const int MISSION_TYPE_M_USER_RANK_80 = 515;
	// ユーザーランクを８５にする。
	public const int MISSION_TYPE_M_USER_RANK_85 = 516;
	// ユーザーランクを９０にする。
	public const int MISSION_TYPE_M_USER_RANK_90 = 517;
	// ユーザーランクを９５にする。
	public const int MISSION_TYPE_M_USER_RANK_95 = 518;
	// ユーザーランクを１００にする。
	public const int MISSION_TYPE_M_USER_RANK_100 = 519;
	// ユーザーランクを１０５にする。
	public const int MISSION_TYPE_M_USER_RANK_105 = 520;
	// ユーザーランクを１１０にする。
	public const int MISSION_TYPE_M_USER_RANK_110 = 521;
	// ユーザーランクを１１５にする。
	public const int MISSION_TYPE_M_USER_RANK_115 = 522;
	// ユーザーランクを１２０にする。
	public const int MISSION_TYPE_M_USER_RANK_120 = 523;
	// ユーザーランクを１２５にする。
	public const int MISSION_TYPE_M_USER_RANK_125 = 524;
	// ユーザーランクを１３０にする。
	public const int MISSION_TYPE_M_USER_RANK_130 = 525;
	// ユーザーランクを１３５にする。
	public const int MISSION_TYPE_M_USER_RANK_135 = 526;
	// ユーザーランクを１４０にする。
	public const int MISSION_TYPE_M_USER_RANK_140 = 527;
	// ユーザーランクを１４５にする。
	public const int MISSION_TYPE_M_USER_RANK_145 = 528;
	// ユーザーランクを１５０にする。
	public const int MISSION_TYPE_M_USER_RANK_150 = 529;
	// ユーザーランクを１５５にする。
	public const int MISSION_TYPE_M_USER_RANK_155 = 530;
	// ユーザーランクを１６０にする。
	public const int MISSION_TYPE_M_USER_RANK_160 = 531;
	// ユーザーランクを１６５にする。
	public const int MISSION_TYPE_M_USER_RANK_165 = 532;
	// ユーザーランクを１７０にする。
	public const int MISSION_TYPE_M_USER_RANK_170 = 533;
	// ユーザーランクを１７５にする。
	public const int MISSION_TYPE_M_USER_RANK_175 = 534;
	// ユーザーランクを１８０にする。
	public const int MISSION_TYPE_M_USER_RANK_180 = 535;
	// ユーザーランクを１８５にする。
	public const int MISSION_TYPE_M_USER_RANK_185 = 536;
	// ユーザーランクを１９０にする。
	public const int MISSION_TYPE_M_USER_RANK_190 = 537;
	// ユーザーランクを１９５にする。
	public const int MISSION_TYPE_M_USER_RANK_195 = 538;
	// ユーザーランクを２００にする。
	public const int MISSION_TYPE_M_USER_RANK_200 = 539;
	// ユーザーランクを２０５にする。
	public const int MISSION_TYPE_M_USER_RANK_205 = 540;
	// ユーザーランクを２１０にする。
	public const int MISSION_TYPE_M_USER_RANK_210 = 541;
	// ユーザーランクを２１５にする。
	public const int MISSION_TYPE_M_USER_RANK_215 = 542;
	// ユーザーランクを２２０にする。
	public const int MISSION_TYPE_M_USER_RANK_220 = 543;
	// ユーザーランクを２２５にする。
	public const int MISSION_TYPE_M_USER_RANK_225 = 544;
	// ユーザーランクを２３０にする。
	public const int MISSION_TYPE_M_USER_RANK_230 = 545;
	// ユーザーランクを２３５にする。
	public const int MISSION_TYPE_M_USER_RANK_235 = 546;
	// ユーザーランクを２４０にする。
	public const int MISSION_TYPE_M_USER_RANK_240 = 547;
	// ユーザーランクを２４５にする。
	public const int MISSION_TYPE_M_USER_RANK_245 = 548;
	// ユーザーランクを２５０にする。
	public const int MISSION_TYPE_M_USER_RANK_250 = 549;
	// ユーザーランクを２５５にする。
	public const int MISSION_TYPE_M_USER_RANK_255 = 550;
	// ユーザーランクを２６０にする。
	public const int MISSION_TYPE_M_USER_RANK_260 = 551;
	// ユーザーランクを２６５にする。
	public const int MISSION_TYPE_M_USER_RANK_265 = 552;
	// ユーザーランクを２７０にする。
	public const int MISSION_TYPE_M_USER_RANK_270 = 553;
	// ユーザーランクを２７５にする。
	public const int MISSION_TYPE_M_USER_RANK_275 = 554;
	// ユーザーランクを２８０にする。
	public const int MISSION_TYPE_M_USER_RANK_280 = 555;
	// ユーザーランクを２８５にする。
	public const int MISSION_TYPE_M_USER_RANK_285 = 556;
	// ユーザーランクを２９０にする。
	public const int MISSION_TYPE_M_USER_RANK_290 = 557;
	// ユーザーランクを２９５にする。
	public const int MISSION_TYPE_M_USER_RANK_295 = 558;
	// ユーザーランクを３００にする。
	public const int MISSION_TYPE_M_USER_RANK_300 = 559;
	// ユーザーランクを３０５にする。
	public const int MISSION_TYPE_M_USER_RANK_305 = 560;
	// ユーザーランクを３１０にする。
	public const int MISSION_TYPE_M_USER_RANK_310 = 561;
	// ユーザーランクを３１５にする。
	public const int MISSION_TYPE_M_USER_RANK_315 = 562;
	// ユーザーランクを３２０にする。
	public const int MISSION_TYPE_M_USER_RANK_320 = 563;
	// ユーザーランクを３２５にする。
	public const int MISSION_TYPE_M_USER_RANK_325 = 564;
	// ユーザーランクを３３０にする。
	public const int MISSION_TYPE_M_USER_RANK_330 = 565;
	// ユーザーランクを３３５にする。
	public const int MISSION_TYPE_M_USER_RANK_335 = 566;
	// ユーザーランクを３４０にする。
	public const int MISSION_TYPE_M_USER_RANK_340 = 567;
	// ユーザーランクを３４５にする。
	public const int MISSION_TYPE_M_USER_RANK_345 = 568;
	// ユーザーランクを３５０にする。
	public const int MISSION_TYPE_M_USER_RANK_350 = 569;
	// ユーザーランクを３５５にする。
	public const int MISSION_TYPE_M_USER_RANK_355 = 570;
	// ユーザーランクを３６０にする。
	public const int MISSION_TYPE_M_USER_RANK_360 = 571;
	// ユーザーランクを３６５にする。
	public const int MISSION_TYPE_M_USER_RANK_365 = 572;
	// ユーザーランクを３７０にする。
	public const int MISSION_TYPE_M_USER_RANK_370 = 573;
	// ユーザーランクを３７５にする。
	public const int MISSION_TYPE_M_USER_RANK_375 = 574;
	// ユーザーランクを３８０にする。
	public const int MISSION_TYPE_M_USER_RANK_380 = 575;
	// ユーザーランクを３８５にする。
	public const int MISSION_TYPE_M_USER_RANK_385 = 576;
	// ユーザーランクを３９０にする。
	public const int MISSION_TYPE_M_USER_RANK_390 = 577;
	// ユーザーランクを３９５にする。
	public const int MISSION_TYPE_M_USER_RANK_395 = 578;
	// ユーザーランクを４００にする。
	public const int MISSION_TYPE_M_USER_RANK_400 = 579;
	//---------------
	// チャレンジ
	//---------------
	/// <summary>チャレンジ</summary>
	public const int MISSION_TYPE_CHALLENGE = 4;

	// キャンペーン タイプ
	/// <summary>タイプ情報なし</summary>
	public const int CAMPAIGN_TYPE_NONE = 0;
	/// <summary>登録日要件</summary>
	public const int CAMPAIGN_TYPE_CREATED = 1;
	/// <summary>経験値要件</summary>
	public const int CAMPAIGN_TYPE_EXP = 2;
	/// <summary>最終アクション日要件</summary>
	public const int CAMPAIGN_TYPE_LAST_ACTION_DATETIME = 3;
	/// <summary>キャンペーンチケット要件</summary>
	public const int CAMPAIGN_TYPE_HAS_TICKET = 4;
	/// <summary>クライアント端末種別要件</summary>
	public const int CAMPAIGN_TYPE_PLATFORM = 5;
}
