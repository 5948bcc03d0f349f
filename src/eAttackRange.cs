/// <summary>
/// 攻撃対象の範囲
/// </summary>
public enum eAttackRange
{
	/// <summary>
	/// Zero is the default for an uninitialised field, so an unset range reads as Single.
	/// </summary>
	Single = 0,
	/// <summary>
	/// Explicit values keep these stable if members are reordered, since stored data and masters
	/// refer to them by number.
	/// </summary>
	All = 1,
}
