using UnityEngine;

public class MonsterSkill : MonsterSkillBase {

	private int cost;	//モンスター代償枚数
	private int minusPoint;	//モンスターマイナスポイント
	private MonsterSkillComponent[] components;

	/// <summary>
	/// データ設定
	/// </summary>
	/// <param name="master">Master.</param>
	/// <param name="factory">Factory.</param>
	public MonsterSkill(
		SkillModelMaster master, System.Func<int, MonsterSkillComponent> factory){
		// With no master row the skill keeps ID NoneSkillID and a null components array, and Exec
		// would then throw.
		if (master == null)
			return;

        this.id = master.ID;
        this.cost = master.Cost;
        this.name = master.Name;
		this.messageID = master.MessageID;
		this.minusPoint = master.SkillRank;
        this.components = new MonsterSkillComponent[master.Params.Length];
		for (int i = 0; i < master.Params.Length; i++) 
		{
            // One component per parameter row, built by its ID; unknown IDs give null, which is
            // kept in place and skipped on Exec.
            this.components[i] = factory(master.Params[i].ID);
            if (this.components[i] != null)
            {
                this.components[i].Initialize(master.Params[i]);
            }
		}
	}

	/// <summary>
	/// Gets or sets the cost.
	/// </summary>
	/// <value>The cost.</value>
	public int Cost{
		get{ return this.cost; }
		set {this.cost = value;}
	}

	/// <summary>
	/// マイナスポイントプロパティ
	/// </summary>
	/// <value>The minus point.</value>
	public int MinusPoint{
		get{ return this.minusPoint; }
	}

	/// <summary>
	/// Exec the specified actor, insideTeam and outsideTeam.
	/// </summary>
	/// <param name="actor">Actor.</param>
	/// <param name="insideTeam">Inside team.</param>
	/// <param name="outsideTeam">Outside team.</param>
	public override void Exec(MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam){

		// Cleared first so same-target tracking covers only this skill's components, run in master
		// parameter order.
		MonsterSkillComponent.ResetSameTargetList();

		foreach(MonsterSkillComponent component in components)
		{
			if (component == null)
				continue;

			component.ExecSkill(this, actor, insideTeam, outsideTeam);
		}
	}
}
