/*
 * Holds one monster's master record. It has identity and name, rarity, category, tribe and size
 * codes, sheet and graphic IDs, and a picture-book open date. It also holds separate player and
 * enemy stat blocks.
 */
using System;
using System.Xml.Serialization;
using CSV;

[Serializable]
public class MonsterModelMaster
{
    /// <summary>
    /// OpenDateTime starts at this fixed far-future value, not DateTime.MinValue, until data
    /// supplies one.
    /// </summary>
    private static readonly DateTime DefaultTime = new DateTime(3000, 1, 1);

    public int ID;                  //ID
    public int PictureBookID;       //図鑑番号 (PictureBookMasterで使う番号)
    public string Name;             //名前
    public int Category;            //カテゴリ(Model.eMonsterCategoryの値を入れる)
    public int Rare;                //レア度
    public int Tribe;               //種族(Model.eMonsterTribeの値を入れる)
    public int Size;                //大きさ(Model.MonsterModel.eMonsterSizeの値を入れる)
    public int SheetID;             //モンスターデータシート名
    public DateTime OpenDateTime = DefaultTime;  // 図鑑公開日
    public PlayerMonsterModelMaster PlayeredModel;       //Player専用ステータス情報
    public EnemyMonsterModelMaster EnemyModel;           //Enemy専用ステータス情報
    public int GraphicID;
}
