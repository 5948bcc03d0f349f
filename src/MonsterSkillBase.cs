using UnityEngine;

public abstract class MonsterSkillBase {
    /// <summary>
    /// ID held by a skill that has no master data.
    /// </summary>
    public const int NoneSkillID = -1;

	protected int id = NoneSkillID;
    protected string name;  //スキル名
	protected int messageID;	//メッセージID

    /// <summary>
    /// IDプロパティ
    /// </summary>
    /// <value>The I.</value>
    public int ID{
        get{ return this.id; }
    }

    /// <summary>
    /// 名前プロパティ
    /// </summary>
    /// <value>The name.</value>
    public string Name{
        get{ return this.name;}
    }

    /// <summary>
    /// メッセージID
    /// </summary>
    /// <value>The message I.</value>
    public int MessageID{
        get{ return this.messageID; }
    }

	/// <summary>
	/// スキル発動
	/// </summary>
	/// <param name="actor">Actor.</param>
	/// <param name="insideTeam">Inside team.</param>
	/// <param name="outsideTeam">Outside team.</param>
   public abstract void Exec(MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam);
}
