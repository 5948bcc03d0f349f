using System.Collections;
using System.Xml.Serialization;

/// <summary>
/// プレイヤーが所持しているモンスター1体.
/// サーバーのモンスターリスト (monster_list) の1件から作り、PlayerModelMaster.Inventories に保存する.
/// </summary>
public class InventoryModel
{
    /// <summary>
    /// 所持モンスターのID (サーバーの user_monster_lists の id)
    /// </summary>
    public int PrimaryID;

    /// <summary>
    /// モンスターマスターID
    /// </summary>
    public int MonsterID;

    /// <summary>
    /// 経験値
    /// </summary>
    public int Exp;

    /// <summary>
    /// ＋値
    /// </summary>
    public int Plus;

    /// <summary>
    /// 限界突破のボーナス (b_plus)
    /// </summary>
    public int BP;

    /// <summary>
    /// スキルランク
    /// </summary>
    public int SkillRank;

    /// <summary>
    /// 転生済みか
    /// </summary>
    public bool IsRebirth;

    /// <summary>
    /// 属性レベル
    /// </summary>
    public int AttributeLevel;

    /// <summary>
    /// 手に入れた順番 (サーバーは手に入れた順に PrimaryID を振る)
    /// </summary>
    public int GetIndex
    {
        get { return PrimaryID; }
    }

    /// <summary>
    /// モンスターのスキルID
    /// </summary>
    public int SkillID
    {
        get { return PlayerManager.GetMonsterMaster(MonsterID).PlayeredModel.SkillID; }
    }

    /// <summary>
    /// マスターと上の値から作ったモンスター. Rebuild までは null で、保存しない
    /// </summary>
    [XmlIgnore]
    public MonsterModel Instance { get; private set; }

    /// <summary>
    /// サーバーのモンスター1件を読む. Instance は Rebuild で作る
    /// </summary>
    public void ConvertToModel(IDictionary dict)
    {
        PrimaryID = WWWReceivedBaseModel.GetInteger(dict, "id");
        MonsterID = WWWReceivedBaseModel.GetInteger(dict, "monster_masters_id");
        Exp = WWWReceivedBaseModel.GetInteger(dict, "exp");
        Plus = WWWReceivedBaseModel.GetInteger(dict, "plus");
        BP = WWWReceivedBaseModel.GetInteger(dict, "b_plus");
        SkillRank = WWWReceivedBaseModel.GetInteger(dict, "skill_rank");
        IsRebirth = WWWReceivedBaseModel.GetInteger(dict, "is_rebirth") == 1;
        AttributeLevel = WWWReceivedBaseModel.GetInteger(dict, "attribute_level");
    }

    /// <summary>
    /// 今のモンスターマスターからステータスを作り直す
    /// </summary>
    public void Rebuild()
    {
        Instance = MonsterModel.Factory(PlayerManager.GetMonsterMaster(MonsterID), Exp, Plus, BP, SkillRank, AttributeLevel);
    }

    /// <summary>
    /// 値の複製 (Instance は同じものを指す)
    /// </summary>
    public InventoryModel CastClone()
    {
        return (InventoryModel)this.MemberwiseClone();
    }

    /// <summary>
    /// サーバーを通さずに作るモンスター (チュートリアル用)
    /// </summary>
    public void DebugSet(int primaryId, int monsterId, int exp = 0)
    {
        PrimaryID = primaryId;
        MonsterID = monsterId;
        Exp = exp;
        Rebuild();
    }
}
