using System;

//PlayerMonsterModel用データ
[Serializable]
public class PlayerMonsterModelMaster
{
    public int Cost;        //コスト
    /// <summary>
    /// The three growth stats are created in the constructor, so they are never null on a new
    /// instance.
    /// </summary>
    public PowerupStatus HP;      //HP
    public PowerupStatus Attack;    //攻撃力
    public PowerupStatus Defence;   //防御力
    public int Price;       //売却価格

    public int MaxLevel;    //レベルMax

    public int MaxExp;      //最大EXP
    /// <summary>
    /// Experience grows as level raised to this power. A gamma of 1 gives linear growth.
    /// </summary>
    public float ExpGamma;    //Exp計算時のガンマ( level^gamma )
    public int TrainingExp; //1万歩モンスターのEXP
    public int MixtureFactor;  //混ぜる時の係数
    public int SkillID;     //スキルID
    public int AbilityID;    //アビリティID
    /// <summary>
    /// This is an int flag, where 1 means limit break is allowed.
    /// </summary>
    public int IsLimitBreak; //限界突破ができるか「1」
    public int LimitBreakMax; //限界突破の上限
    public int Attribute;   //属性
    public int AttributeMaxLevel; //属性の限界値

    public PlayerMonsterModelMaster()
    {
        HP = new PowerupStatus();
        Attack = new PowerupStatus();
        Defence = new PowerupStatus();
    }
}
