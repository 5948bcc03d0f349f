/*
 * Holds one login-bonus reward: which distribution it is, plus stone, gold, mission point and
 * monster amounts. Values live in private fields exposed through read-only properties.
 * ConvertToModel copies them from a received dictionary by key, and every property reads zero
 * until it has run.
 */
using System.Collections;
using System.Collections.Generic;

public class LoginBonusMaster
{
    private int date_num;
    private int stone_num;
    private int gold;
    private int mission_point;
    private int monster_masters_id;
    private int monster_num;

    /// <summary>
    /// 何回目の配布か
    /// </summary>
    public int DateNum { get { return date_num; } }

    /// <summary>
    /// 配布するストーンの量
    /// </summary>
    public int StoneNum { get { return stone_num; } }

    /// <summary>
    /// 配布するゴールドの量
    /// </summary>
    public int Gold { get { return gold; } }

    /// <summary>
    /// 配布するミッションポイントの量
    /// </summary>
    public int MissionPoint { get { return mission_point; } }

    /// <summary>
    /// 配布するモンスターID
    /// </summary>
    public int MonsterId { get { return monster_masters_id; } }

    /// <summary>
    /// 配布するモンスターの数
    /// </summary>
    public int MonsterNum { get { return monster_num; } }


    /// <summary>
    /// Overwrites all six fields on each call, so a reused instance reflects only the latest
    /// dictionary.
    /// </summary>
    public void ConvertToModel(IDictionary dict)
    {
        this.date_num = WWWReceivedBaseModel.GetInteger(dict, "date_num");
        this.stone_num = WWWReceivedBaseModel.GetInteger(dict, "stone_num");
        this.gold = WWWReceivedBaseModel.GetInteger(dict, "gold");
        this.mission_point = WWWReceivedBaseModel.GetInteger(dict, "mission_point");
        this.monster_masters_id = WWWReceivedBaseModel.GetInteger(dict, "monster_masters_id");
        this.monster_num = WWWReceivedBaseModel.GetInteger(dict, "monster_num");
    }
}
