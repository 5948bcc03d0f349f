/*
 * Holds one login-bonus record read from a dictionary: login counts, the bonus flag and each
 * reward amount, and builds a localized text describing the rewards. ConvertToModel must run
 * first; until then every field is 0, so GetItemDescription returns an empty string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ログインボーナスモデル
/// </summary>
public class LoginBonusModel
{	
	// ログインボーナスフラグ(1の時ログインボーナス)
	int bonus_flag;

	// 連続ログイン数
	int continuity_login_count;

	// ログイン数
	int login_count;

	// 妖精石数(ボーナス時のみ)
	int stone_num;
	
	// ゴールド数(ボーナス時のみ)
	int gold;

	// システムミッションポイント数(ボーナス時のみ)
	int mission_point;

	// モンスターファイルid(ボーナス時のみ)
	int monster_masters_id;

	// モンスターの経験値(ボーナス時のみ)
	int exp;
	
	// スキルランク(ボーナス時のみ)
	int skill_rank;

	// lvプラス値(ボーナス時のみ)
	int plus;

	// モンスター付与数(ボーナス時のみ)
	int monster_num;
	
	// システムミッションマスターid(ボーナス時のみ)
	int daily_mission_masters_id; 

	// フレンド招待人数(ヘルパー人数)
	int people_num;
	
	// 魔法石ボーナス(プラス分)
	int add_friend_point;
	
	public LoginBonusModel()
	{
	}
	
	/// <summary>
	/// Only a flag of exactly 1 counts as a bonus.
	/// </summary>
	public bool IsBonus { get { return this.bonus_flag == 1; } }
	public int ContinuityLoginCount { get { return this.continuity_login_count; } }
	public int LoginCount { get { return this.login_count; } }
	public int StoneNum { get { return this.stone_num; } }
	public int Gold { get { return this.gold; } }
	public int MissionPoint { get { return this.mission_point; } }
	public int MonsterMastersID { get { return this.monster_masters_id; } }
	public int Exp { get { return this.exp; } }
	public int SkillRank { get { return this.skill_rank; } }
	public int Plus { get { return this.plus; } }
	public int MonsterNum { get { return this.monster_num; } }
	public int DailyMissionMastersId { get { return this.daily_mission_masters_id; } }
	public int HelperCount { get { return this.people_num; } }
	public int AddFriendPoint { get { return this.add_friend_point; } }
	
	public void ConvertToModel(IDictionary dict)
	{
		// Calls the static helpers of WWWReceivedBaseModel, since this class does not derive from
		// it; every field is read from the top level of dict.
		this.bonus_flag = WWWReceivedBaseModel.GetInteger(dict, "bonus_flag");
		this.login_count = WWWReceivedBaseModel.GetInteger(dict, "login_count");
		this.continuity_login_count= WWWReceivedBaseModel.GetInteger(dict, "continuity_login_count");
		this.stone_num = WWWReceivedBaseModel.GetInteger(dict, "stone_num");
		this.gold = WWWReceivedBaseModel.GetInteger(dict, "gold");
		this.mission_point= WWWReceivedBaseModel.GetInteger(dict,"mission_point");
		this.monster_masters_id= WWWReceivedBaseModel.GetInteger(dict,"monster_masters_id");
		this.exp= WWWReceivedBaseModel.GetInteger(dict,"exp");
		this.skill_rank= WWWReceivedBaseModel.GetInteger(dict,"skill_rank");
		this.plus= WWWReceivedBaseModel.GetInteger(dict,"plus");
		this.monster_num= WWWReceivedBaseModel.GetInteger(dict,"monster_num");
		this.daily_mission_masters_id= WWWReceivedBaseModel.GetInteger(dict,"daily_mission_masters_id");
		this.people_num= WWWReceivedBaseModel.GetInteger(dict,"people_num");
		this.add_friend_point= WWWReceivedBaseModel.GetInteger(dict,"add_friend_point");
	}
	
	/// <summary>
	/// アイテム付与時の説明メッセージを生成して返します
	/// </summary>
	/// <returns>アイテム付与時の説明メッセージ</returns>
	public string GetItemDescription()
	{
		// Each reward is added only when its amount is above zero, in the order stone, gold,
		// mission point, monster, and the fragments are joined with no separator. Example:
		// stone_num 5, gold 0, mission_point 3 gives the stone text followed by the mission point
		// text.
		string itemDescription = string.Empty;
		
		if (0 < this.stone_num)
		{
			// Each localized template receives the amount as its only argument; the monster
			// template instead gets the name first and the count second.
			itemDescription += string.Format(LocalizedTextManager.GetLocalizedText("ITEM_BONUS_STONE"), this.stone_num);
		}
		
		if (0 < this.gold)
		{
			itemDescription += string.Format(LocalizedTextManager.GetLocalizedText("ITEM_BONUS_GOLD"), this.gold);
		}
		
		if (0 < this.mission_point)
		{
			itemDescription += string.Format(LocalizedTextManager.GetLocalizedText("ITEM_BONUS_MISSION_POINT"), this.mission_point);
		}
		
		// A monster reward is detected by a positive master ID, not by monster_num; the name comes
		// from PlayerManager.GetMonsterMaster and the count from monster_num.
		if (0 < this.monster_masters_id)
		{
			MonsterModelMaster monsterModel = PlayerManager.GetMonsterMaster(this.monster_masters_id);
			itemDescription += string.Format(LocalizedTextManager.GetLocalizedText("ITEM_BONUS_MONSTER"), monsterModel.Name, this.monster_num);
		}
		
		return itemDescription;
	}
}
