// 被アフターケア時の敵の処理インターフェース
public interface IAfterCare
{
	/// <summary>
	/// Identifies which after-care behaviour this is. Callers can use it to tell implementations
	/// apart without type checks.
	/// </summary>
	int ID { get; }
	/// <summary>
	/// Runs the after-care step on one enemy controller. The bool result is for the caller to act
	/// on; its meaning depends on the implementation.
	/// </summary>
	bool Exec(EnemyController ec);
}
