/*
 * Per-rank cumulative experience needed, maximum stamina and linked ID.
 */
using MiniJSON;

public class PlayerRankMaster
{
    public int NeedExp;         //!< 次に必要な累積経験値
    public int Stamina;         //!< 最大スタミナ
    public int MissionID;       //!< 関連付け魔種ID
}
