[System.Serializable]
public class SkillParameterModelMaster
{
    /// <summary>
    /// ID
    /// </summary>
    public int ID;

    /// <summary>
    /// Args1 has no comment of its own, and the values are passed on as stored.
    /// </summary>
    public int Args1;

    /// <summary>
    /// 数値１
    /// </summary>
    public int Args2;

    /// <summary>
    /// 数値２
    /// </summary>
    public int Args3;

    /// <summary>
    /// スキルの対象（敵or味方）
    /// </summary>
    public int Target;

    /// <summary>
    ///  ターン数やコンボ数経過などで効果を終わらせたい場合に使用
    /// </summary>
    public int RequireEndType;

    /// <summary>
    /// ターン数やコンボ数の効果を終わらせる場合に使用
    /// </summary>
    public int RequireEndArgument;
}
