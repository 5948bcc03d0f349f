/// <summary>
/// スキルの対象を決めるインターフェース（チーム）
/// </summary>
public interface ISKillTargetTeam
{
	/// <summary>
	/// Applies skill targeting to a whole team at once. It is the team-level counterpart to the
	/// per-monster interface.
	/// </summary>
	void Exec(MonsterTeamController team);
}
