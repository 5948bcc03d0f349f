using System;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Base area row. The fields marked XmlIgnore are left out of XML serialization and keep their
/// defaults after a round trip.
/// </summary>
public class AreaModelMaster
{
	public int ID ;
	public int DungeonType ;
	public string Name ;
	[XmlIgnore]
	public int BGID ;
	[XmlIgnore]
	public int PlusRate ;
	[XmlIgnore]
	public int PlusFactor ;
	public int BossMonsterID ;
	public int BossStoryID;
	public int ClearGold;
}

/// <summary>
/// グレード認証エリアマスター
/// </summary>
[Serializable]
public class GradeCertificationAreaModelMaster : AreaModelMaster
{
    /// <summary>
    /// 表示下限部隊
    /// </summary>
    public int LowerOpenSegment;

    /// <summary>
    /// 表示上限部隊
    /// </summary>
    public int UpperOpenSegment;

    /// <summary>
    /// 挑戦可能下限部隊
    /// </summary>
    public int LowerChallengeSegment;

    /// <summary>
    /// 挑戦可能上限部隊
    /// </summary>
    public int UpperChallengeSegment;

    #region 存在メソッド

    /// <summary>
    /// オープン条件を満たしているか
    /// </summary>
    /// <param name="segment"></param>
    /// <returns></returns>
    public bool IsOpen( int segment )
    {
        // Both bounds are inclusive. Example: Lower 3 and Upper 5 open for segments 3, 4 and 5. A
        // range with Lower above Upper never opens.
        return (this.LowerOpenSegment <= segment && segment <= this.UpperOpenSegment);
    }

    /// <summary>
    /// 挑戦条件を満たしているか
    /// </summary>
    /// <param name="segment"></param>
    /// <returns></returns>
    public bool CanChallenge( int segment )
    {
        // Inclusive at both ends, checked separately from IsOpen, so an area can be visible yet
        // not challengeable.
        return (this.LowerChallengeSegment <= segment && segment <= this.UpperChallengeSegment);
    }

    #endregion
}

/// <summary>
/// 特殊エリアマスター
/// </summary>
[Serializable]
public class SpecialAreaModelMaster : AreaModelMaster
{
    /// <summary>
    /// 下限公開Exp
    /// </summary>
    public int LowerShowExp;

    /// <summary>
    /// 下限挑戦Exp
    /// </summary>
    public int LowerChallengeExp;

    /// <summary>
    /// 表示順
    /// </summary>
    public int SortIndex;

    #region 存在メソッド

    /// <summary>
    /// オープン条件を満たしているか
    /// </summary>
    /// <param name="exp"></param>
    /// <returns></returns>
    public bool IsOpen(int exp)
    {
        // Only a lower bound applies; any higher exp shows the area.
        return this.LowerShowExp <= exp;
    }

    /// <summary>
    /// 挑戦条件を満たしているか
    /// </summary>
    /// <param name="exp"></param>
    /// <returns></returns>
    public bool CanChallenge(int exp)
    {
        // Inclusive lower bound. Example: LowerChallengeExp 100 allows exp 100 and above.
        return this.LowerChallengeExp <= exp;
    }

    #endregion
}
