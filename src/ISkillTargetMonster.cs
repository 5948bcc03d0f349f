/// <summary>
/// スキルの対象を決めるインターフェース
/// </summary>
public interface ISkillTargetMonster
{
	/// <summary>
	/// Applies skill targeting to a single monster. It is the per-monster counterpart to the team
	/// interface.
	/// </summary>
	void Exec(MonsterController monster);
}
