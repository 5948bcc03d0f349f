public class AllMonsterMasters
{
	/// <summary>
	/// File name under which the monster tables are stored.
	/// </summary>
	public const string Name = "mm.bin";

	/// <summary>
	/// モンスターマスタデータ群.
	/// </summary>
	/// <value>The monster masters.</value>
	public SerializableDictionary<int, MonsterModelMaster> MonsterMasters { get; private set; }

	/// <summary>
	/// モンスター進化マスタデータ群.
	/// </summary>
	/// <value>The monster evolution masters.</value>
	public SerializableDictionary<int, EvolutionMaster> MonsterEvolutionMasters { get; private set; }

	/// <summary>
	/// モンスター配合マスタデータ群.
	/// </summary>
	/// <value>The monster coupling masters.</value>
	public SerializableDictionary<int, CoupleMaster> MonsterCouplingMasters { get; private set; }

	/// <summary>
	/// 限界突破マスタデータ群.
	/// </summary>
	public SerializableDictionary<int, LimitBreakMaster> LimitBreakMasters { get; private set; }

	/// <summary>
	/// A null table from the parser keeps the current one, so a call can update only some tables. A
	/// table that was never supplied remains null.
	/// </summary>
	public void Initialize( MasterParser master )
	{
		this.MonsterMasters = master.MonsterMasters ?? this.MonsterMasters;
		this.MonsterEvolutionMasters = master.MonsterEvolutionMasters ?? this.MonsterEvolutionMasters;
		// The parser names this table CoupleMasters.
		this.MonsterCouplingMasters = master.CoupleMasters ?? this.MonsterCouplingMasters;
		this.LimitBreakMasters = master.LimitBreakMasters ?? this.LimitBreakMasters;
	}
}
