/*
 * Holds the bonus granted with a gacha pull, filled by ConvertToModel from the get_bonus_* fields.
 * Enabled reports whether any bonus is present. BonusMonsterId takes the monster ID from the front
 * of a comma-separated parameter string.
 */
using System.Collections;

/// <summary>
/// ガチャボーナスデータ
/// </summary>
public class GachaBonus
{
    public int BonusGold = 0;
    public int BonusMissionPoint = 0;
    public string BonusMonsterParameter;
    public int BonusStone = 0;

    public int BonusTicketMastersId;
    public int BonusTicketCount;

    /// <summary>
    /// Uses the text before the first comma, so "105,3" gives 105. Returns 0 when the parameter is
    /// empty or that first part is not an integer.
    /// </summary>
    public int BonusMonsterId()
    {
        if (string.IsNullOrEmpty(BonusMonsterParameter)) { return 0; }

        int monsterId = 0;
        string[] parameters = BonusMonsterParameter.Split(',');

        int.TryParse(parameters[0], out monsterId);

        return monsterId;
    }

    /// <summary>
    /// ボーナスガチャの内容が有効がどうか
    /// </summary>
    public bool Enabled
    {
        get
        {
            // && binds tighter than ||, so a ticket bonus counts only when both its ID and its
            // count are above zero.
            return (BonusGold > 0 ||
                BonusMissionPoint > 0 ||
                !string.IsNullOrEmpty(BonusMonsterParameter) ||
                BonusStone > 0 ||
                BonusTicketMastersId > 0 && BonusTicketCount > 0);
        }
    }

    /// <summary>
    /// データを代入
    /// </summary>
    /// <param name="dict"></param>
    public void ConvertToModel(IDictionary dict)
    {
        BonusGold = WWWReceivedBaseModel.GetInteger(dict, "get_bonus_gold");
        BonusMissionPoint = WWWReceivedBaseModel.GetInteger(dict, "get_bonus_mission_point");
        BonusMonsterParameter = WWWReceivedBaseModel.GetString(dict, "get_bonus_monster_parameter");
        BonusStone = WWWReceivedBaseModel.GetInteger(dict, "get_bonus_stone");
        BonusTicketMastersId = WWWReceivedBaseModel.GetInteger(dict, "get_bonus_ticket_masters_id");
        BonusTicketCount = WWWReceivedBaseModel.GetInteger(dict, "get_bonus_ticket_value");
    }
}
