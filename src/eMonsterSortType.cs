/// <summary>
/// Implicit values, so reordering changes stored numbers. Count is not the last member here.
/// </summary>
public enum eMonsterSortType
{
	GetIndex,
	HP, // hp
	Attack, // attack
	Cost, // price
	Favorite, // lock ,　favolite
	Level, // level
	Rarity, // rarity
	Plus, // plus
	Tribe, // tribe
	MonsterID, // id 
	Attribute,
	Evolution,
	Coupling,
	MaxBP,
	Count,
	MinHP,
	MaxHP,
	MinAttack,
	MaxAttack
}
