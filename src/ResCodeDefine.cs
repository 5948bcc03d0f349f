	/// <summary>
	/// Server result codes. 0 is success, negative values are request or database faults, and
	/// positive values are business errors. The block comment at the end lists the same codes by
	/// area, but the constants are what the code compares against. KEY_NG (12) means the gift was
	/// already received, and KEY_DUNGEON_NG (41) is a separate dungeon key error. Both names look
	/// alike, so check the number rather than the name. 23 and 24 carry GACHA in their names, but
	/// their summaries describe shortages of two different currencies.
	/// </summary>
	public static class ResCodeDefine
	{
		/// <summary>正常</summary>
		public const int SUCCESS				= 0;
		/// <summary>リクエストパラメータ数</summary>
		public const int ERR_REQPRM_COUNT		= -1;
		/// <summary>リクエストパラメータ値</summary>
		public const int ERR_REQPRM_VALUE		= -2;
		/// <summary>DB読み込みエラー</summary>
		public const int ERR_DB_LOAD			= -3;
		/// <summary>メンテナンス中</summary>
		public const int MAINTENANCE			= 1;
		/// <summary>メンテナンス中（緊急）</summary>
		public const int MAINTENANCE_EMERGENCY	= 2;
		/// <summary>アプリバージョンが古い</summary>
		public const int OLD_VERSION			= 3;
		/// <summary>文字数不正</summary>
		public const int NAME_NG				= 4;
		/// <summary>プレイヤーID不正</summary>
		public const int SEARCH_ID_FAILD		= 5;
		/// <summary>すでにフレンド申請中</summary>
		public const int FRIEND_REQ_FAILD		= 6;
		
		/// <summary>スタミナ最大（回復リクエストエラー）</summary>
		public const int STAMINA_MAX			= 7;
		/// <summary>モンスター、BOXがすでにいっぱい</summary>
		public const int USER_MONSTER_BOX_LIMIT	= 8;
		/// <summary>プレゼントボックスに何もなかった</summary>
		public const int GIFT_NONE				= 9;
		/// <summary>ガチャがない（ログインでガチャ一覧取得時）</summary>
		public const int GACHA_NONE				= 10;
		/// <summary>クエストがない（ログインでクエスト一覧取得時）</summary>
		public const int QUEST_NONE				= 11;
		/// <summary>ギフト受取済み</summary>
		public const int KEY_NG					= 12;
		/// <summary>すでにフレンド、フレンドペンディング</summary>
		public const int ALREADY_FRIEND_STATUS	= 13;
		/// <summary>すでに申請（交差申請等）</summary>
		public const int ALREADY_FRIEND_REQUEST	= 14;
		/// <summary>ユーザーデータがない</summary>
		public const int NO_USER_STATUS			= 15;
		/// <summary>ユーザーマスターデータがない</summary>
		public const int NO_USER_MASTERS		= 16;
		/// <summary>リクエスト出来ない（フレンド数上限到達）</summary>
		public const int REQUEST_FAILD			= 17;
		/// <summary>すでに申請された</summary>
		public const int ALREADY_FRIEND_REQUESTED	= 18;
		/// <summary>フレンド申請が存在しない</summary>
		public const int NO_FRIEND_REQUEST		= 19;
		/// <summary>フレンド消せない（なってない）</summary>
		public const int NO_FRIEND				= 20;
		/// <summary>フレンド数上限（承認できないので、拒否してもだめ）</summary>
		public const int FRIEND_NUM_MAX			= 21;
		/// <summary>ストーン不足</summary>
		public const int STONE_NOT_ENOUGH		= 22;
		/// <summary>ジェムが足りない</summary>
		public const int NOT_NORMAL_GAHCA		= 23;
		/// <summary>ルビーが足りない</summary>
		public const int NOT_RARE_GAHCA			= 24;
		/// <summary>ミッションポイント足りない</summary>
		public const int NO_MISSION_POINT		= 25;
		/// <summary>ガチャがない</summary>
		public const int NO_GACHA_DATA			= 26;
		/// <summary>ガチャ開催していない</summary>
		public const int GACHA_DISABLED			= 27;
		/// <summary>消費アイテムが見つからない</summary>
		public const int NO_GACHA_SPEND			= 28;
		/// <summary>モンスターが存在しない</summary>
		public const int NO_GACHA_PRIORITY		= 29;
		/// <summary>メールがない</summary>
		public const int NO_MAIL_ACTIVE			= 30;
		/// <summary>進行中スカウトがない</summary>
		public const int NO_SCOUT_ACTIVE		= 31;
		/// <summary>もンスターがない</summary>
		public const int NO_USER_MONSTER_CARD	= 32;
		/// <summary>improperly 不適切</summary>
		public const int NO_MONSTER_CARD		= 33;
		/// <summary>販売不可なモンスター</summary>
		public const int NO_SELL_DECK_MONSTER	= 34;
		/// <summary>ロック状態</summary>
		public const int IS_USER_LOCK			= 35;
		/// <summary>退会済み</summary>
		public const int IS_USER_ACTIVE			= 36;
		/// <summary>存在しない名前</summary>
		public const int NO_AVAILABLE_NAME		= 37;
		/// <summary>スタミナ足りない(データ未改変時エラー)</summary>
		public const int STAMINA_SHORTAGE		= 38;

		// ダンジョン
		/// <summary>モンスターが足りない</summary>
		public const int MONSTER_LIMIT			= 39;
		/// <summary>ウェーブがない</summary>
		public const int NO_WAVE_DATA			= 40;
		/// <summary>キー不正（重複はログ削除で。渡されるのはおそらく、引数の異常）</summary>
		public const int KEY_DUNGEON_NG			= 41;
		/// <summary>【サーバーで進行が確認できない】</summary>
		public const int NO_PROGRESS			= 42;
		/// <summary>【ユーザーレベル不足】</summary>
		public const int LEVEL_SHORTAGE			= 43;
		/// <summary>【ゴールド不足】</summary>
		public const int GOLD_NOT_ENOUGH		= 44;

		// 育成
		/// <summary>【進化素材不足】</summary>
		public const int MATERIAL_SHORTAGE		= 45;
		/// <summary>
		/// Raised in the training flow. It carries no summary, so its meaning comes only from the
		/// name.
		/// </summary>
		public const int DECK_IN_MONSTER		= 46;
		
		// 引継ぎ
		/// <summary>【アイテムの在庫がない】</summary>
		public const int NOT_EXIST_ITEM			= 47;
		
		// 決済
		public const int ERR_SETTLEMENT_NONE	= 48;
		/// <summary>
		/// Payment codes 48 and 49 have no descriptions. Handle them as payment failures unless the
		/// server defines them further.
		/// </summary>
		public const int ERR_SETTLEMENT_INVALID	= 49;
		
		/// <summary>
		/// Catch-all code for errors the server has not assigned a specific number to. It sits
		/// apart from the sequential range.
		/// </summary>
		public const int NO_DEFINE				= 99;

		//ログインコード
		/*
	1 ：メンテナンス　緊急メンテコードのため対応しない
	2 ：メンテナンス　緊急メンテ
	3 ：古いバージョン
	99：未定義のエラー

	
	4 ：文字数不正

	
	5 ：プレイヤーID不正
	13：すでにフレンド、フレンドペンディング
	6 ：すでに申請中のメッセージが来ている
	7 ：スタミナ最大
	8 ：モンスター、BOXがすでにいっぱい

		
	9 ：プレゼントボックスに何もなかった

	
	10：ガチャがない
	11 : クエストがない
	12：ギフト受取済み


	14：すでに申請（交差申請等）
	15：ユーザーデータがない
	16：ユーザーマスターデータがない
	17：リクエスト出来ない（フレンド数上限到達）
	18：すでに申請された
	19：フレンド申請が存在しない
	20：フレンド消せない（なってない）
	21：フレンド数上限（承認できないので、拒否してもだめ）

	//ガチャ
	22：ストーン不足
	23：ジェムが足りない
	24：ルビーが足りない
	//任務達成報酬
	25：ミッションポイント足りない
	//ガチャ経路
	26：ガチャがない
	27：ガチャ開催していない
	28：消費アイテムが見つからない
		*/
	}
