/// <summary>
/// ダンジョンタイプを明示したもの
/// </summary>
public enum eDungeonTypeMaster
{
	// マスター側
	Normal = 1,
	/// <summary>
	/// Values 1 to 4 line up with the DUNGEON_KEY constants in CmnDef. The two must be changed
	/// together.
	/// </summary>
	Weekly = 2,
	/// <summary>
	/// Guerrilla is 3, matching DUNGEON_KEY_GUERRILLA.
	/// </summary>
	Guerrilla = 3,
	/// <summary>
	/// Special is 4, matching DUNGEON_KEY_SPECIAL.
	/// </summary>
	Special = 4,
	/// <summary>
	/// Ticket and the values after it have no counterpart among the CmnDef dungeon keys.
	/// </summary>
	Ticket = 5,
	/// <summary>昇格試験用</summary>
	GradeCertification = 6,
}
