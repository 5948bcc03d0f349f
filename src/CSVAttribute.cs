/*
 * Marks fields or properties with a column index and a name. The nested Sort comparer orders these
 * attributes by ascending index, so a list sorted with it follows column order.
 */
using System.Collections.Generic;

namespace CSV;

/// <summary>
/// CSVの属性情報
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Field | System.AttributeTargets.Property)]
public class CSVAttribute : System.Attribute
{
    public class Sort : IComparer<CSVAttribute>
    {
        public int Compare(CSVAttribute a, CSVAttribute b)
        {
            // This is a plain three-way comparison on index. Attributes with equal indexes compare
            // as 0, so their relative order after sorting is not fixed by this comparer.
            if (a.index < b.index)
            {
                return -1;
            }
            if (a.index == b.index)
            {
                return 0;
            }
            return 1;
        }
    }

    int index;
    /// <summary>
    /// インデックスを取得
    /// </summary>
    public int Index { get { return index; } }

    string name;
    /// <summary>
    /// 変数の名称を取得
    /// </summary>
    public string Name { get { return name; } }

    /// <summary>
    /// 属性情報の初期状態を生成
    /// </summary>
    /// <param name="_index"></param>
    /// <param name="_name"></param>
    public CSVAttribute(int _index, string _name)
    {
        name = _name;
        index = _index;
    }
}
