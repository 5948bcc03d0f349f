/*
 * Chooses one comparer from eSortType when it is constructed and forwards every Compare call to
 * it, so the order is whatever that MonsterModelOrderBy class returns.
 */
using System.Collections.Generic;

/// <summary>
/// 並び替えの種類を選んで所持モンスターを比較する (比較は MonsterModelOrderBy* が行う)
/// </summary>
public class InventoryModelComparer : IComparer<InventoryModel>
{
    public enum eSortType
    {
        /// <summary>進化できる順 (MonsterModelOrderByEvolution)</summary>
        Evolution,
    }

    private IComparer<InventoryModel> comparer;

    public InventoryModelComparer(eSortType sortType)
    {
        switch (sortType)
        {
            case eSortType.Evolution:
                comparer = new MonsterModelOrderByEvolution();
                break;
        }
    }

    public int Compare(InventoryModel a, InventoryModel b)
    {
        return comparer.Compare(a, b);
    }
}
