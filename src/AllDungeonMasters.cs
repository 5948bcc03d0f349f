public class AllDungeonMasters
{
	/// <summary>
	/// File name under which this table set is stored.
	/// </summary>
	public const string Name = "dm.bin";

	/// <summary>
	/// 通常クエストのエリアマスターデータ.
	/// </summary>
	/// <value>The normal area masters.</value>
	public SerializableDictionary<int, AreaModelMaster> NormalAreaMasters { get; private set; }

	/// <summary>
	/// 特別クエストのエリアマスターデータ.
	/// </summary>
	/// <value>The special area masters.</value>
	public SerializableDictionary<int, AreaModelMaster> SpecialAreaMasters { get; private set; }

	/// <summary>
	/// ゲリラクエストのエリアマスターデータ.
	/// </summary>
	/// <value>The guerrilla area masters.</value>
	public SerializableDictionary<int, AreaModelMaster> GuerrillaAreaMasters { get; private set; }

	/// <summary>
	/// チケット挑戦のエリアマスターデータ.
	/// </summary>
	/// <value>The ticket area masters.</value>
	public SerializableDictionary<int, AreaModelMaster> TicketAreaMasters { get; private set; }

	/// <summary>
	/// 昇格試験クエストのエリアマスターデータ.
	/// </summary>
	/// <value>The grade certification area masters.</value>
	public SerializableDictionary<int, AreaModelMaster> GradeCertificationAreaMasters { get; private set; }

	/// <summary>
	/// 通常クエストのダンジョンマスターデータ..
	/// </summary>
	/// <value>The normal dungeon masters.</value>
	public SerializableDictionary<int, DungeonModelMaster> NormalDungeonMasters { get; private set; }

	/// <summary>
	/// 特別クエストのダンジョンマスターデータ.
	/// </summary>
	/// <value>The special dungeon masters.</value>
	public SerializableDictionary<int, DungeonModelMaster> SpecialDungeonMasters { get; private set; }

	/// <summary>
	/// ゲリラクエストのダンジョンマスターデータ.
	/// </summary>
	/// <value>The guerrilla dungeon masters.</value>
	public SerializableDictionary<int, DungeonModelMaster> GuerrillaDungeonMasters { get; private set; }

	/// <summary>
	/// チケット挑戦のダンジョンマスターデータ.
	/// </summary>
	/// <value>The ticket dungeon masters.</value>
	public SerializableDictionary<int, DungeonModelMaster> TicketDungeonMasters { get; private set; }

	/// <summary>
	/// 昇格試験クエストのダンジョンマスターデータ.
	/// </summary>
	/// <value>The grade certification dungeon masters.</value>
	public SerializableDictionary<int, DungeonModelMaster> GradeCertificationDungeonMasters { get; private set; }

	/// <summary>
	/// 週間クエストのエリアマスターデータ.
	/// </summary>
	public SerializableDictionary<int, AreaModelMaster> WeeklyAreaMasters { get; private set; }

	/// <summary>
	/// 週間クエストのダンジョンマスターデータ.
	/// </summary>
	public SerializableDictionary< int, DungeonModelMaster > WeeklyDungeonMasters { get; private set;}

	/// <summary>
	/// Each table is replaced only when the parser supplies one, so a partial update keeps earlier
	/// tables. Tables never supplied stay null.
	/// </summary>
	public void Initialize( MasterParser master )
	{
		// The normal-quest tables come from the parser's unprefixed DungeonAreaMasters and
		// DungeonMasters.
		this.NormalAreaMasters = master.DungeonAreaMasters ?? this.NormalAreaMasters;
		this.SpecialAreaMasters = master.SpecialDungeonAreaMasters ?? this.SpecialAreaMasters;
		this.GuerrillaAreaMasters = master.GuerrillaDungeonAreaMasters ?? this.GuerrillaAreaMasters;
		this.TicketAreaMasters = master.TicketDungeonAreaMasters ?? this.TicketAreaMasters;
		this.GradeCertificationAreaMasters = master.GradeCertificationDungeonAreaMasters ?? this.GradeCertificationAreaMasters;

		this.NormalDungeonMasters = master.DungeonMasters ?? this.NormalDungeonMasters;
		this.SpecialDungeonMasters = master.SpecialDungeonMasters ?? this.SpecialDungeonMasters;
		this.GuerrillaDungeonMasters = master.GuerrillaDungeonMasters ?? this.GuerrillaDungeonMasters;
		this.TicketDungeonMasters = master.TicketDungeonMasters ?? this.TicketDungeonMasters;
		this.GradeCertificationDungeonMasters = master.GradeCertificationDungeonMasters ?? this.GradeCertificationDungeonMasters;

		// The weekly tables follow the same keep-if-null rule as the rest.
		this.WeeklyAreaMasters = master.WeeklyDungeonAreaMasters ?? this.WeeklyAreaMasters;
		this.WeeklyDungeonMasters = master.WeeklyDungeonMasters ?? this.WeeklyDungeonMasters;
	}
}
