using System;
using System.Collections;

/// <summary>
/// チーム1つ分 : 所持モンスターの PrimaryID を並べたもの (0 は空き)
/// </summary>
public class TeamInventoryModel
{
    /// <summary>
    /// チーム番号 (PlayerModelMaster.TeamList の添字)
    /// </summary>
    public int ID;

    public int[] PrimaryIds = new int[0];

    /// <summary>
    /// サーバーのチーム1件 (PrimaryID の配列) を読む
    /// </summary>
    public void ConvertToModel(IList inventory)
    {
        PrimaryIds = new int[inventory.Count];
        for (int i = 0; i < inventory.Count; i++)
        {
            PrimaryIds[i] = Convert.ToInt32(inventory[i]);
        }
    }

    public void SetTeamIndex(int index)
    {
        ID = index;
    }
}
