/*
 * Keeps text tables keyed by int: skill, ability, enemy skill, coupling and dungeon story strings,
 * plus monster lines stored as SequenceMessageModelMaster. Initialize replaces each table with the
 * parser's table when that one is non-null. Otherwise it keeps the current table, so a table never
 * supplied reads as null.
 */
using System.Xml.Serialization;
using Eclair;

public class AllTextMasters
{
	public const string Name = "tm.bin";

	private SerializableDictionary<int, string> monsterSkillTextMasters;
	private SerializableDictionary<int, string> monsterAbilityTextMasters;
	private SerializableDictionary<int, string> enemySkillTextMasters;
	private SerializableDictionary<int, string> couplingTextMasters;
	private SerializableDictionary<int, string> dungeonStroyTextMasters;
	private SerializableDictionary<int, SequenceMessageModelMaster> monsterSerifTextMasters;

	public SerializableDictionary<int, string> MonsterSkillTextMasters
	{
		get { return this.monsterSkillTextMasters; }
		private set { this.monsterSkillTextMasters = value; }
	}

	public SerializableDictionary<int, string> MonsterAbilityTextMasters
	{
		get { return this.monsterAbilityTextMasters; }
		private set { this.monsterAbilityTextMasters = value; }
	}

	public SerializableDictionary<int, string> EnemySkillTextMasters
	{
		get { return this.enemySkillTextMasters; }
		private set { this.enemySkillTextMasters = value; }
	}

	public SerializableDictionary<int, string> CouplingTextMasters
	{
		get { return this.couplingTextMasters; }
		private set { this.couplingTextMasters = value; }
	}

	public SerializableDictionary<int, string> DungeonStroyTextMasters
	{
		get { return this.dungeonStroyTextMasters; }
		private set { this.dungeonStroyTextMasters = value; }
	}

	public SerializableDictionary<int, SequenceMessageModelMaster> MonsterSerifTextMasters
	{
		get { return this.monsterSerifTextMasters; }
		private set { this.monsterSerifTextMasters = value; }
	}

	public void Initialize( MasterParser master )
	{
		this.monsterSkillTextMasters = master.MonsterSkillTextMasters ?? this.monsterSkillTextMasters;
		// The parser's names differ here and on the next two lines. AbilityEffectTextMasters,
		// EnemySkillSerifMasters and CombinationTextMasters fill the ability, enemy skill and
		// coupling text fields.
		this.monsterAbilityTextMasters = master.AbilityEffectTextMasters ?? this.monsterAbilityTextMasters;
		this.enemySkillTextMasters = master.EnemySkillSerifMasters ?? this.enemySkillTextMasters;
		this.couplingTextMasters = master.CombinationTextMasters ?? this.couplingTextMasters;
		this.dungeonStroyTextMasters = master.DungeonStoryMasters ?? this.dungeonStroyTextMasters;
		this.monsterSerifTextMasters = master.MonsterSerifMasters ?? this.monsterSerifTextMasters;
	}
}
