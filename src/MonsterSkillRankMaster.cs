/*
 * Looks up a skill-rank ceiling by rarity and computes a skill's cost after rank discounts; the
 * table is indexed by rarity, with slot 0 as the out-of-range fallback.
 */
using UnityEngine;

public class MonsterSkillRankMaster
{
    public static readonly int[] SkillRankTable = { 1, 2, 3, 4, 5, 6, 7, 8, 9 };

    public static bool IsMaxSkillRank(int skillRank, int rare)
    {
        // Rarity 1 to 8 reads its slot, so rarity 3 counts as maxed at rank 4 or higher; any other
        // rarity counts as maxed.
        return (1 <= rare && rare < SkillRankTable.Length) ? SkillRankTable[rare] <= skillRank : true;
    }

    public static int GetMaxSkillRank(int rare)
    {
        // An out-of-range rarity returns slot 0, a ceiling of 1.
        return (1 <= rare && rare < SkillRankTable.Length) ? SkillRankTable[rare] : SkillRankTable[0];
    }

    /// <summary>
    /// スキルのコストを計算します
    /// </summary>
    /// <param name="cost">コスト</param>
    /// <param name="skillRank">現在のスキルランク</param>
    /// <param name="minusPoint">SP-値</param>
    /// <returns>値</returns>
    public static int GetSkillCost(int cost, int skillRank, int minusPoint)
    {
        // Each rank above 1 subtracts minusPoint once, and the result is kept between 1 and cost.
        // For example, cost 10, rank 3 and minusPoint 2 give 10 - 2*2 = 6. Rank 8 would give -4,
        // which is raised to 1.
        int skillMinus = Mathf.Clamp(skillRank - 1, 0, skillRank);
        int value = cost - (minusPoint * skillMinus);
        value = Mathf.Clamp(value, 1, cost);
        return value;
    }
}
