/*
 * Holds a newly registered player's starting state: ID, auth key, stamina and recovery timers,
 * limits and currencies, plus the monster list and team. The overridden ConvertToModel copies each
 * field from the response body, then builds the monster list and the team from that same body.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ユーザー新規登録API(login/create_user.php)の受信モデル
/// </summary>
public class CreateuserReceived : WWWReceivedBaseModel
{
	// ユーザーID
	protected int user_id;
	// 認証キー 
	protected string auth_Key;
	// 経験値 
	protected int exp;
	// 現在のスタミナ
	protected int now_stamina;
	// 最大スタミナ 
	protected int max_stamina;
	// スタミナ回復to残り時間（１上昇した時、何秒余っているか）
	protected int recovery_time;
	// 前回までのスタミナ回復残り時間 
	protected long previous_recovery_time;
	// 所持モンスターの最大数 
	protected int box_limit;
	// ミッションポイント
	protected int mission_point;
	// フレンド最大数 
	protected int friend_limit;
	// ゴールド 
	protected int gold;
	// 妖精石 
	protected int stone_num;
	// 所持モンスターリスト情報 
	private MonsterListMaster monster_list;
	// チーム情報 
	private MonsterTeamMaster team;

	/// <summary>
	/// Fields keep their defaults until a successful response is parsed, so after a failed
	/// registration UserID is 0 and AuthKey, MonsterList and MonsterTeam are null.
	/// </summary>
	public CreateuserReceived()
	{
	}

	public int UserID { get { return this.user_id; } }
	public string AuthKey { get { return this.auth_Key; } }
	public int Exp { get { return this.exp; } }
	public int NowStamina { get { return this.now_stamina; } }
	public int MaxStamina { get { return this.max_stamina; } }
	public int RecoveryTime { get { return this.recovery_time; } }
	public long PreviousRecoveryTime { get { return this.previous_recovery_time; } }
	public int BoxLimit { get { return this.box_limit; } }
	public int MissionPoint { get { return this.mission_point; } }
	public int FriendLimit { get { return this.friend_limit; } }
	public int Gold { get { return this.gold; } }
	public int StoneNum { get { return this.stone_num; } }
	public MonsterListMaster MonsterList { get { return this.monster_list; } }
	public MonsterTeamMaster MonsterTeam{ get { return this.team; } }


	/* WWWReceivedBaseModelのオーバーライド *******************/
	protected override void ConvertToModel(IDictionary body)
	{
		// Each value is read by key from the top level of the body; only previous_recovery_time is
		// read as a long.
		this.user_id = GetInteger(body, "user_id");
		this.auth_Key = GetString(body, "auth_key");
		this.exp = GetInteger(body, "exp");
		this.now_stamina = GetInteger(body, "now_stamina");
		this.max_stamina = GetInteger(body, "max_stamina");
		this.recovery_time = GetInteger(body, "recovery_time");
		this.previous_recovery_time = GetLong(body, "previous_recovery_time");
		this.box_limit = GetInteger(body, "box_limit");
		this.gold = GetInteger(body, "gold");
		this.mission_point = GetInteger(body, "mission_point");
		this.friend_limit = GetInteger(body, "friend_limit");
		this.stone_num = GetInteger(body, "stone_num");
		
		// モンスターリスト情報取得
		this.monster_list = new MonsterListMaster();
		// MonsterListMaster and MonsterTeamMaster receive the whole body rather than a
		// sub-dictionary, so they look up their own keys at the top level.
		this.monster_list.ConvertToModel(body);
		this.team = new MonsterTeamMaster();
		this.team.ConvertToModel(body);
	}
}
